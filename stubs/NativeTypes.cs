// Stand-in declarations of the outside native types that Module1 names: the C++ standard library's
// containers (std), ATL, msclr, the platform's handles and records, and the host's CEL*, tslib,
// ELPlots and ELXml types. Each is an opaque block of the size that the code's offsets show (a
// std::wstring 24 bytes, a vector 12, an iterator one pointer); none has members of its own.
using System.Runtime.InteropServices;

internal struct CELWHouse
{
}

internal struct CELProgram
{
}

internal struct CELPrograms
{
}

internal struct INFOREC
{
}

internal struct HINSTANCE__
{
}

internal struct HWND__
{
}

internal struct HKEY__
{
}

internal struct HRSRC__
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct SIGNAL_RECORD
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CSigStruct
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct SymTime
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _tagSDEInputs
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct _tagServerFieldRequired
{
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
internal struct _tagProgramInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
}

/// <summary>
/// The platform's critical section is 24 bytes in a 32-bit process and has fields such as
/// LockCount, RecursionCount and OwningThread; here it is only an empty block of that size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _RTL_CRITICAL_SECTION
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// A platform VARIANT begins with a type tag (vt) and keeps its value in a union; this 16-byte
/// block has neither, so the tag and the value can be reached only by offset.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagVARIANT
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _variant_t
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __std_exception_data
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct SpecialFolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct SpecialFolderOption
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot
{
}

internal struct CELProgramInputs
{
	[StructLayout(LayoutKind.Sequential, Size = 104)]
	internal struct _tagInputItem
	{
	}
}

internal enum __scrt_native_startup_state
{
	uninitialized,
	initializing,
	initialized
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct WideString
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct NarrowString
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct dt
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ds
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct hz
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct ka
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct dw
	{
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct kd
	{
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		internal struct _Bxty
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct InputVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct StudyVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct cx
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct da
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct dd
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct de
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct df
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct dg
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct StudyConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct StudyIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct InputConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct StringIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct StringConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct TreeIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct TreeConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct MapConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct MapIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kh
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct mg
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Tree
	{
		internal struct _Copy_tag
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Map
	{
		internal struct _Copy_tag
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ga
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kk
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct li
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct lj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ln
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct lo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kj
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kl
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct kq
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 44)]
	internal struct MapNode
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 184)]
	internal struct TreeNode
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 168)]
	internal struct go
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct lk
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct oy
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct exception_ptr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _Container_base12
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct _Iterator_base12
	{
	}

	internal struct dq
	{
	}

	internal struct du
	{
	}

	internal struct cy
	{
	}

	internal struct db
	{
	}

	internal struct dh
	{
	}

	internal struct di
	{
	}

	internal struct la
	{
	}

	internal struct mc
	{
	}

	internal struct mf
	{
	}

	internal struct mq
	{
	}

	internal struct lq
	{
	}

	internal struct mt
	{
	}

	internal struct fg
	{
	}

	internal struct kt
	{
	}

	internal struct ba
	{
	}

	internal struct bb
	{
	}

	internal struct CopyableValue
	{
	}

	internal struct _Container_base0
	{
	}

	internal struct _Iterator_base0
	{
	}

	internal struct _Nil
	{
	}

	internal struct _One_then_variadic_args_t
	{
	}

	internal struct _Zero_then_variadic_args_t
	{
	}

	internal struct _Really_trivial_ptr_iterator_tag
	{
	}

}

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CStringData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hw
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct fl
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct jo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CComBSTR
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CComVariant
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CHandle
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CRegKey
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CAtlException
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct CComCriticalSection
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CAtlBaseModule
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 44)]
	internal struct _ATL_WIN_MODULE70
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 20)]
	internal struct CNilStringData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CWin32Heap
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CFileTimeSpan
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct COleDateTime
	{
		internal enum DateTimeStatus
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct IAtlStringMgr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CAtlStringMgr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ATLSTRINGRESOURCEIMAGE
	{
	}

	internal struct CAtlComModule
	{
	}

	internal struct CAtlTransactionManager
	{
	}

	internal struct CAtlReleaseManagedClassFactories
	{
	}

	internal struct my
	{
	}

	internal struct na
	{
	}

	internal struct nc
	{
	}

	internal struct ne
	{
	}

	internal struct ng
	{
	}

	internal struct ni
	{
	}

	internal struct nk
	{
	}

	internal struct nm
	{
	}

	internal struct no
	{
	}

	internal struct nq
	{
	}

	internal struct ns
	{
	}

	internal struct nu
	{
	}

	internal struct nw
	{
	}

	internal struct ny
	{
	}

	internal struct oa
	{
	}

	internal struct oc
	{
	}

	internal struct oe
	{
	}

	internal struct og
	{
	}

	internal struct oi
	{
	}

	internal struct ok
	{
	}

	internal struct om
	{
	}

	internal struct op
	{
	}

	internal struct os
	{
	}

}

namespace ELPlots
{
	[StructLayout(LayoutKind.Sequential, Size = 164)]
	internal struct CELPlotInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct CELMinMaxPlotInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct _tagELPlotGridProperties
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 20)]
	internal struct _tagELPlotPen
	{
	}

}

namespace ELXml
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CELAtBinaryData
	{
	}

}

namespace msclr.interop.details
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct hn
	{
	}

}

namespace tslib
{
	internal struct Nil
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Version
	{
	}

}
