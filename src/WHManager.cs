using System.Runtime.InteropServices;

/// <summary>
/// The native warehouse manager: +4 the open warehouse (CELWHouse*), then one vector of
/// StudyInfo* for each kind in GetPortfolios' table, 12 bytes apart from +8 to +104.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
internal struct WHManager
{
}

/// <summary>
/// One study: Name, SourceCode, Date, Time and Notes as std::wstring at +0 ... +96, then the kind,
/// the flags, return type, ID, UsesOpenNextBar, the sub-studies (+148), the related studies (+160)
/// and the inputs (+172). Module1 holds its getters and setters.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 184)]
internal struct StudyInfo
{
}

/// <summary>
/// One study input: Name, Type and DefaultValue as std::wstring at +0, +24 and +48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct InputInfo
{
}
