/*
 * Gives managed code direct access to native structures by reading and writing fixed byte offsets,
 * with pointers stored as 4-byte values, and declares the native runtime, Win32, OLE and library
 * entry points those routines call. Wide and narrow strings, pointer vectors of study and input
 * records, red-black tree and map nodes, ATL strings, BSTRs, variants, handles and registry keys
 * are all handled as raw memory, with element and node sizes written into the code. Most
 * allocations go through AllocateAligned, and most frees go through DeallocateAligned, which must
 * be given the same count and element size. The last part drives module load and unload: a
 * GCHandle holds a message naming the current stage, AllDomainsCount and the Progress fields track
 * domains, and exit lists of encoded function pointers grow under a lock taken through the scope
 * helpers.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one fixed address, so native code can
	/// hold pointers to them. The four Progress fields are set back to NotStarted by
	/// ResetLoadState, ResetUnloadState, ResetExitState and ResetInitState.
	/// </summary>
	[FixedAddressValueType]
	internal static ProcessShutdown.Progress ProgressLoadState;

	/// <summary>
	/// A 0 or 1 flag. OnDomainUnload sets it to 1 with Interlocked.Exchange so that only the first
	/// caller goes on, and ResetUninitializeStarted clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int UninitializeStarted;

	[FixedAddressValueType]
	internal static ProcessShutdown.Progress ProgressUnloadState;

	/// <summary>
	/// OnDomainUnload does nothing while this is 0. ResetRegistrationCount sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int RegistrationCount;

	[FixedAddressValueType]
	internal static ProcessShutdown.Progress ProgressExitState;

	/// <summary>
	/// Cleared by ResetModuleInitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static bool ModuleInitialized;

	[FixedAddressValueType]
	internal static ProcessShutdown.Progress ProgressInitState;

	/// <summary>
	/// Both list pointers are stored after EncodePointer and must go through DecodePointer before
	/// use. _initatexit_app_domain points begin and end at the same fresh 128-byte block, which
	/// means an empty list, and sets __exit_list_size_app_domain to 32, a count of 4-byte entries.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// GetManagedValue treats null as no value and otherwise converts it with GCHandle.FromIntPtr.
	/// SetManagedValue resets it to null before storing a new value.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* ThreadDataHandle;

	/// <summary>
	/// Nesting depth for EnterScope and LeaveScope. The managed value is cleared when the depth
	/// drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ScopeDepth;

	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// DecodePointer and EncodePointer are used as a pair: the exit list initializers and
	/// _atexit_helper store list pointers encoded and decode them before every read.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseCharBuffer(sbyte* _Backtrace);

	/// <summary>
	/// memmove copies overlapping ranges correctly, so the helpers below that shift elements or
	/// characters inside one buffer can use it. Sizes are in bytes.
	/// </summary>
	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* _Dst, void* _Src, uint _Size);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseByteBuffer(sbyte* _Message);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowInvalidArgument();

	/// <summary>
	/// The allocator behind AllocateAligned. A null return is treated as failure there and passed
	/// to _invalid_parameter_noinfo_noreturn.
	/// </summary>
	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint __Size);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* _ExceptionObj, int _FrameDetection);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* _ExceptionPtr);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* _ExceptionObj, void* _ExcepRegistration);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* _PtrToExceptionPtr, void* _ExceptionTypeDescriptor, int _CatchableTypes, void* _FrameInfoBase);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* _Object, _s__ThrowInfo* _ThrowInfo);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* __P);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseVersionA(tslib.Version* __this);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseVersionB(tslib.Version* __this);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseVersionC(tslib.Version* __this);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* _Ptr, uint _Size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnterCriticalSectionNative(_RTL_CRITICAL_SECTION* _CS, uint _NewSpinCount, uint _CurrentSpinCount);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.CAtlComModule* ReleaseComModuleA(ATL.CAtlComModule* __this);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseComModuleB(ATL.CAtlComModule* __this);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseComModuleC(ATL.CAtlComModule* __this);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint __Size);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariantInit(tagVARIANT* pvarg);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetProcessHeap();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeNativeMemory(void* _Block);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LocalFree(void* hMem);

	[DllImport("USER32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterClassW(char* ClassName, HINSTANCE__* ClassModule);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapDestroy(void* hHeap);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateStringBuffer(uint size);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, uint* lpArguments);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* HeapReAlloc(void* hHeap, uint dwFlags, void* lpMem, uint dwBytes);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* _errno();

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SysStringByteLen(char* bstr);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* psz, uint len);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strcpy_s(sbyte* _Destination, uint _DestinationSize, sbyte* _Source);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrDestroy(void* _Ptr);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint HeapSize(void* hHeap, uint dwFlags, void* lpMem);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* _From, __std_exception_data* _To);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __ExceptionPtrCopy(void* _Ptr, void* _Rhs);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int _Hr);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantClear(tagVARIANT* pvarg);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeStringBuffer(void* buffer, uint size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeStringBuffer(void* buffer);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* _Ptr);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProgramHandle(CELProgram* program, CELPrograms** programs);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProgramHandleAlt(CELProgram* program, CELPrograms** programs);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetWHouseProgram(CELWHouse* wHouse, int type, sbyte* name, CELProgram** program);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe tslib.Version* ReleaseVersionD(tslib.Version* __this);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetWHouseProgram(CELWHouse* wHouse, int type, CELPrograms* programs, int flags);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetWHouseProgramAlt(CELWHouse* wHouse, int type, CELPrograms* programs, int flags);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProgramAt(CELPrograms* programs, int index, CELProgram** program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProgramCount(CELPrograms* programs);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseProgram(CELProgram* program);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseProgramAlt(CELProgram* program);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseProgramB(CELProgram* program);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseProgramC(CELProgram* program);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SysFreeString(char* bstrString);

	[DllImport("OLEAUT32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VarBstrFromDate(double dateIn, uint lcid, uint dwFlags, char** pbstrOut);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* __this, int index);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HRSRC__* FindResourceExW(HINSTANCE__* hModule, char* lpType, char* lpName, ushort wLanguage);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LoadResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LockResource(void* hResData);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SizeofResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideMemCopySafe(char* _S1, uint _N1, char* _S2, uint _N);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern double SigRecDateToOleDate(int _sigRecDate, int InvalidDate);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetProgramData(CELProgram* program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetProgramName(CELProgram* program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetProgramFlags(CELProgram* program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetProgramText(CELProgram* program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeTokens(INFOREC* pInfoRecIn, int nCount);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* GetSymbolFromReferenceTable(INFOREC* pInfoRecIn, int nSymbol);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe INFOREC* ReadInputTokens(int InputPage, int nToken, SIGNAL_RECORD* pSigRec);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GlobalUnlock(void* hMem);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint _CodePage, uint _DwFlags, sbyte* _LpMultiByteStr, int _CbMultiByte, char* _LpWideCharStr, int _CchWideChar);

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GlobalLock(void* hMem);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* ReadTextUniversal(HWND__* hWnd, int p1, int p2, int p3, int p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseProgramD(CELProgram* program);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int OrlibExit();

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseWHouse(CELWHouse* wHouse);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CELWHouse* GetWHouse(char* whName);

	[DllImport("orlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ReleaseProgramList(CELPrograms* programs);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CELPrograms* ProgramListNext(CELPrograms* programs);

	[DllImport("tslib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.WideString* GetSpecialFolderPath(std.WideString* strSrc, SpecialFolder folder, SpecialFolderOption option);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint _Milliseconds);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* ExceptionPointers);

	[DllImport("MSVCR120.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Returns its argument unchanged. The Forward..., Select... and Unwrap... helpers in this
	/// class also return one of their arguments without touching memory.
	/// </summary>
	internal static unsafe std.dq* MoveCharAllocator(std.dq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.dq* AssignCharAllocator(std.dq* h, std.dq* _Right)
	{
		return h;
	}

	internal static unsafe std.dq* ForwardCharAllocator(std.dq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.du* ForwardWideAllocator(std.du* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.dq* ConvertAllocator(std.dq* h, std.du* _Right)
	{
		return h;
	}

	[SpecialName]
	internal static unsafe std.du* AssignWideAllocator(std.du* h, std.du* A_0)
	{
		return h;
	}

	internal static unsafe std.du* CopyWideAllocator(std.du* h, std.du* _Al)
	{
		return h;
	}

	/// <summary>
	/// Returns n, the second argument, not h.
	/// </summary>
	internal static unsafe std.dq* SelectAllocatorOnCopy(std.dq* h, std.dq* n, std._Nil A_0)
	{
		return n;
	}

	/// <summary>
	/// Layout of std.WideString used throughout: bytes 0 to 15 hold the characters inline, or, once
	/// the capacity at offset 20 is 8 or more, a pointer to a heap buffer; the size in characters
	/// is at offset 16. Returns how many characters from _Off may be taken. With size 10, _Off 4
	/// and _Size 100, remaining is 6 and 6 is returned. _Off must not exceed the size, or the
	/// unsigned subtraction wraps to a huge value.
	/// </summary>
	internal static unsafe uint ClampSuffixSize(std.WideString* h, uint _Off, uint _Size)
	{
		uint remaining = (uint)(*(int*)((byte*)h + 16)) - _Off;
		uint result;
		if (_Size > remaining)
		{
			result = remaining;
		}
		else
		{
			result = _Size;
		}
		return result;
	}

	/// <summary>
	/// Points at offset 16, the same size slot that the WideString helpers read.
	/// </summary>
	internal static unsafe uint* GetStringSizePtr(std.dt* h)
	{
		return (uint*)((byte*)h + 16);
	}

	/// <summary>
	/// _N counts characters. Shifting it left by 1 turns it into bytes for memmove, so 5 characters
	/// move 10 bytes. The ranges may overlap.
	/// </summary>
	internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)memmove((void*)_S1, (void*)_S2, _N << 1);
	}

	/// <summary>
	/// A count of 0 returns _First1 without calling memmove, so either pointer may be null in that
	/// case. Otherwise the count is doubled into bytes, as in wmemmove.
	/// </summary>
	internal static unsafe char* CopyWideChars(char* _First1, char* _First2, uint _Count)
	{
		char* result;
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			result = (char*)memmove((void*)_First1, (void*)_First2, _Count << 1);
		}
		return result;
	}

	internal static unsafe uint MaxWideAllocSize(std.du* h)
	{
		return 2147483647u;
	}

	internal static unsafe uint MaxWideAllocSizeOf(std.du* _Al)
	{
		return 2147483647u;
	}

	internal static unsafe uint MaxCharAllocSize(std.dq* h, std._Nil A_0)
	{
		return 2147483647u;
	}

	internal static unsafe std.dq* AsCharAllocator(std.ds* h)
	{
		return (std.dq*)h;
	}

	internal static unsafe std.dq* AsCharAllocator(std.dt* h)
	{
		return (std.dq*)h;
	}

	internal static unsafe uint MaxStringSize(std.WideString* h)
	{
		return 2147483646u;
	}

	internal static unsafe void* AllocateAligned(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		// Checks the multiplication before doing it. With _Sz 184, any _Count above 23342213 is
		// refused, because 184 * 23342213 is 4294967192 and one more element passes uint.MaxValue.
		// _Sz must not be 0, since it is a divisor.
		if (uint.MaxValue / _Sz < _Count)
		{
			ThrowInvalidArgument();
		}
		void* result;
		uint size = _Count * _Sz;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			// The 35 extra bytes cover up to 31 bytes of shift to reach a 32-byte boundary, plus
			// the 4-byte slot for the raw address. If adding them wraps past uint.MaxValue,
			// blockSize is not larger than size and the request is refused.
			uint blockSize = size + 35u;
			if (blockSize <= size)
			{
				ThrowInvalidArgument();
			}
			uint block = (uint)@new(blockSize);
			if (block == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Rounds block + 35 down to a multiple of 32. A raw block at 1000 gives 1035 & ~31 =
			// 1024, and the 4 bytes at 1020 then hold 1000. The gap between the raw and aligned
			// addresses is always between 4 and 35 bytes, which is exactly the range
			// DeallocateAligned accepts.
			result = (void*)((block + 35u) & 4294967264u);
			*(int*)((byte*)result - 4) = (int)block;
		}
		else
		{
			// Small requests, and requests without the alignment flag, come straight from @new
			// with no header, so DeallocateAligned frees them as they are.
			result = @new(size);
			if (result == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return result;
	}

	/// <summary>
	/// Elements are 2 bytes, so 2048 or more characters reach 4096 bytes and take the aligned path.
	/// h is not read.
	/// </summary>
	internal static unsafe char* AllocateWideChars(std.du* h, uint _Count)
	{
		return (char*)AllocateAligned(_Count, 2u, true);
	}

	internal static unsafe char* AllocateWideChars(std.dq* h, uint _Count)
	{
		return (char*)AllocateAligned(_Count, 2u, true);
	}

	/// <summary>
	/// The placement form: it returns _Where without allocating.
	/// </summary>
	internal static unsafe void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Copies the 4-byte pointer value in n into *_Ptr and skips a null _Ptr. The other
	/// Construct...Pointer helpers below work the same way for their pointer types.
	/// </summary>
	internal static unsafe void ConstructCharPointer(std.du* h, char** _Ptr, char** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructCharPointer2(std.du* _Al, char** _Ptr, char** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe char** ForwardCharPointer(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructCharPointer(std.dq* h, char** _Ptr, char** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	/// <summary>
	/// The same offset-16 size slot as GetStringSizePtr.
	/// </summary>
	internal static unsafe uint* GetDataSize(std.dt* h)
	{
		return (uint*)((byte*)h + 16);
	}

	internal static unsafe std.dw* AsStringValue(std.ds* h)
	{
		return (std.dw*)h;
	}

	internal static unsafe std.dw* AsStringValue(std.dt* h)
	{
		return (std.dw*)h;
	}

	internal static unsafe std.dw._Bxty* ForwardBuffer(std.dw._Bxty* h)
	{
		return h;
	}

	/// <summary>
	/// Has no body, so destroying the buffer releases nothing. The other empty Destroy...,
	/// Orphan..., Verify..., Adopt... and Swap... helpers in this class also touch no memory.
	/// </summary>
	internal static unsafe void DestroyBuffer(std.dw._Bxty* h)
	{
	}

	internal static unsafe void DestroyStringValue(std.dw* h)
	{
	}

	internal static unsafe void OrphanAll(std.ds* h)
	{
	}

	internal static unsafe void OrphanAll(std.dt* h)
	{
	}

	internal static unsafe void DestroyCharPointer(std.du* h, char** _Ptr)
	{
	}

	internal static unsafe void DestroyCharPointer2(std.du* _Al, char** _Ptr)
	{
	}

	internal static unsafe void DestroyCharPointer(std.dq* h, char** _Ptr)
	{
	}

	internal static unsafe char** AddressOfCharPointer(char** _Val)
	{
		return _Val;
	}

	internal static unsafe std.dw._Bxty* GetStringBuffer(std.dt* h)
	{
		return (std.dw._Bxty*)h;
	}

	/// <summary>
	/// Frees a block from AllocateAligned. _Count and _Sz must match the allocation. Below 4096
	/// bytes the pointer is passed straight to delete. For larger blocks the aligned pointer is
	/// checked and replaced by the raw address stored in front of it, and every failed check goes
	/// to _invalid_parameter_noinfo_noreturn.
	/// </summary>
	internal static unsafe void DeallocateAligned(void* _Ptr, uint _Count, uint _Sz)
	{
		// The same overflow test as in AllocateAligned, so an impossible count is rejected before
		// the product is formed.
		if (_Count > uint.MaxValue / _Sz)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * _Sz)
		{
			// A large block from AllocateAligned always sits on a 32-byte boundary, so any low
			// bits set mean the pointer did not come from the aligned path.
			if (((nint)_Ptr & 31) != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Reads back the raw address saved 4 bytes below the pointer. It must lie below the
			// pointer itself.
			uint block = (uint)(*(int*)((byte*)_Ptr - 4));
			if (!(block < (nuint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// The gap must be 4 to 35 bytes, the only range AllocateAligned can produce. For
			// example, aligned 1024 with a stored 1000 gives 24, which passes, and 1000 is then
			// freed.
			uint offset = (uint)((nint)_Ptr - (nint)block);
			if (4u > offset)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (offset > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (void*)block;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Sizes are 2 bytes per character and h is not read, mirroring AllocateWideChars, so a buffer
	/// allocated there is freed here with the same count.
	/// </summary>
	internal static unsafe void DeallocateWideChars(std.du* h, char* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 2u);
	}

	internal static unsafe void DeallocateWideChars(std.dq* h, char* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 2u);
	}

	internal static unsafe std.dq* GetCharAllocator(std.ds* h)
	{
		return (std.dq*)h;
	}

	internal static unsafe std.dq* GetCharAllocator(std.dt* h)
	{
		return (std.dq*)h;
	}

	/// <summary>
	/// Capacity at offset 20, the slot that decides between the inline buffer and the heap pointer.
	/// </summary>
	internal static unsafe uint* GetCapacityPtr(std.dt* h)
	{
		return (uint*)((byte*)h + 20);
	}

	internal static unsafe std.dw* GetStringValue(std.ds* h)
	{
		return (std.dw*)h;
	}

	internal static unsafe std.dw* GetStringValue(std.dt* h)
	{
		return (std.dw*)h;
	}

	/// <summary>
	/// Copies one 2-byte unit.
	/// </summary>
	internal static unsafe void AssignWideChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal static unsafe char* UnfancyWideChar(char* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Stores the new size, then writes a zero terminator at index _Newsize of the active buffer,
	/// inline or on the heap depending on capacity. For a size of 3, bytes 6 and 7 of the buffer
	/// are zeroed. Capacity is not checked, so _Newsize must not exceed it.
	/// </summary>
	internal static unsafe void SetStringSize(std.WideString* h, uint _Newsize)
	{
		*(int*)((byte*)h + 16) = (int)_Newsize;
		char* data;
		if (8u <= (uint)(*(int*)((byte*)h + 20)))
		{
			data = *(char**)h;
		}
		else
		{
			data = (char*)h;
		}
		*(short*)((byte*)data + _Newsize * 2u) = 0;
	}

	/// <summary>
	/// A study iterator is a single 4-byte pointer into the vector's array of StudyInfo pointers,
	/// so two iterators are equal only when they hold the same address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StudyIteratorNotEqual(std.StudyConstIterator* h, std.StudyConstIterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	/// <summary>
	/// Steps one element forward, which is 4 bytes.
	/// </summary>
	internal static unsafe std.StudyConstIterator* StudyIteratorIncrement(std.StudyConstIterator* h)
	{
		*(int*)h = *(int*)h + 4;
		return h;
	}

	/// <summary>
	/// Returns the address of the current element, not the StudyInfo pointer stored there.
	/// </summary>
	internal static unsafe StudyInfo** StudyIteratorValue(std.StudyConstIterator* h)
	{
		return *(StudyInfo***)h;
	}

	internal static unsafe std.StudyIterator* StudyIteratorIncrement(std.StudyIterator* h)
	{
		*(int*)h = *(int*)h + 4;
		return h;
	}

	internal static unsafe StudyInfo** StudyIteratorValue(std.StudyIterator* h)
	{
		return *(StudyInfo***)h;
	}

	/// <summary>
	/// StudyVector layout: first element pointer at offset 0, one past the last used element at 4,
	/// and end of capacity at 8. End copies the offset-4 value into the iterator n.
	/// </summary>
	internal static unsafe std.StudyConstIterator* StudyVectorEnd(std.StudyVector* h, std.StudyConstIterator* n)
	{
		*(int*)n = *(int*)((byte*)h + 4);
		return n;
	}

	internal static unsafe std.StudyIterator* StudyVectorEnd(std.StudyVector* h, std.StudyIterator* n)
	{
		*(int*)n = *(int*)((byte*)h + 4);
		return n;
	}

	/// <summary>
	/// Begin copies the offset-0 pointer. On an empty vector it equals the value End gives.
	/// </summary>
	internal static unsafe std.StudyConstIterator* StudyVectorBegin(std.StudyVector* h, std.StudyConstIterator* n)
	{
		*(int*)n = *(int*)h;
		return n;
	}

	internal static unsafe std.StudyIterator* StudyVectorBegin(std.StudyVector* h, std.StudyIterator* n)
	{
		*(int*)n = *(int*)h;
		return n;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StudyIteratorEqual(std.StudyConstIterator* h, std.StudyConstIterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	/// <summary>
	/// _Pvector is not stored; the iterator holds only the element address.
	/// </summary>
	internal static unsafe std.StudyConstIterator* InitStudyIterator(std.StudyConstIterator* h, StudyInfo** _Parg, std._Container_base0* _Pvector)
	{
		*(StudyInfo***)h = _Parg;
		return h;
	}

	internal static unsafe std.StudyIterator* InitStudyIterator(std.StudyIterator* h, StudyInfo** _Parg, std._Container_base0* _Pvector)
	{
		*(StudyInfo***)h = _Parg;
		return h;
	}

	/// <summary>
	/// The offset-4 slot, one past the last used element.
	/// </summary>
	internal static unsafe StudyInfo*** GetStudyLast(std.da* h)
	{
		return (StudyInfo***)((byte*)h + 4);
	}

	internal static unsafe StudyInfo*** GetStudyLast2(std.da* h)
	{
		return (StudyInfo***)((byte*)h + 4);
	}

	internal static unsafe StudyInfo*** GetStudyFirst(std.da* h)
	{
		return (StudyInfo***)h;
	}

	internal static unsafe StudyInfo*** GetStudyFirst2(std.da* h)
	{
		return (StudyInfo***)h;
	}

	internal static unsafe std.dg* GetStudyVectorData(std.da* h)
	{
		return (std.dg*)h;
	}

	internal static unsafe std.dg* GetStudyVectorData2(std.da* h)
	{
		return (std.dg*)h;
	}

	internal static unsafe std.dg* GetStudyVectorData(std.df* h)
	{
		return (std.dg*)h;
	}

	internal static unsafe std.dg* GetStudyVectorData2(std.df* h)
	{
		return (std.dg*)h;
	}

	internal static unsafe void VerifyStudyRange(std.StudyConstIterator* h, std.StudyConstIterator* A_0)
	{
	}

	internal static unsafe void AdoptContainer(std._Iterator_base0* h, void* A_0)
	{
	}

	/// <summary>
	/// True only when _Ptr lies in the range from the start of the active buffer to data + size *
	/// 2. The terminator slot at index size is outside that range, and null is always false. With
	/// data at 2000 and size 3, addresses 2000 to 2005 are inside and 2006 is not.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInsideString(std.WideString* h, char* _Ptr)
	{
		if (_Ptr != null)
		{
			char* data;
			char* begin;
			uint capacity = (uint)(*(int*)((byte*)h + 20));
			if (8u <= capacity)
			{
				begin = *(char**)h;
			}
			else
			{
				begin = (char*)h;
			}
			if ((nuint)_Ptr >= (nuint)begin)
			{
				if (8u <= capacity)
				{
					data = *(char**)h;
				}
				else
				{
					data = (char*)h;
				}
				if ((nuint)((byte*)data + *(int*)((byte*)h + 16) * 2) > (nuint)_Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Moves _Right's contents into h. A small string (capacity below 8) is copied inline, size + 1
	/// characters so the terminator comes too. A large string hands over its buffer pointer and
	/// clears _Right's pointer so the buffer is not freed twice. _Right is then reset through TidyString.
	/// </summary>
	internal static unsafe void TakeContents(std.WideString* h, std.WideString* _Right)
	{
		if ((uint)(*(int*)((byte*)_Right + 20)) < 8u)
		{
			uint count = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (count != 0u)
			{
				memmove((void*)h, (void*)_Right, count << 1);
			}
		}
		else
		{
			if (h != null)
			{
				*(int*)h = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)h + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)h + 20) = *(int*)((byte*)_Right + 20);
		TidyString(_Right, false, 0u);
	}

	internal static unsafe std.WideString* MoveString(std.WideString* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.du* SelectWideAllocator(std.du* h)
	{
		return h;
	}

	internal static unsafe std.dq* SelectCharAllocator(std.dq* h)
	{
		return h;
	}

	internal static unsafe void delete(void* A_0, void* A_1)
	{
	}

	/// <summary>
	/// Values that are 0 or already negative as an int pass through unchanged. Any other value
	/// keeps its low 16 bits and is OR-ed with 0x80070000. So 5 becomes 0x80070005, and passing
	/// 0x80070005 in again returns it unchanged.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		uint result;
		if ((int)x <= 0)
		{
			result = x;
		}
		else
		{
			result = (x & 65535u) | 2147942400u;
		}
		return (int)result;
	}

	/// <summary>
	/// Multiplies in 64 bits. A product above uint.MaxValue returns a negative error code and
	/// leaves *piResult untouched. For example, 65535 * 65537 = 4294967295 fits, but 65536 * 65536
	/// does not.
	/// </summary>
	internal static unsafe int MultiplyChecked(uint* piResult, uint iLeft, uint iRight)
	{
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > 4294967295uL)
		{
			return -2147024362;
		}
		*piResult = (uint)product;
		return 0;
	}

	/// <summary>
	/// Identical to MultiplyChecked.
	/// </summary>
	internal static unsafe int MultiplyChecked2(uint* piResult, uint iLeft, uint iRight)
	{
		ulong product = (ulong)iLeft * (ulong)iRight;
		if (product > 4294967295uL)
		{
			return -2147024362;
		}
		*piResult = (uint)product;
		return 0;
	}

	/// <summary>
	/// Raises the exception with no argument array.
	/// </summary>
	internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
	}

	/// <summary>
	/// The HRESULT fills the first 4 bytes of the exception object.
	/// </summary>
	internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* h, int hr)
	{
		*(int*)h = hr;
		return h;
	}

	internal static unsafe void DestroyCriticalSection(ATL.CComCriticalSection* h)
	{
	}

	/// <summary>
	/// Calls EnterCriticalSectionNative with both spin counts 0 and treats a 0 return as failure.
	/// GetLastError is then mapped with the same rule as HRESULT_FROM_WIN32, so error 8 becomes
	/// 0x80070008. Returns 0 on success.
	/// </summary>
	internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* h)
	{
		int result = 0;
		if (EnterCriticalSectionNative((_RTL_CRITICAL_SECTION*)h, 0u, 0u) == 0)
		{
			uint lastError = GetLastError();
			uint hr;
			if ((int)lastError <= 0)
			{
				hr = lastError;
			}
			else
			{
				hr = (lastError & 65535u) | 2147942400u;
			}
			result = (int)hr;
		}
		return result;
	}

	/// <summary>
	/// Deletes the critical section and always returns 0.
	/// </summary>
	internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* h)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
		return 0;
	}

	/// <summary>
	/// The resource module handle is at offset 4 of the base module.
	/// </summary>
	internal static unsafe HINSTANCE__* GetResourceInstance(ATL.CAtlBaseModule* h)
	{
		return *(HINSTANCE__**)((byte*)h + 4);
	}

	/// <summary>
	/// Stores a fresh copy of src's BSTR in h. A null source gives a null copy with no error. A
	/// non-null source whose copy comes back null is passed to AtlThrow with a failure code.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CComBSTR* AssignBstr(ATL.CComBSTR* h, ATL.CComBSTR* src)
	{
		char* copy = CopyBstr(src);
		*(char**)h = copy;
		if (*(int*)src != 0 && copy == null)
		{
			AtlThrow(-2147024882);
		}
		return h;
	}

	/// <summary>
	/// Copies by the byte length from SysStringByteLen, not by scanning for a terminator, so
	/// embedded zero characters and odd byte counts survive. A null BSTR returns null without
	/// allocating.
	/// </summary>
	internal static unsafe char* CopyBstr(ATL.CComBSTR* h)
	{
		uint bstr = (uint)(*(int*)h);
		if (bstr == 0u)
		{
			return null;
		}
		return SysAllocStringByteLen(*(sbyte**)h, SysStringByteLen((char*)bstr));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsBstrNull(ATL.CComBSTR* h)
	{
		return *(int*)h == 0;
	}

	/// <summary>
	/// The type word is set to 0 first because VariantCopy clears its destination before copying,
	/// and it must not act on leftover contents. On failure the type word becomes 10 and the
	/// HRESULT is stored at offset 8 before AtlThrow, so the object still holds the error.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CComVariant* AssignVariant(ATL.CComVariant* h, ATL.CComVariant* varSrc)
	{
		*(short*)h = 0;
		int hr = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			*(short*)h = 10;
			*(int*)((byte*)h + 8) = hr;
			AtlThrow(hr);
		}
		return h;
	}

	/// <summary>
	/// Returns VariantCopy's HRESULT without checking it and without resetting the destination's
	/// type word first.
	/// </summary>
	internal static unsafe int CopyVariant(ATL.CComVariant* h, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)h, pSrc);
	}

	/// <summary>
	/// Takes the same failure path as AssignVariant, but it does not reset the type word before
	/// copying, so h must already hold a valid variant.
	/// </summary>
	internal static unsafe void InternalCopyVariant(ATL.CComVariant* h, tagVARIANT* pSrc)
	{
		int hr = VariantCopy((tagVARIANT*)h, pSrc);
		if (hr < 0)
		{
			*(short*)h = 10;
			*(int*)((byte*)h + 8) = hr;
			AtlThrow(hr);
		}
	}

	/// <summary>
	/// Moves ownership from h to n; note that n is the destination. The handle is read and the
	/// source is zeroed before the destination is written, so assigning an object to itself keeps
	/// its handle.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CHandle* AssignHandle(ATL.CHandle* n, ATL.CHandle* h)
	{
		void* handle = *(void**)h;
		*(int*)h = 0;
		*(void**)n = handle;
		return n;
	}

	internal static unsafe void InitHandle(ATL.CHandle* n, void* h)
	{
		*(void**)n = h;
	}

	/// <summary>
	/// Returns the handle and zeroes the slot, so the object no longer owns it.
	/// </summary>
	internal static unsafe void* DetachHandle(ATL.CHandle* h)
	{
		void* result = *(void**)h;
		*(int*)h = 0;
		return result;
	}

	internal static unsafe ATL.CAtlReleaseManagedClassFactories* InitReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* h)
	{
		return h;
	}

	/// <summary>
	/// Adds TermAtlComModule to the list kept by _atexit_m.
	/// </summary>
	internal static unsafe void RegisterClassFactoryRelease()
	{
		_atexit_m(&TermAtlComModule);
	}

	/// <summary>
	/// Moves the key at offset 0, the access flags at 4 and the transaction manager at 8 from key
	/// into h. All three are read before key is zeroed, so self-assignment keeps them.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.CRegKey* AssignRegKey(ATL.CRegKey* h, ATL.CRegKey* key)
	{
		uint samWOW64 = (uint)(*(int*)((byte*)key + 4));
		ATL.CAtlTransactionManager* transactionManager = *(ATL.CAtlTransactionManager**)((byte*)key + 8);
		HKEY__* hKey = *(HKEY__**)key;
		*(int*)key = 0;
		*(int*)((byte*)key + 4) = 0;
		*(int*)((byte*)key + 8) = 0;
		*(HKEY__**)h = hKey;
		*(int*)((byte*)h + 4) = (int)samWOW64;
		*(ATL.CAtlTransactionManager**)((byte*)h + 8) = transactionManager;
		return h;
	}

	/// <summary>
	/// Returns the key and clears all three fields, including the flags and the transaction
	/// manager.
	/// </summary>
	internal static unsafe HKEY__* DetachRegKey(ATL.CRegKey* h)
	{
		HKEY__* result = *(HKEY__**)h;
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return result;
	}

	/// <summary>
	/// Takes hKey and resets the flags and transaction manager to 0.
	/// </summary>
	internal static unsafe void AttachRegKey(ATL.CRegKey* h, HKEY__* hKey)
	{
		*(HKEY__**)h = hKey;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
	}

	/// <summary>
	/// Rejects null, and any structure whose first int is not 44, with an invalid-argument code.
	/// Otherwise it clears the int at offset 28 and sets up the critical section at offset 4
	/// through InitCriticalSection, returning that result.
	/// </summary>
	internal static unsafe int AtlWinModuleTerm(ATL._ATL_WIN_MODULE70* pWinModule)
	{
		if (pWinModule == null)
		{
			return -2147024809;
		}
		if (*(int*)pWinModule != 44)
		{
			return -2147024809;
		}
		*(int*)((byte*)pWinModule + 28) = 0;
		return InitCriticalSection((ATL.CComCriticalSection*)((byte*)pWinModule + 4));
	}

	internal static unsafe void DestroyExceptionPtr(std.exception_ptr* h)
	{
		__ExceptionPtrDestroy((void*)h);
	}

	[SpecialName]
	internal static unsafe std.exception_ptr* AssignExceptionPtr(std.exception_ptr* h, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)h, (void*)_Rhs);
		return h;
	}

	/// <summary>
	/// Like CopyWideChars but counted in single bytes. A zero count skips memmove.
	/// </summary>
	internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		sbyte* result;
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			result = (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
		}
		return result;
	}

	internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// Clears h's first slot instead of copying A_0's.
	/// </summary>
	[SpecialName]
	internal static unsafe std._Container_base12* AssignContainerBase(std._Container_base12* h, std._Container_base12* A_0)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Copies the first 4 bytes of _Parent into h. A null parent leaves h unchanged.
	/// </summary>
	internal static unsafe void AdoptParent(std._Iterator_base12* h, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(int*)h = *(int*)_Parent;
		}
	}

	[SpecialName]
	internal static unsafe std.fg* AssignAllocator(std.fg* h, std.fg* A_0)
	{
		return h;
	}

	/// <summary>
	/// The heap handle lives at offset 4 of CWin32Heap. Flags are 0.
	/// </summary>
	internal static unsafe void* HeapAllocate(ATL.CWin32Heap* h, uint nBytes)
	{
		return HeapAlloc(*(void**)((byte*)h + 4), 0u, nBytes);
	}

	/// <summary>
	/// Ignores a null pointer, so releasing nothing is allowed.
	/// </summary>
	internal static unsafe void HeapRelease(ATL.CWin32Heap* h, void* p)
	{
		if (p != null)
		{
			HeapFree(*(void**)((byte*)h + 4), 0u, p);
		}
	}

	internal static unsafe uint HeapGetSize(ATL.CWin32Heap* h, void* p)
	{
		return HeapSize(*(void**)((byte*)h + 4), 0u, p);
	}

	/// <summary>
	/// The CStringData header is 16 bytes: string manager at 0, data length at 4, allocated length
	/// at 8 and reference count at 12. The characters start at 16.
	/// </summary>
	internal static unsafe void* GetStringDataBytes(ATL.CStringData* h)
	{
		return (void*)((byte*)h + 16);
	}

	/// <summary>
	/// A negative reference count marks the data as locked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringDataLocked(ATL.CStringData* h)
	{
		return *(int*)((byte*)h + 12) < 0;
	}

	/// <summary>
	/// Builds an empty string record with a reference count of 2, both lengths 0 and two zero
	/// characters at offset 16. Because the count is above 1, IsStringDataShared reports it as
	/// shared, so PrepareWrite sends any writer through Fork instead of writing into it.
	/// </summary>
	internal static unsafe ATL.CNilStringData* InitNilStringData(ATL.CNilStringData* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 12) = 2;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		*(short*)((byte*)h + 16) = 0;
		*(short*)((byte*)h + 18) = 0;
		return h;
	}

	internal static unsafe void SetNilStringManager(ATL.CNilStringData* h, ATL.IAtlStringMgr* pMgr)
	{
		*(ATL.IAtlStringMgr**)h = pMgr;
	}

	internal static unsafe ATL.IAtlStringMgr* GetStringManagerInterface(ATL.CAtlStringMgr* h)
	{
		return (ATL.IAtlStringMgr*)h;
	}

	/// <summary>
	/// Calls GetDefaultStringManager only for its side effect and always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EnsureStringNilInitialized()
	{
		GetDefaultStringManager();
		return true;
	}

	/// <summary>
	/// Like EnsureStringNilInitialized, but it also sets StringNilInitialized.
	/// </summary>
	internal static unsafe void InitStringNil()
	{
		GetDefaultStringManager();
		StringNilInitialized = true;
	}

	[SpecialName]
	internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* h, ATL.CFileTimeSpan* span)
	{
		*(long*)h = *(long*)span;
		return h;
	}

	/// <summary>
	/// Milliseconds are kept at offset 8 of SymTime.
	/// </summary>
	internal static unsafe uint* GetTimeMillisecondsPtr(SymTime* h)
	{
		return (uint*)((byte*)h + 8);
	}

	internal static unsafe uint GetTimeMilliseconds(SymTime* h)
	{
		return (uint)(*(int*)((byte*)h + 8));
	}

	[SpecialName]
	internal static unsafe std.CopyableValue* AssignCopyableValue(std.CopyableValue* h, std.CopyableValue* A_0)
	{
		return h;
	}

	/// <summary>
	/// Zeroes two ints and three doubles, 32 bytes in all.
	/// </summary>
	internal static unsafe void ClearSdeInputs(_tagSDEInputs* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(double*)((byte*)h + 8) = 0;
		*(double*)((byte*)h + 16) = 0;
		*(double*)((byte*)h + 24) = 0;
	}

	/// <summary>
	/// Clears every field before CopySdeInputs, so no field of h keeps an old value that the copy
	/// does not set.
	/// </summary>
	[SpecialName]
	internal static unsafe _tagSDEInputs* AssignSdeInputs(_tagSDEInputs* h, _tagSDEInputs* src)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(double*)((byte*)h + 8) = 0;
		*(double*)((byte*)h + 16) = 0;
		*(double*)((byte*)h + 24) = 0;
		CopySdeInputs(h, src);
		return h;
	}

	/// <summary>
	/// Copies two ints, then three single bytes at offsets 8, 9 and 10.
	/// </summary>
	[SpecialName]
	internal static unsafe _tagServerFieldRequired* AssignServerFieldRequired(_tagServerFieldRequired* h, _tagServerFieldRequired* src)
	{
		*(int*)h = *(int*)src;
		*(int*)((byte*)h + 4) = *(int*)((byte*)src + 4);
		*(byte*)((byte*)h + 8) = *(byte*)((byte*)src + 8);
		*(byte*)((byte*)h + 9) = *(byte*)((byte*)src + 9);
		*(byte*)((byte*)h + 10) = *(byte*)((byte*)src + 10);
		return h;
	}

	[SpecialName]
	internal static unsafe CSigStruct* AssignSigStruct(CSigStruct* h, CSigStruct* src)
	{
		CopySigStruct(h, src);
		return h;
	}

	/// <summary>
	/// The string pointer sits at the unaligned offset 1 of CSigStruct. Any old buffer is freed and
	/// the field nulled first. A non-null value is measured including its terminator, so "abc"
	/// needs 4 bytes, and is copied with strcpy_s into a new buffer of exactly that size. A null
	/// value leaves the field null. Returns whatever the field holds afterwards.
	/// </summary>
	internal static unsafe sbyte* SetSigStructString(CSigStruct* h, sbyte* pszValue)
	{
		uint current = (uint)(*(int*)((byte*)h + 1));
		if (current != 0u)
		{
			FreeStringBuffer((void*)current);
			*(int*)((byte*)h + 1) = 0;
		}
		if (pszValue != null)
		{
			sbyte* end = pszValue;
			if (*pszValue != 0)
			{
				do
				{
					end = end + 1;
				}
				while (*end != 0);
			}
			int length = (int)(end - pszValue + 1);
			void* buffer = AllocateStringBuffer((uint)length);
			*(void**)((byte*)h + 1) = buffer;
			strcpy_s((sbyte*)buffer, (uint)length, pszValue);
		}
		return *(sbyte**)((byte*)h + 1);
	}

	/// <summary>
	/// Only a negative HRESULT goes to _com_issue_error.
	/// </summary>
	internal static void CheckComError(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// VariantInit runs first so that VariantCopy, which clears its destination, sees an empty
	/// variant rather than whatever h held. A failed copy goes to _com_issue_error.
	/// </summary>
	[SpecialName]
	internal static unsafe _variant_t* AssignComVariant(_variant_t* h, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)h);
		int hr = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
		return h;
	}

	internal static unsafe void ClearComVariant(_variant_t* h)
	{
		VariantClear((tagVARIANT*)h);
	}

	/// <summary>
	/// The value is at offset 4.
	/// </summary>
	internal static unsafe int GetBinaryDataValue(ELXml.CELAtBinaryData* h)
	{
		return *(int*)((byte*)h + 4);
	}

	internal static unsafe void SetBinaryDataValue(ELXml.CELAtBinaryData* h, int bValue)
	{
		*(int*)((byte*)h + 4) = bValue;
	}

	/// <summary>
	/// Zeroes five ints, 20 bytes.
	/// </summary>
	internal static unsafe ELPlots._tagELPlotPen* InitPlotPen(ELPlots._tagELPlotPen* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		*(int*)((byte*)h + 12) = 0;
		*(int*)((byte*)h + 16) = 0;
		return h;
	}

	/// <summary>
	/// Sets the first two ints to 1 and the third to 0.
	/// </summary>
	internal static unsafe ELPlots._tagELPlotGridProperties* InitGridProperties(ELPlots._tagELPlotGridProperties* h)
	{
		*(int*)h = 1;
		*(int*)((byte*)h + 4) = 1;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Offset 0 starts at double.MaxValue and offset 8 at the smallest positive normal double. Any
	/// positive normal value is then below the first and above the second.
	/// </summary>
	internal static unsafe ELPlots.CELMinMaxPlotInfo* InitMinMaxPlotInfo(ELPlots.CELMinMaxPlotInfo* h)
	{
		*(double*)h = double.MaxValue;
		*(double*)((byte*)h + 8) = 2.2250738585072014E-308;
		return h;
	}

	internal static unsafe void DestroyMinMaxPlotInfo(ELPlots.CELMinMaxPlotInfo* h)
	{
	}

	/// <summary>
	/// Copies the short at 0, five ints from 26 to 42, bytes at 46 and 47, the 2-byte value at 48
	/// and the byte at 50, then the narrow string at offset 2. The three ints from offset 56 are
	/// reset to 0 rather than copied.
	/// </summary>
	internal static unsafe void CopyProgramInfo(_tagProgramInfo* h, _tagProgramInfo* src)
	{
		*(short*)h = *(short*)src;
		*(int*)((byte*)h + 26) = *(int*)((byte*)src + 26);
		*(int*)((byte*)h + 30) = *(int*)((byte*)src + 30);
		*(int*)((byte*)h + 34) = *(int*)((byte*)src + 34);
		*(int*)((byte*)h + 38) = *(int*)((byte*)src + 38);
		*(int*)((byte*)h + 42) = *(int*)((byte*)src + 42);
		*(byte*)((byte*)h + 46) = *(byte*)((byte*)src + 46);
		*(byte*)((byte*)h + 47) = *(byte*)((byte*)src + 47);
		*(ushort*)((byte*)h + 48) = *(ushort*)((byte*)src + 48);
		*(byte*)((byte*)h + 50) = *(byte*)((byte*)src + 50);
		AssignNarrowString((std.NarrowString*)((byte*)h + 2), (std.NarrowString*)((byte*)src + 2));
		*(int*)((byte*)h + 56) = 0;
		*(int*)((byte*)h + 60) = 0;
		*(int*)((byte*)h + 64) = 0;
	}

	/// <summary>
	/// A map iterator is one node pointer and is compared by address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MapIteratorEqual(std.MapConstIterator* h, std.MapConstIterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	/// <summary>
	/// The head node pointer is at offset 0 of the map.
	/// </summary>
	internal static unsafe std.MapIterator* GetMapHead(std.Map* h, std.MapIterator* n)
	{
		*(int*)n = *(int*)h;
		return n;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TreeIteratorNotEqual(std.TreeConstIterator* h, std.TreeConstIterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	/// <summary>
	/// The element count is at offset 4.
	/// </summary>
	internal static unsafe uint GetTreeSize(std.Tree* h)
	{
		return (uint)(*(int*)((byte*)h + 4));
	}

	internal static unsafe std.TreeIterator* GetTreeHead(std.Tree* h, std.TreeIterator* n)
	{
		*(int*)n = *(int*)h;
		return n;
	}

	/// <summary>
	/// Copies through AssignTree, which skips self-assignment.
	/// </summary>
	internal static unsafe std.ga* AssignPlotMap(std.ga* h, std.ga* _Right)
	{
		AssignTree((std.Tree*)h, (std.Tree*)_Right);
		return h;
	}

	/// <summary>
	/// Zeroes the head pointer and size, then stores a new head node from CreateTreeHead. The head
	/// must exist before use, because the root and rightmost slots are read through it.
	/// </summary>
	internal static unsafe std.ga* InitPlotMap(std.ga* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(std.TreeNode**)h = CreateTreeHead((std.kr*)h);
		return h;
	}

	/// <summary>
	/// Returns the buffer and zeroes the slot, so the holder no longer frees it.
	/// </summary>
	internal static unsafe sbyte* ReleaseCharArray(msclr.interop.details.hn* h)
	{
		sbyte* result = *(sbyte**)h;
		*(int*)h = 0;
		return result;
	}

	internal static unsafe sbyte* GetCharArray(msclr.interop.details.hn* h)
	{
		return *(sbyte**)h;
	}

	/// <summary>
	/// Frees through FreeStringBuffer and leaves the slot as it was.
	/// </summary>
	internal static unsafe void FreeCharArray(msclr.interop.details.hn* h)
	{
		FreeStringBuffer(*(void**)h);
	}

	/// <summary>
	/// Stores a new _size-byte buffer from AllocateStringBuffer.
	/// </summary>
	internal static unsafe msclr.interop.details.hn* AllocCharArray(msclr.interop.details.hn* h, uint _size)
	{
		*(void**)h = AllocateStringBuffer(_size);
		return h;
	}

	/// <summary>
	/// The text pointer sits 16 bytes past its CStringData header. CloneData is given the source header,
	/// and the result shares that data, offset by 16 again.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.fl* AssignWideCString(ATL.fl* h, ATL.fl* strSrc)
	{
		ATL.CStringData* data = CloneData((ATL.CStringData*)(*(byte**)strSrc - 16));
		*(byte**)h = (byte*)data + 16;
		return h;
	}

	/// <summary>
	/// Skips self-assignment. A count of uint.MaxValue from offset 0 asks for the whole of _Right.
	/// </summary>
	internal static unsafe std.WideString* AssignStdWideString(std.WideString* h, std.WideString* _Right)
	{
		if ((nint)h != (nint)_Right)
		{
			AssignString(h, _Right, 0u, uint.MaxValue);
		}
		return h;
	}

	/// <summary>
	/// The narrow counterpart of AssignStdWideString, with the same self-check.
	/// </summary>
	internal static unsafe std.NarrowString* AssignNarrowString(std.NarrowString* h, std.NarrowString* _Right)
	{
		if ((nint)h != (nint)_Right)
		{
			AssignNarrowString(h, _Right, 0u, uint.MaxValue);
		}
		return h;
	}

	/// <summary>
	/// ATL.jo keeps its buffer pointer at 0 and its length at 4. Indexes from 0 to length - 1
	/// return a pointer to a 2-byte element. With length 3, index 2 gives buffer + 4, while index 3
	/// or -1 raises the structured exception with flags 1, and null is returned only if that call
	/// comes back.
	/// </summary>
	internal static unsafe ushort* GetCharAt(ATL.jo* h, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((byte*)h + 4))
		{
			return (ushort*)(*(byte**)h + nIndex * 2);
		}
		RaiseException(3221225612u, 1u, 0u, null);
		return null;
	}

	/// <summary>
	/// Frees the buffer through FreeNativeMemory. Length and the field at 8 are zeroed even when
	/// there was no buffer.
	/// </summary>
	internal static unsafe void ReleaseBuffer(ATL.jo* h)
	{
		uint buffer = (uint)(*(int*)h);
		if (buffer != 0u)
		{
			FreeNativeMemory((void*)buffer);
			*(int*)h = 0;
		}
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
	}

	internal static unsafe int GetLength(ATL.jo* h)
	{
		return *(int*)((byte*)h + 4);
	}

	/// <summary>
	/// Zeroes the pointer, length and third field.
	/// </summary>
	internal static unsafe ATL.jo* InitString(ATL.jo* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe void DestroyStringHolder(std.hz* h)
	{
	}

	internal static unsafe void DestroyStringHolder(std.ka* h)
	{
	}

	internal static unsafe void DestroyStringHolder(std.kd* h)
	{
	}

	internal static unsafe std.MapNode* GetMapNode(std.kh* h)
	{
		return *(std.MapNode**)h;
	}

	internal static unsafe std.MapIterator* InitMapIterator(std.MapIterator* h, std.MapNode* _Pnode, std.kj* _Plist)
	{
		*(std.MapNode**)h = _Pnode;
		return h;
	}

	internal static unsafe std.MapNode** GetMapHeadPtr(std.kk* h)
	{
		return (std.MapNode**)h;
	}

	internal static unsafe std.kj* GetMapProxy(std.kk* h)
	{
		return (std.kj*)h;
	}

	/// <summary>
	/// Map nodes are 44 bytes. Count 1 and size 44 match AllocateMapNodes, so DeallocateAligned
	/// takes the small-block path.
	/// </summary>
	internal static unsafe void FreeMapHead(std.kk* h)
	{
		DeallocateAligned(*(void**)h, 1u, 44u);
	}

	internal static unsafe std.TreeIterator* InitTreeIterator(std.TreeIterator* h, std.TreeNode* _Pnode, std.kq* _Plist)
	{
		*(std.TreeNode**)h = _Pnode;
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TreeIteratorEqual(std.TreeConstIterator* h, std.TreeConstIterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	internal static unsafe uint* GetTreeSizePtr(std.kr* h)
	{
		return (uint*)((byte*)h + 4);
	}

	internal static unsafe std.TreeNode** GetTreeHeadPtr(std.kr* h)
	{
		return (std.TreeNode**)h;
	}

	internal static unsafe std.kq* GetTreeProxy(std.kr* h)
	{
		return (std.kq*)h;
	}

	/// <summary>
	/// Tree nodes are 184 bytes, freed with the same count and size they were allocated with.
	/// </summary>
	internal static unsafe void FreeTreeHead(std.kr* h)
	{
		DeallocateAligned(*(void**)h, 1u, 184u);
	}

	internal static unsafe std.TreeNode** GetTreeHeadValue(std.Tree* h)
	{
		return *(std.TreeNode***)h;
	}

	/// <summary>
	/// Skips self-assignment. Otherwise h is emptied first and then rebuilt from _Right by
	/// CopyTree, so h never mixes old and new nodes.
	/// </summary>
	internal static unsafe std.Tree* AssignTree(std.Tree* h, std.Tree* _Right)
	{
		if ((nint)h != (nint)_Right)
		{
			ClearTree(h);
			std.Tree._Copy_tag tag = default;
			CopyTree(h, _Right, tag);
		}
		return h;
	}

	/// <summary>
	/// _Parg is not read. The head is created after the two fields are zeroed, as in InitPlotMap.
	/// </summary>
	internal static unsafe std.Tree* InitTree(std.Tree* h, std.kt* _Parg)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(std.TreeNode**)h = CreateTreeHead((std.kr*)h);
		return h;
	}

	internal static unsafe void DestroyStringAllocator(std.dt* h, std.dq* _Al)
	{
	}

	/// <summary>
	/// Steps back 16 bytes from the character pointer to the CStringData header.
	/// </summary>
	internal static unsafe ATL.CStringData* GetStringData(ATL.hw* h)
	{
		return (ATL.CStringData*)(*(byte**)h - 16);
	}

	/// <summary>
	/// Hands the source header to CloneData and points h 16 bytes past the result, the same scheme
	/// as AssignWideCString for this string type.
	/// </summary>
	[SpecialName]
	internal static unsafe ATL.hw* AssignAtlString(ATL.hw* h, ATL.hw* strSrc)
	{
		ATL.CStringData* data = (ATL.CStringData*)(*(byte**)strSrc - 16);
		*(byte**)h = (byte*)CloneData(data) + 16;
		return h;
	}

	internal static unsafe void DestroyNarrowBuffer(std.kd._Bxty* h)
	{
	}

	internal static unsafe std.la* SelectNarrowAllocatorOnCopy(std.la* h, std.la* n, std._Nil A_0)
	{
		return n;
	}

	/// <summary>
	/// Narrow strings use the same offsets as wide ones: size at 16 and capacity at 20. The buffer
	/// stays inline while capacity is below 16.
	/// </summary>
	internal static unsafe uint* GetNarrowSizePtr(std.hz* h)
	{
		return (uint*)((byte*)h + 16);
	}

	internal static unsafe std.kd* GetNarrowValue(std.hz* h)
	{
		return (std.kd*)h;
	}

	internal static unsafe std.la* GetNarrowAllocator(std.hz* h)
	{
		return (std.la*)h;
	}

	internal static unsafe std.la* GetNarrowAllocator2(std.hz* h)
	{
		return (std.la*)h;
	}

	internal static unsafe void DestroyNarrowAllocator(std.hz* h, std.la* _Al)
	{
	}

	/// <summary>
	/// Unlike AssignStdWideString, this does not check for self-assignment.
	/// </summary>
	internal static unsafe std.WideString* AssignStdWideStringAll(std.WideString* h, std.WideString* _Right)
	{
		return AssignString(h, _Right, 0u, uint.MaxValue);
	}

	internal static unsafe std.NarrowString* AssignNarrowStringAll(std.NarrowString* h, std.NarrowString* _Right)
	{
		return AssignNarrowString(h, _Right, 0u, uint.MaxValue);
	}

	internal static unsafe std.lj* GetMapPair(std.li* h)
	{
		return (std.lj*)h;
	}

	internal static unsafe std.kj* GetMapPairProxy(std.lj* h)
	{
		return (std.kj*)h;
	}

	internal static unsafe std.MapConstIterator* InitMapConstIterator(std.MapConstIterator* h, std.MapNode* _Pnode, std.kj* _Plist)
	{
		*(std.MapNode**)h = _Pnode;
		return h;
	}

	internal static unsafe void FreeMapNode(std.kk* h, std.MapNode* _Pnode)
	{
		DeallocateAligned((void*)_Pnode, 1u, 44u);
	}

	/// <summary>
	/// The value starts at offset 16, after the left, parent and right pointers and the two flag
	/// bytes.
	/// </summary>
	internal static unsafe std.lk* GetMapNodeValue(std.MapNode* _Pnode)
	{
		return (std.lk*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.lo* GetTreePair(std.ln* h)
	{
		return (std.lo*)h;
	}

	internal static unsafe std.kq* GetTreePairProxy(std.lo* h)
	{
		return (std.kq*)h;
	}

	/// <summary>
	/// Steps by handing the iterator to AdvanceTreeIterator as a std.mg.
	/// </summary>
	internal static unsafe std.TreeConstIterator* TreeIteratorIncrement(std.TreeConstIterator* h)
	{
		AdvanceTreeIterator((std.mg*)h);
		return h;
	}

	internal static unsafe std.TreeConstIterator* InitTreeConstIterator(std.TreeConstIterator* h, std.TreeNode* _Pnode, std.kq* _Plist)
	{
		*(std.TreeNode**)h = _Pnode;
		return h;
	}

	internal static unsafe std.TreeNode** GetTreeHeadPtr2(std.kr* h)
	{
		return (std.TreeNode**)h;
	}

	internal static unsafe std.kq* GetTreeProxy2(std.kr* h)
	{
		return (std.kq*)h;
	}

	internal static unsafe std.lq* GetTreeNodeAllocator(std.kr* h)
	{
		return (std.lq*)h;
	}

	internal static unsafe std.lq* GetTreeNodeAllocator2(std.kr* h)
	{
		return (std.lq*)h;
	}

	internal static unsafe std.kt* GetTreeCompare(std.kr* h)
	{
		return (std.kt*)h;
	}

	internal static unsafe std.kt* GetTreeCompare2(std.kr* h)
	{
		return (std.kt*)h;
	}

	internal static unsafe void FreeTreeNode(std.kr* h, std.TreeNode* _Pnode)
	{
		DeallocateAligned((void*)_Pnode, 1u, 184u);
	}

	internal static unsafe void DestroyTreeAllocator(std.kr* h, std.lq* _Al)
	{
	}

	/// <summary>
	/// Same steps as InitTree, on the std.kr form.
	/// </summary>
	internal static unsafe std.kr* InitTreeValue(std.kr* h, std.kt* _Parg)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(std.TreeNode**)h = CreateTreeHead(h);
		return h;
	}

	/// <summary>
	/// The left child pointer is at offset 0.
	/// </summary>
	internal static unsafe std.TreeNode** GetTreeNodeLeft(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)_Pnode;
	}

	/// <summary>
	/// Stores the address of the characters, 16 bytes past the header, matching what GetStringData
	/// undoes.
	/// </summary>
	internal static unsafe void AttachStringData(ATL.hw* h, ATL.CStringData* pData)
	{
		*(byte**)h = (byte*)pData + 16;
	}

	internal static unsafe std.kd* GetNarrowValue(std.ka* h)
	{
		return (std.kd*)h;
	}

	internal static unsafe std.la* GetNarrowAllocator(std.ka* h)
	{
		return (std.la*)h;
	}

	internal static unsafe std.la* GetNarrowAllocator2(std.ka* h)
	{
		return (std.la*)h;
	}

	internal static unsafe std.mc* CopyNarrowAllocator(std.mc* h, std.mc* _Al)
	{
		return h;
	}

	/// <summary>
	/// Single-byte elements, matching AllocateChars.
	/// </summary>
	internal static unsafe void DeallocateChars(std.la* h, sbyte* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 1u);
	}

	internal static unsafe uint* GetNarrowCapacityPtr(std.hz* h)
	{
		return (uint*)((byte*)h + 20);
	}

	internal static unsafe uint* GetNarrowSizePtr2(std.hz* h)
	{
		return (uint*)((byte*)h + 16);
	}

	internal static unsafe std.kd._Bxty* GetNarrowBuffer(std.hz* h)
	{
		return (std.kd._Bxty*)h;
	}

	internal static unsafe std.kd* GetNarrowValue2(std.hz* h)
	{
		return (std.kd*)h;
	}

	/// <summary>
	/// The same clamp as the wide version, counted in bytes. _Off must not exceed the size.
	/// </summary>
	internal static unsafe uint ClampSuffixSize(std.NarrowString* h, uint _Off, uint _Size)
	{
		uint remaining = (uint)(*(int*)((byte*)h + 16)) - _Off;
		uint result;
		if (_Size > remaining)
		{
			result = remaining;
		}
		else
		{
			result = _Size;
		}
		return result;
	}

	internal static unsafe std.kh* InitMapUncheckedIterator(std.kh* h, std.MapNode* _Pnode, std.kj* _Plist)
	{
		*(std.MapNode**)h = _Pnode;
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MapIteratorNotEqual(std.MapConstIterator* h, std.MapConstIterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	internal static unsafe std.lk* GetMapNodeValue2(std.MapNode* _Pnode)
	{
		return (std.lk*)((byte*)_Pnode + 16);
	}

	internal static unsafe void DeallocateMapNodes(std.mf* h, std.MapNode* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 44u);
	}

	internal static unsafe std.mf* GetMapNodeAllocator(std.kk* h)
	{
		return (std.mf*)h;
	}

	/// <summary>
	/// Replaces the head pointer without freeing any earlier head.
	/// </summary>
	internal static unsafe void AllocMapHead(std.kk* h)
	{
		*(std.MapNode**)h = CreateMapHead(h);
	}

	/// <summary>
	/// Node links: left at 0, parent at 4, right at 8, colour byte at 12 and nil byte at 13. These
	/// map-node accessors match the tree-node ones.
	/// </summary>
	internal static unsafe std.MapNode** GetMapNodeRight(std.MapNode* _Pnode)
	{
		return (std.MapNode**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.MapNode** GetMapNodeParent(std.MapNode* _Pnode)
	{
		return (std.MapNode**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.MapNode** GetMapNodeLeft(std.MapNode* _Pnode)
	{
		return (std.MapNode**)_Pnode;
	}

	internal static unsafe std.MapNode** GetMapHeadValue(std.Map* h)
	{
		return *(std.MapNode***)h;
	}

	internal static unsafe std.TreeNode* GetTreeIteratorNode(std.mg* h)
	{
		return *(std.TreeNode**)h;
	}

	internal static unsafe std.mg* InitTreeUncheckedIterator(std.mg* h, std.TreeNode* _Pnode, std.kq* _Plist)
	{
		*(std.TreeNode**)h = _Pnode;
		return h;
	}

	internal static unsafe std.lo* GetTreePair2(std.ln* h)
	{
		return (std.lo*)h;
	}

	internal static unsafe std.kt* GetTreePairCompare(std.ln* h)
	{
		return (std.kt*)h;
	}

	internal static unsafe std.kt* GetTreePairCompare2(std.ln* h)
	{
		return (std.kt*)h;
	}

	internal static unsafe std.kq* GetTreePairProxy2(std.lo* h)
	{
		return (std.kq*)h;
	}

	internal static unsafe std.lq* GetTreePairAllocator(std.lo* h)
	{
		return (std.lq*)h;
	}

	internal static unsafe std.lq* GetTreePairAllocator2(std.lo* h)
	{
		return (std.lq*)h;
	}

	internal static unsafe std.go* GetTreeNodeValue(std.TreeNode* _Pnode)
	{
		return (std.go*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.TreeNode** GetTreeNodeLeft2(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)_Pnode;
	}

	internal static unsafe void DeallocateTreeNodes(std.lq* h, std.TreeNode* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 184u);
	}

	internal static unsafe uint* GetTreeSizePtr2(std.kr* h)
	{
		return (uint*)((byte*)h + 4);
	}

	internal static unsafe void AllocTreeHead(std.kr* h)
	{
		*(std.TreeNode**)h = CreateTreeHead(h);
	}

	internal static unsafe std.go* GetTreeNodeValue2(std.TreeNode* _Pnode)
	{
		return (std.go*)((byte*)_Pnode + 16);
	}

	internal static unsafe std.TreeNode** GetTreeNodeRight(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.TreeNode** GetTreeNodeParent(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)((byte*)_Pnode + 4);
	}

	internal static unsafe sbyte* GetTreeNodeIsNil(std.TreeNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe sbyte* GetTreeNodeColor(std.TreeNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// The root is kept in the head node's parent slot, at head + 4.
	/// </summary>
	internal static unsafe std.TreeNode** GetTreeRootPtr(std.Tree* h)
	{
		return (std.TreeNode**)(*(byte**)h + 4);
	}

	/// <summary>
	/// The slot at head + 8, the head node's right field.
	/// </summary>
	internal static unsafe std.TreeNode** GetTreeRightmostPtr(std.Tree* h)
	{
		return (std.TreeNode**)(*(byte**)h + 8);
	}

	/// <summary>
	/// Frees a subtree. It recurses into each right child and loops down the left side, stopping at
	/// a node whose byte 13 is nonzero. Each node gets DestroyPlotInfo on the plot info at value +
	/// 4 before its 184 bytes are freed. Passing a nil node, such as the head, frees nothing.
	/// </summary>
	internal static unsafe void EraseTree(std.Tree* h, std.TreeNode* _Rootnode)
	{
		std.TreeNode* node = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			do
			{
				EraseTree(h, *(std.TreeNode**)((byte*)node + 8));
				// The left child is saved before the node is freed, so the walk does not read
				// freed memory.
				node = *(std.TreeNode**)node;
				std.go* value = (std.go*)((byte*)_Rootnode + 16);
				DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)value + 4));
				DeallocateAligned((void*)_Rootnode, 1u, 184u);
				_Rootnode = node;
			}
			while (*(sbyte*)((byte*)node + 13) == 0);
		}
	}

	/// <summary>
	/// Sends AtlThrow the same code used when a BSTR copy fails.
	/// </summary>
	internal static void ThrowOutOfMemory()
	{
		AtlThrow(-2147024882);
	}

	/// <summary>
	/// Converts both counts from characters to bytes. The result of MemCopySafe is discarded.
	/// </summary>
	internal static unsafe void CopyWideCharsSafe(char* pchDest, uint nDestLen, char* pchSrc, int nChars)
	{
		MemCopySafe((void*)pchDest, nDestLen << 1, (void*)pchSrc, (uint)(nChars << 1));
	}

	internal static unsafe std.kd* GetNarrowValue2(std.ka* h)
	{
		return (std.kd*)h;
	}

	internal static unsafe uint MaxNarrowStringSize(std.NarrowString* h)
	{
		return 4294967294u;
	}

	internal static unsafe void DeallocateChars(std.mc* h, sbyte* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 1u);
	}

	[SpecialName]
	internal static unsafe std.mc* AssignNarrowAllocator(std.mc* h, std.mc* A_0)
	{
		return h;
	}

	internal static unsafe std.mf* GetMapPairAllocator(std.lj* h)
	{
		return (std.mf*)h;
	}

	internal static unsafe std.MapConstIterator* MapIteratorIncrement(std.MapConstIterator* h)
	{
		AdvanceMapIterator((std.kh*)h);
		return h;
	}

	internal static unsafe std.MapNode** GetMapNodeRight2(std.MapNode* _Pnode)
	{
		return (std.MapNode**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.MapNode** GetMapNodeParent2(std.MapNode* _Pnode)
	{
		return (std.MapNode**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.MapNode** GetMapNodeLeft2(std.MapNode* _Pnode)
	{
		return (std.MapNode**)_Pnode;
	}

	internal static unsafe void DeallocateMapNodes(std.mq* h, std.MapNode* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 44u);
	}

	internal static unsafe uint* GetMapSizePtr(std.kk* h)
	{
		return (uint*)((byte*)h + 4);
	}

	internal static unsafe std.MapNode** GetMapHeadPtr2(std.kk* h)
	{
		return (std.MapNode**)h;
	}

	internal static unsafe sbyte* GetMapNodeIsNil(std.MapNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe sbyte* GetMapNodeColor(std.MapNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.MapNode** GetMapRootPtr(std.Map* h)
	{
		return (std.MapNode**)(*(byte**)h + 4);
	}

	internal static unsafe std.MapNode** GetMapRightmostPtr(std.Map* h)
	{
		return (std.MapNode**)(*(byte**)h + 8);
	}

	internal static unsafe std.TreeNode** GetTreeNodeRight2(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.TreeNode** GetTreeNodeParent2(std.TreeNode* _Pnode)
	{
		return (std.TreeNode**)((byte*)_Pnode + 4);
	}

	internal static unsafe sbyte* GetTreeNodeIsNil2(std.TreeNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe sbyte* GetTreeNodeColor2(std.TreeNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	internal static unsafe void DeallocateTreeNodes(std.mt* h, std.TreeNode* _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 184u);
	}

	internal static unsafe uint MaxNarrowAllocSize(std.la* h, std._Nil A_0)
	{
		return uint.MaxValue;
	}

	internal static unsafe sbyte* AllocateChars(std.la* h, uint _Count)
	{
		return (sbyte*)AllocateAligned(_Count, 1u, true);
	}

	internal static unsafe sbyte* GetMapNodeIsNil2(std.MapNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13);
	}

	internal static unsafe sbyte* GetMapNodeColor2(std.MapNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.MapNode* AllocateMapNodes(std.mf* h, uint _Count)
	{
		return (std.MapNode*)AllocateAligned(_Count, 44u, true);
	}

	internal static unsafe std.kj* GetMapProxy2(std.kk* h)
	{
		return (std.kj*)h;
	}

	internal static unsafe std.TreeNode* AllocateTreeNodes(std.lq* h, uint _Count)
	{
		return (std.TreeNode*)AllocateAligned(_Count, 184u, true);
	}

	internal static unsafe uint MaxNarrowAllocSize(std.mc* _Al)
	{
		return uint.MaxValue;
	}

	internal static unsafe sbyte* AllocateChars(std.mc* h, uint _Count)
	{
		return (sbyte*)AllocateAligned(_Count, 1u, true);
	}

	internal static unsafe std.lj* GetMapPair2(std.li* h)
	{
		return (std.lj*)h;
	}

	internal static unsafe std.kj* GetMapPairProxy2(std.lj* h)
	{
		return (std.kj*)h;
	}

	internal static unsafe std.MapNode* AllocateMapNodes(std.mq* h, uint _Count)
	{
		return (std.MapNode*)AllocateAligned(_Count, 44u, true);
	}

	internal static unsafe std.TreeNode* AllocateTreeNodes(std.mt* h, uint _Count)
	{
		return (std.TreeNode*)AllocateAligned(_Count, 184u, true);
	}

	internal static unsafe uint MaxNarrowAllocSize2(std.mc* h)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Tests for wrap without performing the addition: uint.MaxValue - tLeft is the room left.
	/// 4294967290 + 5 fits, giving 4294967295, while 4294967290 + 10 returns the error code and
	/// leaves *ptResult unchanged.
	/// </summary>
	internal static unsafe int AddChecked(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// The InitLogCategory overloads all ignore the name and return h untouched.
	/// </summary>
	internal static unsafe ATL.my* InitLogCategory(ATL.my* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.na* InitLogCategory(ATL.na* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nc* InitLogCategory(ATL.nc* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ne* InitLogCategory(ATL.ne* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ng* InitLogCategory(ATL.ng* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ni* InitLogCategory(ATL.ni* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nk* InitLogCategory(ATL.nk* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nm* InitLogCategory(ATL.nm* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.no* InitLogCategory(ATL.no* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nq* InitLogCategory(ATL.nq* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ns* InitLogCategory(ATL.ns* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nu* InitLogCategory(ATL.nu* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.nw* InitLogCategory(ATL.nw* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ny* InitLogCategory(ATL.ny* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.oa* InitLogCategory(ATL.oa* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.oc* InitLogCategory(ATL.oc* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.oe* InitLogCategory(ATL.oe* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.og* InitLogCategory(ATL.og* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.oi* InitLogCategory(ATL.oi* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.ok* InitLogCategory(ATL.ok* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.om* InitLogCategory(ATL.om* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.op* InitLogCategory(ATL.op* h, char* pszCategoryName)
	{
		return h;
	}

	internal static unsafe ATL.os* InitLogCategory(ATL.os* h, char* pszCategoryName)
	{
		return h;
	}

	/// <summary>
	/// Identical to the uint AddChecked.
	/// </summary>
	internal static unsafe int AddChecked2(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// Delegates to ReleaseBuffer, so the buffer is freed and all three fields zeroed.
	/// </summary>
	internal static unsafe void DestroyString(ATL.jo* h)
	{
		ReleaseBuffer(h);
	}

	/// <summary>
	/// Guards only against passing int.MaxValue from above: 2147483640 + 7 fits, and + 8 fails.
	/// </summary>
	internal static unsafe int AddChecked(int* ptResult, int tLeft, int tRight)
	{
		if (int.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	/// <summary>
	/// nAlign must be a power of two for the mask to work. With n 10 and nAlign 8, (8 + 10 - 1)
	/// &amp; ~7 = 16; n 16 stays 16.
	/// </summary>
	internal static int AlignUp(int n, uint nAlign)
	{
		return ((int)nAlign + n - 1) & ~((int)nAlign - 1);
	}

	/// <summary>
	/// Zeroes two doubles.
	/// </summary>
	internal static unsafe std.oy* ClearPoint(std.oy* h)
	{
		*(double*)h = 0;
		*(double*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Allocators of one kind are interchangeable here: the NotEqual helpers return false and the
	/// Equal helpers return true, whatever they are given.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharAllocatorsNotEqual(std.dq* _Left, std.dq* _Right)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NarrowAllocatorsNotEqual(std.la* _Left, std.la* _Right)
	{
		return false;
	}

	internal static unsafe std.la* ForwardNarrowAllocator(std.la* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.go* ForwardPlotEntry(std.go* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TreeAllocatorsNotEqual(std.lq* _Left, std.lq* _Right)
	{
		return false;
	}

	internal static unsafe void SwapCharAllocators(std.dq* _Left, std.dq* _Right)
	{
	}

	internal static unsafe sbyte* ForwardChars(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe std.la* ConvertNarrowAllocator(std.la* h, std.mc* _Right)
	{
		return h;
	}

	internal static unsafe void SwapNarrowAllocators(std.la* _Left, std.la* _Right)
	{
	}

	internal static unsafe sbyte** ForwardCharPointers(sbyte** _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyCharPointer(std.la* h, sbyte** _Ptr)
	{
	}

	internal static unsafe void ConstructCharPointer(std.la* h, sbyte** _Ptr, sbyte** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe std.MapNode** ForwardMapNode(std.MapNode** _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyMapNodePointer(std.mf* h, std.MapNode** _Ptr)
	{
	}

	internal static unsafe std.TreeNode** ForwardTreeNode(std.TreeNode** _Val)
	{
		return _Val;
	}

	internal static unsafe void DestroyTreeNodePointer(std.lq* h, std.TreeNode** _Ptr)
	{
	}

	internal static unsafe void SwapTreeAllocators(std.lq* _Left, std.lq* _Right)
	{
	}

	/// <summary>
	/// Zeroes the two fields but, unlike InitTree, creates no head node.
	/// </summary>
	internal static unsafe std.ln* InitTreePair(std.ln* h, std._One_then_variadic_args_t __unnamed000, std.kt* _Val1, std._Zero_then_variadic_args_t* n)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Swaps one byte through a temporary.
	/// </summary>
	internal static unsafe void SwapChars(sbyte* _Left, sbyte* _Right)
	{
		sbyte temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// The plot entry holds a 4-byte key and then the plot info at offset 4. Only the plot info is
	/// destroyed.
	/// </summary>
	internal static unsafe void DestroyPlotEntry(std.lq* h, std.go* _Ptr)
	{
		DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4));
	}

	internal static unsafe std.lk* ForwardMapEntry(std.lk* _Val)
	{
		return _Val;
	}

	internal static unsafe void ConstructMapNodePointer(std.mf* h, std.MapNode** _Ptr, std.MapNode** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructTreeNodePointer(std.lq* h, std.TreeNode** _Ptr, std.TreeNode** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe std.la* SelectNarrowAllocator(std.la* h)
	{
		return h;
	}

	internal static unsafe std.mc* SelectNarrowAllocator(std.mc* h)
	{
		return h;
	}

	internal static unsafe std.kl* GetMapScary(std.kk* h)
	{
		return (std.kl*)h;
	}

	internal static unsafe std.kd._Bxty* ForwardNarrowBuffer(std.kd._Bxty* h)
	{
		return h;
	}

	internal static unsafe std.kl* GetMapScary(std.li* h)
	{
		return (std.kl*)h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharAllocatorsEqual(std.dq* _Left, std.dq* _Right)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NarrowAllocatorsEqual(std.la* _Left, std.la* _Right)
	{
		return true;
	}

	internal static unsafe std.la* ForwardNarrowAllocator2(std.la* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TreeAllocatorsEqual(std.lq* _Left, std.lq* _Right)
	{
		return true;
	}

	internal static unsafe void SwapCharAllocators(std.dq* A_0, std.dq* A_1, std.bb A_2)
	{
	}

	internal static unsafe std.mc* ForwardNarrowAllocator(std.mc* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void SwapNarrowAllocators(std.la* A_0, std.la* A_1, std.bb A_2)
	{
	}

	internal static unsafe void DestroyCharPointer(std.mc* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte** ForwardCharPointers2(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructCharPointer(std.mc* _Al, sbyte** _Ptr, sbyte** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe void DestroyMapNodePointer(std.mq* _Al, std.MapNode** _Ptr)
	{
	}

	internal static unsafe std.kl* ForwardMapScary(std.kl* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std._Zero_then_variadic_args_t* ForwardZeroArgs(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyTreeNodePointer(std.mt* _Al, std.TreeNode** _Ptr)
	{
	}

	internal static unsafe void SwapTreeAllocators(std.lq* A_0, std.lq* A_1, std.bb A_2)
	{
	}

	internal static unsafe std.kt* ForwardTreeCompare(std.kt* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.lo* InitTreePairValue(std.lo* h, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	internal static unsafe sbyte* ForwardChars2(sbyte* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyPlotEntry(std.mt* _Al, std.go* _Ptr)
	{
		DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4));
	}

	internal static unsafe std.MapNode** ForwardMapNode2(std.MapNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructMapNodePointer(std.mq* _Al, std.MapNode** _Ptr, std.MapNode** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe std.TreeNode** ForwardTreeNode2(std.TreeNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructTreeNodePointer(std.mt* _Al, std.TreeNode** _Ptr, std.TreeNode** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe std.kj* InitMapProxy(std.kj* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	internal static unsafe std.kq* InitTreeProxy(std.kq* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	internal static unsafe std.lq* SelectTreeAllocator(std.lq* h)
	{
		return h;
	}

	internal static unsafe std.la* AssignNarrowAllocator(std.la* h, std.la* _Right)
	{
		return h;
	}

	internal static unsafe std.mt* SelectTreeAllocator(std.mt* h)
	{
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool WideAllocatorsEqual(std.du* A_0, std.du* A_1)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NarrowAllocatorsEqual(std.mc* A_0, std.mc* A_1)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TreeAllocatorsEqual(std.mt* A_0, std.mt* A_1)
	{
		return true;
	}

	internal static unsafe std.TreeNode* CopyTreeNode(std.Tree* h, std.go* _Val, std.Tree._Copy_tag __unnamed001, std.bb __unnamed002)
	{
		return CreateTreeNode((std.kr*)h, _Val);
	}

	internal static unsafe void DestroyCharPointer2(std.mc* h, sbyte** _Ptr)
	{
	}

	internal static unsafe void ConstructCharPointer2(std.mc* h, sbyte** _Ptr, sbyte** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void DestroyMapNodePointer2(std.mq* h, std.MapNode** _Ptr)
	{
	}

	internal static unsafe void DestroyTreeNodePointer2(std.mt* h, std.TreeNode** _Ptr)
	{
	}

	internal static unsafe void DestroyPlotEntry2(std.mt* h, std.go* _Ptr)
	{
		DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4));
	}

	internal static unsafe void ConstructMapNodePointer2(std.mq* h, std.MapNode** _Ptr, std.MapNode** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructTreeNodePointer2(std.mt* h, std.TreeNode** _Ptr, std.TreeNode** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	/// <summary>
	/// Destroys the plot info at offset 4. When bit 0 of A_0 is set it also frees 168 bytes, the
	/// value part of a 184-byte tree node after its 16-byte link header. Returns h either way.
	/// </summary>
	internal static unsafe void* DeletePlotEntry(std.go* h, uint A_0)
	{
		DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)h + 4));
		if ((A_0 & 1u) != 0u)
		{
			delete((void*)h, 168u);
		}
		return (void*)h;
	}

	internal static unsafe void DestroyPlotEntry(std.go* h)
	{
		DestroyPlotInfo((ELPlots.CELPlotInfo*)((byte*)h + 4));
	}

	internal static unsafe void FreeMapNode2(std.kk* h, std.MapNode* _Pnode)
	{
		DeallocateAligned((void*)_Pnode, 1u, 44u);
	}

	internal static unsafe void FreeTreeNode2(std.kr* h, std.TreeNode* _Pnode)
	{
		DeallocateAligned((void*)_Pnode, 1u, 184u);
	}

	internal static unsafe std.mf* SelectMapAllocatorOnCopy(std.mf* h, std.mf* n, std._Nil A_0)
	{
		return n;
	}

	internal static unsafe std.mf* GetMapNodeAllocator2(std.kk* h)
	{
		return (std.mf*)h;
	}

	internal static unsafe std.mf* GetMapPairAllocator2(std.lj* h)
	{
		return (std.mf*)h;
	}

	internal static unsafe std.mq* CopyMapAllocator(std.mq* h, std.mq* _Al)
	{
		return h;
	}

	[SpecialName]
	internal static unsafe std.mq* AssignMapAllocator(std.mq* h, std.mq* A_0)
	{
		return h;
	}

	internal static unsafe std.go* ForwardPlotEntry2(std.go* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.lk* ForwardMapEntry2(std.lk* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.mf* ConvertMapAllocator(std.mf* h, std.mq* _Right)
	{
		return h;
	}

	internal static unsafe std.kl* GetMapScaryFrom(std.Map* h, std.kl* n)
	{
		return n;
	}

	/// <summary>
	/// Copies the key and then the plot info into _Ptr. A null _Ptr is skipped but still counts as
	/// done. If AssignPlotInfo throws, the finally calls the two-pointer delete, whose body is
	/// empty, so the memory stays with the caller.
	/// </summary>
	internal static unsafe void ConstructPlotEntry(std.lq* h, std.go* _Ptr, std.go* n)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)n;
				AssignPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4), (ELPlots.CELPlotInfo*)((byte*)n + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe std.mf* ForwardMapAllocator(std.mf* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same steps as InitTree, with the head from CreateMapHead. _Parg and _Al are not read.
	/// </summary>
	internal static unsafe std.kk* InitMap(std.kk* h, std.kl* _Parg, std.mf* _Al)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(std.MapNode**)h = CreateMapHead(h);
		return h;
	}

	internal static unsafe std.mq* ForwardMapAllocator(std.mq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe uint GetMapSize(std.Map* h)
	{
		return (uint)(*(int*)((byte*)h + 4));
	}

	internal static unsafe uint* GetMapSizePtr2(std.kk* h)
	{
		return (uint*)((byte*)h + 4);
	}

	internal static unsafe void ConstructPlotEntry(std.mt* _Al, std.go* _Ptr, std.go* h)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)h;
				AssignPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4), (ELPlots.CELPlotInfo*)((byte*)h + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// Zeroes two ints. Its other arguments are not read.
	/// </summary>
	internal static unsafe std.li* InitMapPair(std.li* h, std._One_then_variadic_args_t __unnamed000, std.kl* _Val1, std._One_then_variadic_args_t* n, std.mf* p)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	internal static unsafe void ConstructPlotEntry2(std.mt* h, std.go* _Ptr, std.go* n)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)n;
				AssignPlotInfo((ELPlots.CELPlotInfo*)((byte*)_Ptr + 4), (ELPlots.CELPlotInfo*)((byte*)n + 4));
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe std._One_then_variadic_args_t* ForwardOneArgs(std._One_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.lj* InitMapPairValue(std.lj* h, std._One_then_variadic_args_t __unnamed000, std.mf* _Val1)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		return h;
	}

	/// <summary>
	/// Builds the copy through CreateMapNode. The tag arguments only pick this overload.
	/// </summary>
	internal static unsafe std.MapNode* CopyMapNode(std.Map* h, std.lk* _Val, std.Map._Copy_tag __unnamed001, std.bb __unnamed002)
	{
		return CreateMapNode((std.kk*)h, _Val);
	}

	/// <summary>
	/// Copies the key and then the plot info.
	/// </summary>
	[SpecialName]
	internal static unsafe std.go* AssignPlotEntry(std.go* h, std.go* A_0)
	{
		*(int*)h = *(int*)A_0;
		AssignPlotInfo((ELPlots.CELPlotInfo*)((byte*)h + 4), (ELPlots.CELPlotInfo*)((byte*)A_0 + 4));
		return h;
	}

	internal static unsafe std.mf* CopyMapNodeAllocator(std.mf* h, std.mf* _Right)
	{
		return h;
	}

	internal static unsafe std.mf* ForwardMapAllocator2(std.mf* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The same guard pattern as ConstructPlotEntry, with the copy done by AssignMapEntry.
	/// </summary>
	internal static unsafe void ConstructMapEntry(std.mf* h, std.lk* _Ptr, std.lk* n)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				AssignMapEntry(_Ptr, n);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe void ConstructMapEntry(std.mq* _Al, std.lk* _Ptr, std.lk* h)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				AssignMapEntry(_Ptr, h);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe void ConstructMapEntry2(std.mq* h, std.lk* _Ptr, std.lk* n)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				AssignMapEntry(_Ptr, n);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	/// <summary>
	/// StudyInfo layout: type at 124, flag bytes at 128 (protected), 129 (token only), 130
	/// (verified), 131 (buy), 132 (sell), 133 (short) and 134 (cover), return type at 136, id at
	/// 140, a byte at 144, then three 12-byte pointer vectors at 148, 160 and 172. Each getter
	/// below has a setter that writes the same slot.
	/// </summary>
	internal static unsafe std.StudyVector* GetSubStudies(StudyInfo* h)
	{
		return (std.StudyVector*)((byte*)h + 148);
	}

	internal static unsafe std.StudyVector* GetRelatedStudies(StudyInfo* h)
	{
		return (std.StudyVector*)((byte*)h + 160);
	}

	internal static unsafe std.InputVector* GetInputs(StudyInfo* h)
	{
		return (std.InputVector*)((byte*)h + 172);
	}

	internal static unsafe int GetId(StudyInfo* h)
	{
		return *(int*)((byte*)h + 140);
	}

	internal static unsafe int GetStudyType(StudyInfo* h)
	{
		return *(int*)((byte*)h + 124);
	}

	/// <summary>
	/// The flag getters treat any nonzero byte as true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsProtected(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 128) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsTokenOnly(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 129) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsVerified(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 130) != 0;
	}

	internal static unsafe int GetReturnType(StudyInfo* h)
	{
		return *(int*)((byte*)h + 136);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsBuy(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 131) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSell(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 132) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsShort(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 133) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCover(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 134) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetUsesOpenNextBar(StudyInfo* h)
	{
		return *(byte*)((byte*)h + 144) != 0;
	}

	/// <summary>
	/// Input iterators work like study iterators: one 4-byte pointer, compared by address and
	/// stepped by 4 bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InputIteratorNotEqual(std.InputConstIterator* h, std.InputConstIterator* _Right)
	{
		return *(int*)h != *(int*)_Right;
	}

	internal static unsafe std.InputConstIterator* InputIteratorIncrement(std.InputConstIterator* h)
	{
		*(int*)h = *(int*)h + 4;
		return h;
	}

	internal static unsafe InputInfo** InputIteratorValue(std.InputConstIterator* h)
	{
		return *(InputInfo***)h;
	}

	internal static unsafe std.InputConstIterator* InputVectorEnd(std.InputVector* h, std.InputConstIterator* n)
	{
		*(int*)n = *(int*)((byte*)h + 4);
		return n;
	}

	internal static unsafe std.InputConstIterator* InputVectorBegin(std.InputVector* h, std.InputConstIterator* n)
	{
		*(int*)n = *(int*)h;
		return n;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InputIteratorEqual(std.InputConstIterator* h, std.InputConstIterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	internal static unsafe std.InputConstIterator* InitInputIterator(std.InputConstIterator* h, InputInfo** _Parg, std._Container_base0* _Pvector)
	{
		*(InputInfo***)h = _Parg;
		return h;
	}

	internal static unsafe InputInfo*** GetInputLast(std.cx* h)
	{
		return (InputInfo***)((byte*)h + 4);
	}

	internal static unsafe InputInfo*** GetInputFirst(std.cx* h)
	{
		return (InputInfo***)h;
	}

	internal static unsafe std.de* GetInputVectorData(std.cx* h)
	{
		return (std.de*)h;
	}

	internal static unsafe std.de* GetInputVectorData(std.dd* h)
	{
		return (std.de*)h;
	}

	internal static unsafe void VerifyInputRange(std.InputConstIterator* h, std.InputConstIterator* A_0)
	{
	}

	/// <summary>
	/// Writes the slot that GetId reads.
	/// </summary>
	internal static unsafe void SetId(StudyInfo* h, int id)
	{
		*(int*)((byte*)h + 140) = id;
	}

	internal static unsafe void SetStudyType(StudyInfo* h, int type)
	{
		*(int*)((byte*)h + 124) = type;
	}

	internal static unsafe void SetProtected(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool bProtected)
	{
		*(bool*)((byte*)h + 128) = bProtected;
	}

	internal static unsafe void SetVerified(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool verified)
	{
		*(bool*)((byte*)h + 130) = verified;
	}

	internal static unsafe void SetTokenOnly(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool tokenOnly)
	{
		*(bool*)((byte*)h + 129) = tokenOnly;
	}

	internal static unsafe void SetReturnType(StudyInfo* h, int returnType)
	{
		*(int*)((byte*)h + 136) = returnType;
	}

	internal static unsafe void SetBuy(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool buy)
	{
		*(bool*)((byte*)h + 131) = buy;
	}

	internal static unsafe void SetSell(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool sell)
	{
		*(bool*)((byte*)h + 132) = sell;
	}

	internal static unsafe void SetShort(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool bShort)
	{
		*(bool*)((byte*)h + 133) = bShort;
	}

	internal static unsafe void SetCover(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool cover)
	{
		*(bool*)((byte*)h + 134) = cover;
	}

	internal static unsafe void SetUsesOpenNextBar(StudyInfo* h, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)h + 144) = value;
	}

	/// <summary>
	/// Bit 0 of A_0 also frees the 72-byte block after DestroyInputInfo.
	/// </summary>
	internal static unsafe void* DeleteInputInfo(InputInfo* h, uint A_0)
	{
		DestroyInputInfo(h);
		if ((A_0 & 1u) != 0u)
		{
			delete((void*)h, 72u);
		}
		return (void*)h;
	}

	internal static unsafe tslib.Nil* InitNil(tslib.Nil* h)
	{
		return h;
	}

	internal static unsafe SpecialFolder* InitSpecialFolder(SpecialFolder* h, int v)
	{
		*(int*)h = v;
		return h;
	}

	internal static unsafe SpecialFolderOption* InitSpecialFolderOption(SpecialFolderOption* h, int v)
	{
		*(int*)h = v;
		return h;
	}

	/// <summary>
	/// Skips self-assignment. Otherwise it copies narrow strings at 0, 24, 48 and 72 and two ints
	/// at 96 and 100.
	/// </summary>
	internal static unsafe CELProgramInputs._tagInputItem* AssignInputItem(CELProgramInputs._tagInputItem* h, CELProgramInputs._tagInputItem* src)
	{
		if ((nint)src != (nint)h)
		{
			AssignNarrowString((std.NarrowString*)h, (std.NarrowString*)src);
			AssignNarrowString((std.NarrowString*)((byte*)h + 24), (std.NarrowString*)((byte*)src + 24));
			*(int*)((byte*)h + 96) = *(int*)((byte*)src + 96);
			*(int*)((byte*)h + 100) = *(int*)((byte*)src + 100);
			AssignNarrowString((std.NarrowString*)((byte*)h + 48), (std.NarrowString*)((byte*)src + 48));
			AssignNarrowString((std.NarrowString*)((byte*)h + 72), (std.NarrowString*)((byte*)src + 72));
		}
		return h;
	}

	/// <summary>
	/// Does nothing and returns false unless a warehouse handle is held at offset 4. Programs are
	/// released before the warehouse is closed, then OrlibExit runs and the handle is cleared, so a
	/// second call does nothing. Returns whether CloseWHouse returned nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool Disconnect(WHManager* h)
	{
		bool result = false;
		if (*(int*)((byte*)h + 4) != 0)
		{
			ReleaseAllPrograms(h);
			result = CloseWHouse(*(CELWHouse**)((byte*)h + 4)) != 0;
			OrlibExit();
			*(int*)((byte*)h + 4) = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns 0 for every type without reading its arguments.
	/// </summary>
	internal static unsafe int GetNumConditionalPlots(WHManager* h, int type)
	{
		return 0;
	}

	/// <summary>
	/// Nine pointer vectors sit every 12 bytes from offset 8, one per type code. The count is (last
	/// - first) &gt;&gt; 2, since each entry is 4 bytes; subtraction binds tighter than the shift.
	/// First 5000 and last 5020 give 5. Any other code returns 0.
	/// </summary>
	internal static unsafe int GetWHCount(WHManager* h, ushort nWHType)
	{
		int result = 0;
		switch (nWHType)
		{
		case 2:
			result = *(int*)((byte*)h + 8 + 4) - *(int*)((byte*)h + 8) >> 2;
			break;
		case 1:
			result = *(int*)((byte*)h + 20 + 4) - *(int*)((byte*)h + 20) >> 2;
			break;
		case 4:
			result = *(int*)((byte*)h + 32 + 4) - *(int*)((byte*)h + 32) >> 2;
			break;
		case 0:
			result = *(int*)((byte*)h + 44 + 4) - *(int*)((byte*)h + 44) >> 2;
			break;
		case 3:
			result = *(int*)((byte*)h + 56 + 4) - *(int*)((byte*)h + 56) >> 2;
			break;
		case 1026:
			result = *(int*)((byte*)h + 68 + 4) - *(int*)((byte*)h + 68) >> 2;
			break;
		case 2562:
			result = *(int*)((byte*)h + 80 + 4) - *(int*)((byte*)h + 80) >> 2;
			break;
		case 3074:
			result = *(int*)((byte*)h + 92 + 4) - *(int*)((byte*)h + 92) >> 2;
			break;
		case 1282:
			result = *(int*)((byte*)h + 104 + 4) - *(int*)((byte*)h + 104) >> 2;
			break;
		}
		return result;
	}

	/// <summary>
	/// The same type-to-offset table as GetWHCount, returning the vector itself or null for an
	/// unlisted code. The two tables and ReleaseAllPrograms must stay in step.
	/// </summary>
	internal static unsafe std.StudyVector* GetPortfolios(WHManager* h, int nWHType)
	{
		std.StudyVector* result = null;
		switch (nWHType)
		{
		case 2:
			result = (std.StudyVector*)((byte*)h + 8);
			break;
		case 1:
			result = (std.StudyVector*)((byte*)h + 20);
			break;
		case 4:
			result = (std.StudyVector*)((byte*)h + 32);
			break;
		case 0:
			result = (std.StudyVector*)((byte*)h + 44);
			break;
		case 3:
			result = (std.StudyVector*)((byte*)h + 56);
			break;
		case 1026:
			result = (std.StudyVector*)((byte*)h + 68);
			break;
		case 2562:
			result = (std.StudyVector*)((byte*)h + 80);
			break;
		case 3074:
			result = (std.StudyVector*)((byte*)h + 92);
			break;
		case 1282:
			result = (std.StudyVector*)((byte*)h + 104);
			break;
		}
		return result;
	}

	/// <summary>
	/// Calls ReleaseStudies on every kind's vector in the order of the table, and always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReleaseAllPrograms(WHManager* h)
	{
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 8));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 20));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 32));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 44));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 56));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 68));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 80));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 92));
		ReleaseStudies(h, (std.StudyVector*)((byte*)h + 104));
		return true;
	}

	/// <summary>
	/// Passes n to ReleaseVersionD and returns n. h is not read.
	/// </summary>
	internal static unsafe tslib.Version* GetVersion(WHManager* h, tslib.Version* n)
	{
		ReleaseVersionD(n);
		return n;
	}

	/// <summary>
	/// Casts to ushort first, so 65536 counts as 0 and is accepted, while IsValidWHType compares
	/// the full int and rejects it. Both accept only 0, 1, 2 and 4, not the other five codes
	/// GetWHCount knows.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsWHType(WHManager* h, int nWHType)
	{
		switch ((ushort)nWHType)
		{
		case 0:
		case 1:
		case 2:
		case 4:
			return true;
		default:
			return false;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsValidWHType(WHManager* h, int nWHType)
	{
		switch (nWHType)
		{
		case 0:
		case 2:
		case 1:
		case 4:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Moves last back to first. The array and its capacity stay, and the InputInfo records are not
	/// released.
	/// </summary>
	internal static unsafe void ClearInputs(std.InputVector* h)
	{
		*(int*)((byte*)h + 4) = *(int*)h;
	}

	/// <summary>
	/// (last - first) / 4 entries.
	/// </summary>
	internal static unsafe uint GetInputCount(std.InputVector* h)
	{
		return (uint)(*(int*)((byte*)h + 4) - *(int*)h >> 2);
	}

	internal static unsafe void FreeInputs(std.InputVector* h)
	{
		TidyInputs(h);
	}

	internal static unsafe std.InputVector* InitInputs(std.InputVector* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Moves last back to first, keeping capacity. The StudyInfo records are not released.
	/// </summary>
	internal static unsafe void ClearStudies(std.StudyVector* h)
	{
		*(int*)((byte*)h + 4) = *(int*)h;
	}

	/// <summary>
	/// Empty when first equals last, which includes a vector never allocated.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStudiesEmpty(std.StudyVector* h)
	{
		return *(int*)h == *(int*)((byte*)h + 4);
	}

	internal static unsafe uint GetStudyCount(std.StudyVector* h)
	{
		return (uint)(*(int*)((byte*)h + 4) - *(int*)h >> 2);
	}

	internal static unsafe void FreeStudies(std.StudyVector* h)
	{
		TidyStudies(h);
	}

	internal static unsafe std.StudyVector* InitStudies(std.StudyVector* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringEmpty(std.WideString* h)
	{
		return *(int*)((byte*)h + 16) == 0;
	}

	/// <summary>
	/// Measures up to the first zero character, so "abc" gives 3, then assigns that many. _Ptr must
	/// not be null, because its first character is read.
	/// </summary>
	internal static unsafe std.WideString* AssignStdWideString(std.WideString* h, char* _Ptr)
	{
		uint length;
		if (*(ushort*)_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			char* end = _Ptr;
			do
			{
				end = (char*)((byte*)end + 2);
			}
			while (*(short*)end != 0);
			length = (uint)(int)(((byte*)end - (byte*)_Ptr) >> 1);
		}
		return AssignString(h, _Ptr, length);
	}

	/// <summary>
	/// Skips self-move. Otherwise h's own buffer is released by TidyString with true before
	/// TakeContents takes over _Right's.
	/// </summary>
	internal static unsafe std.WideString* MoveAssignStdWideString(std.WideString* h, std.WideString* _Right)
	{
		if ((nint)h != (nint)_Right)
		{
			TidyString(h, true, 0u);
			TakeContents(h, _Right);
		}
		return h;
	}

	internal static unsafe InputInfo*** GetInputEndPtr(std.cx* h)
	{
		return (InputInfo***)((byte*)h + 8);
	}

	internal static unsafe InputInfo*** GetInputLast2(std.cx* h)
	{
		return (InputInfo***)((byte*)h + 4);
	}

	internal static unsafe InputInfo*** GetInputFirst2(std.cx* h)
	{
		return (InputInfo***)h;
	}

	internal static unsafe std.cy* GetInputAllocator(std.cx* h)
	{
		return (std.cy*)h;
	}

	internal static unsafe void DestroyInputVector(std.cx* h)
	{
	}

	internal static unsafe std.cx* InitInputVector(std.cx* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe void DestroyInputRange(std.InputVector* h, InputInfo** A_0, InputInfo** A_1)
	{
	}

	/// <summary>
	/// Frees only the pointer array, not the InputInfo records. The count is the capacity, (end -
	/// first) / 4, matching what AllocateInputs was given, so DeallocateAligned chooses the same
	/// branch: 1024 entries are 4096 bytes and take the aligned path. A vector with no array is
	/// left alone.
	/// </summary>
	internal static unsafe void TidyInputs(std.InputVector* h)
	{
		uint first = (uint)(*(int*)h);
		if (first != 0u)
		{
			DeallocateAligned((void*)first, (uint)((int)((uint)(*(int*)((byte*)h + 8)) - first) >> 2), 4u);
			*(int*)h = 0;
			*(int*)((byte*)h + 4) = 0;
			*(int*)((byte*)h + 8) = 0;
		}
	}

	/// <summary>
	/// True for addresses from first up to but not including last.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInputElement(std.InputVector* h, InputInfo** _Ptr)
	{
		return (nuint)_Ptr < (uint)(*(int*)((byte*)h + 4)) && (uint)(*(int*)h) <= (nuint)_Ptr;
	}

	internal static unsafe void OrphanInputRange(std.InputVector* h, InputInfo** _First, InputInfo** _Last)
	{
	}

	internal static unsafe StudyInfo*** GetStudyEndPtr(std.da* h)
	{
		return (StudyInfo***)((byte*)h + 8);
	}

	internal static unsafe std.db* GetStudyAllocator(std.da* h)
	{
		return (std.db*)h;
	}

	internal static unsafe void DestroyStudyVector(std.da* h)
	{
	}

	internal static unsafe std.da* InitStudyVector(std.da* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe void DestroyStudyRange(std.StudyVector* h, StudyInfo** A_0, StudyInfo** A_1)
	{
	}

	/// <summary>
	/// The study counterpart of TidyInputs, with the same capacity-based count.
	/// </summary>
	internal static unsafe void TidyStudies(std.StudyVector* h)
	{
		uint first = (uint)(*(int*)h);
		if (first != 0u)
		{
			DeallocateAligned((void*)first, (uint)((int)((uint)(*(int*)((byte*)h + 8)) - first) >> 2), 4u);
			*(int*)h = 0;
			*(int*)((byte*)h + 4) = 0;
			*(int*)((byte*)h + 8) = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStudyElement(std.StudyVector* h, StudyInfo** _Ptr)
	{
		return (nuint)_Ptr < (uint)(*(int*)((byte*)h + 4)) && (uint)(*(int*)h) <= (nuint)_Ptr;
	}

	internal static unsafe void OrphanStudyRange(std.StudyVector* h, StudyInfo** _First, StudyInfo** _Last)
	{
	}

	internal static unsafe void DestroyStringAllocator2(std.dt* h, std.dq* _Al)
	{
	}

	internal static unsafe std.cy* GetInputAllocator(std.dd* h)
	{
		return (std.cy*)h;
	}

	internal static unsafe void DeallocateInputs(std.cy* h, InputInfo** _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 4u);
	}

	internal static unsafe std.de* GetInputVectorData2(std.cx* h)
	{
		return (std.de*)h;
	}

	/// <summary>
	/// Grows capacity by half: capacity 10 gives 15 for any request up to 15, and a request for 20
	/// gives 20. When adding half would pass 1073741823, the geometric figure becomes 0 and exactly
	/// _Count is returned. Capacity 0 also yields _Count.
	/// </summary>
	internal static unsafe uint CalculateInputGrowth(std.InputVector* h, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 8) - *(int*)h >> 2);
		uint half = capacity >> 1;
		uint geometric;
		if (1073741823u - half < capacity)
		{
			geometric = 0u;
		}
		else
		{
			geometric = half + capacity;
		}
		uint result;
		if (geometric >= _Count)
		{
			result = geometric;
		}
		else
		{
			result = _Count;
		}
		return result;
	}

	internal static unsafe uint MaxInputCount(std.InputVector* h)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Free slots, (end - last) / 4.
	/// </summary>
	internal static unsafe uint GetInputUnusedCapacity(std.InputVector* h)
	{
		return (uint)(*(int*)((byte*)h + 8) - *(int*)((byte*)h + 4) >> 2);
	}

	internal static unsafe std.db* GetStudyAllocator(std.df* h)
	{
		return (std.db*)h;
	}

	internal static unsafe void DeallocateStudies(std.db* h, StudyInfo** _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 4u);
	}

	/// <summary>
	/// Same rule as CalculateInputGrowth.
	/// </summary>
	internal static unsafe uint CalculateStudyGrowth(std.StudyVector* h, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 8) - *(int*)h >> 2);
		uint half = capacity >> 1;
		uint geometric;
		if (1073741823u - half < capacity)
		{
			geometric = 0u;
		}
		else
		{
			geometric = half + capacity;
		}
		uint result;
		if (geometric >= _Count)
		{
			result = geometric;
		}
		else
		{
			result = _Count;
		}
		return result;
	}

	internal static unsafe uint MaxStudyCount(std.StudyVector* h)
	{
		return 1073741823u;
	}

	internal static unsafe uint GetStudyUnusedCapacity(std.StudyVector* h)
	{
		return (uint)(*(int*)((byte*)h + 8) - *(int*)((byte*)h + 4) >> 2);
	}

	internal static unsafe std.de* GetInputVectorData2(std.dd* h)
	{
		return (std.de*)h;
	}

	internal static unsafe uint MaxInputAllocSize(std.cy* h, std._Nil A_0)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Entries are 4-byte pointers, so 1024 or more of them take the aligned path.
	/// </summary>
	internal static unsafe InputInfo** AllocateInputs(std.cy* h, uint _Count)
	{
		return (InputInfo**)AllocateAligned(_Count, 4u, true);
	}

	internal static unsafe InputInfo*** GetInputEndPtr2(std.cx* h)
	{
		return (InputInfo***)((byte*)h + 8);
	}

	internal static unsafe std.cy* GetInputAllocator2(std.cx* h)
	{
		return (std.cy*)h;
	}

	internal static unsafe uint GetInputCapacity(std.InputVector* h)
	{
		return (uint)(*(int*)((byte*)h + 8) - *(int*)h >> 2);
	}

	internal static unsafe void DeallocateInputs(std.dh* h, InputInfo** _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 4u);
	}

	internal static unsafe uint MaxStudyAllocSize(std.db* h, std._Nil A_0)
	{
		return 1073741823u;
	}

	internal static unsafe StudyInfo** AllocateStudies(std.db* h, uint _Count)
	{
		return (StudyInfo**)AllocateAligned(_Count, 4u, true);
	}

	internal static unsafe StudyInfo*** GetStudyEndPtr2(std.da* h)
	{
		return (StudyInfo***)((byte*)h + 8);
	}

	internal static unsafe std.db* GetStudyAllocator2(std.da* h)
	{
		return (std.db*)h;
	}

	internal static unsafe uint GetStudyCapacity(std.StudyVector* h)
	{
		return (uint)(*(int*)((byte*)h + 8) - *(int*)h >> 2);
	}

	internal static unsafe void DeallocateStudies(std.di* h, StudyInfo** _Ptr, uint _Count)
	{
		DeallocateAligned((void*)_Ptr, _Count, 4u);
	}

	internal static unsafe std.cy* GetInputAllocator2(std.dd* h)
	{
		return (std.cy*)h;
	}

	internal static unsafe uint MaxInputAllocSize(std.dh* _Al)
	{
		return 1073741823u;
	}

	internal static unsafe InputInfo** AllocateInputs(std.dh* h, uint _Count)
	{
		return (InputInfo**)AllocateAligned(_Count, 4u, true);
	}

	internal static unsafe std.db* GetStudyAllocator2(std.df* h)
	{
		return (std.db*)h;
	}

	internal static unsafe uint MaxStudyAllocSize(std.di* _Al)
	{
		return 1073741823u;
	}

	internal static unsafe StudyInfo** AllocateStudies(std.di* h, uint _Count)
	{
		return (StudyInfo**)AllocateAligned(_Count, 4u, true);
	}

	internal static unsafe uint MaxInputAllocSize2(std.dh* h)
	{
		return 1073741823u;
	}

	internal static unsafe uint MaxStudyAllocSize2(std.di* h)
	{
		return 1073741823u;
	}

	internal static unsafe InputInfo** ForwardInputs(InputInfo** _Val)
	{
		return _Val;
	}

	internal static unsafe InputInfo** UnfancyInputs(InputInfo** _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void ConstructInputPointer(std.cy* h, InputInfo** _Ptr, InputInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructInputPointer2(std.cy* h, InputInfo** _Ptr, InputInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe StudyInfo** ForwardStudies(StudyInfo** _Val)
	{
		return _Val;
	}

	internal static unsafe StudyInfo** UnfancyStudies(StudyInfo** _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe void ConstructStudyPointer(std.db* h, StudyInfo** _Ptr, StudyInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructStudyPointer2(std.db* h, StudyInfo** _Ptr, StudyInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe std.dd* InitInputVectorValue(std.dd* h, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe void DestroyInputs(InputInfo** _First, InputInfo** _Last, std.cy* _Al)
	{
	}

	internal static unsafe std.df* InitStudyVectorValue(std.df* h, std._Zero_then_variadic_args_t A_0)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe void DestroyStudies(StudyInfo** _First, StudyInfo** _Last, std.db* _Al)
	{
	}

	internal static unsafe void PropagateCharAllocator(std.dq* _Left, std.dq* _Right)
	{
	}

	/// <summary>
	/// Moves the pointers in [_First, _Last) to _Ptr and returns one past the last one written.
	/// Moving 3 pointers, 12 bytes, to 6000 returns 6012. The ranges may overlap. The other
	/// MoveInputsTo and MoveStudiesTo overloads do the same.
	/// </summary>
	internal static unsafe InputInfo** MoveInputs(std.InputVector* h, InputInfo** _First, InputInfo** _Last, InputInfo** _Ptr)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Ptr, (void*)_First, count);
		return (InputInfo**)((byte*)_Ptr + count);
	}

	internal static unsafe StudyInfo** MoveStudies(std.StudyVector* h, StudyInfo** _First, StudyInfo** _Last, StudyInfo** _Ptr)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Ptr, (void*)_First, count);
		return (StudyInfo**)((byte*)_Ptr + count);
	}

	internal static unsafe std.de* InitInputVectorData(std.de* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe std.cy* GetInputAllocatorSelf(std.cy* h)
	{
		return h;
	}

	internal static unsafe std.dg* InitStudyVectorData(std.dg* h)
	{
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = 0;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	internal static unsafe std.db* GetStudyAllocatorSelf(std.db* h)
	{
		return h;
	}

	internal static unsafe std.dh* GetInputAllocatorSelf(std.dh* h)
	{
		return h;
	}

	internal static unsafe std.di* GetStudyAllocatorSelf(std.di* h)
	{
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringIteratorEqual(std.StringConstIterator* h, std.StringConstIterator* _Right)
	{
		return *(int*)h == *(int*)_Right;
	}

	/// <summary>
	/// Byte difference halved into characters: 2010 minus 2000 gives 5.
	/// </summary>
	internal static unsafe int StringIteratorDistance(std.StringConstIterator* h, std.StringConstIterator* _Right)
	{
		return *(int*)h - *(int*)_Right >> 1;
	}

	internal static unsafe int StringIteratorDistance(std.StringIterator* h, std.StringConstIterator* _Right)
	{
		return *(int*)h - *(int*)_Right >> 1;
	}

	internal static unsafe char* GetStringIteratorPtr(std.StringIterator* h)
	{
		return *(char**)h;
	}

	internal static unsafe void VerifyStringIteratorRange(std.StringConstIterator* h, std.StringConstIterator* A_0)
	{
	}

	internal static unsafe char* GetStringIteratorPtr(std.StringConstIterator* h)
	{
		return *(char**)h;
	}

	internal static unsafe InputInfo** ForwardInputs2(InputInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructInputPointer(std.dh* _Al, InputInfo** _Ptr, InputInfo** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe InputInfo** ForwardInputs3(InputInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructInputPointer2(std.dh* _Al, InputInfo** _Ptr, InputInfo** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe StudyInfo** ForwardStudies2(StudyInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructStudyPointer(std.di* _Al, StudyInfo** _Ptr, StudyInfo** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe StudyInfo** ForwardStudies3(StudyInfo** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ConstructStudyPointer2(std.di* _Al, StudyInfo** _Ptr, StudyInfo** h)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)h;
		}
	}

	internal static unsafe void DestroyInputs(InputInfo** A_0, InputInfo** A_1, std.cy* A_2, std.ba A_3)
	{
	}

	internal static unsafe void DestroyStudies(StudyInfo** A_0, StudyInfo** A_1, std.db* A_2, std.ba A_3)
	{
	}

	internal static unsafe void PropagateCharAllocator(std.dq* _Left, std.dq* _Right, std.ba __unnamed002)
	{
	}

	internal static unsafe InputInfo** MoveInputsTo(InputInfo** _First, InputInfo** _Last, InputInfo** _Dest, std.cy* _Al)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (InputInfo**)((byte*)_Dest + count);
	}

	internal static unsafe StudyInfo** MoveStudiesTo(StudyInfo** _First, StudyInfo** _Last, StudyInfo** _Dest, std.db* _Al)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (StudyInfo**)((byte*)_Dest + count);
	}

	internal static unsafe std.dq* AssignCharAllocator2(std.dq* h, std.dq* _Right)
	{
		return h;
	}

	internal static unsafe void ConstructInputPointer3(std.dh* h, InputInfo** _Ptr, InputInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructInputPointer4(std.dh* h, InputInfo** _Ptr, InputInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructStudyPointer3(std.di* h, StudyInfo** _Ptr, StudyInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe void ConstructStudyPointer4(std.di* h, StudyInfo** _Ptr, StudyInfo** n)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)n;
		}
	}

	internal static unsafe InputInfo** UnwrapInputs(InputInfo** _Src)
	{
		return _Src;
	}

	internal static unsafe InputInfo** MoveInputsTo2(InputInfo** _First, InputInfo** _Last, InputInfo** _Dest, std.cy* _Al)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (InputInfo**)((byte*)_Dest + count);
	}

	/// <summary>
	/// Stores _Src in *_Dest and returns _Dest.
	/// </summary>
	internal static unsafe InputInfo*** SetInputEnd(InputInfo*** _Dest, InputInfo** _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal static unsafe StudyInfo** UnwrapStudies(StudyInfo** _Src)
	{
		return _Src;
	}

	internal static unsafe StudyInfo** MoveStudiesTo2(StudyInfo** _First, StudyInfo** _Last, StudyInfo** _Dest, std.db* _Al)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (StudyInfo**)((byte*)_Dest + count);
	}

	internal static unsafe StudyInfo*** SetStudyEnd(StudyInfo*** _Dest, StudyInfo** _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal static unsafe std._Really_trivial_ptr_iterator_tag* GetInputIteratorCategory(std._Really_trivial_ptr_iterator_tag* h, InputInfo*** A_0, InputInfo*** A_1)
	{
		return h;
	}

	internal static unsafe InputInfo** MoveInputsTo(InputInfo** _First, InputInfo** _Last, InputInfo** _Dest, std.cy* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.ba __unnamed005)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (InputInfo**)((byte*)_Dest + count);
	}

	internal static unsafe std._Really_trivial_ptr_iterator_tag* GetStudyIteratorCategory(std._Really_trivial_ptr_iterator_tag* h, StudyInfo*** A_0, StudyInfo*** A_1)
	{
		return h;
	}

	internal static unsafe StudyInfo** MoveStudiesTo(StudyInfo** _First, StudyInfo** _Last, StudyInfo** _Dest, std.db* __unnamed003, std._Really_trivial_ptr_iterator_tag __unnamed004, std.ba __unnamed005)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (StudyInfo**)((byte*)_Dest + count);
	}

	internal static unsafe InputInfo** MoveInputsTo(InputInfo** _First, InputInfo** _Last, InputInfo** _Dest)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (InputInfo**)((byte*)_Dest + count);
	}

	internal static unsafe StudyInfo** MoveStudiesTo(StudyInfo** _First, StudyInfo** _Last, StudyInfo** _Dest)
	{
		uint count = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, count);
		return (StudyInfo**)((byte*)_Dest + count);
	}

	internal static unsafe void OrphanAllIterators(std._Container_base0* h)
	{
	}

	/// <summary>
	/// Points at the active buffer: the heap pointer once capacity is 8 or more, the inline bytes
	/// otherwise.
	/// </summary>
	internal static unsafe std.StringIterator* StringBegin(std.WideString* h, std.StringIterator* n)
	{
		char* data;
		if (8u <= (uint)(*(int*)((byte*)h + 20)))
		{
			data = *(char**)h;
		}
		else
		{
			data = (char*)h;
		}
		*(char**)n = data;
		return n;
	}

	internal static unsafe std.StringConstIterator* InitStringConstIterator(std.StringConstIterator* h, char* _Parg, std._Container_base0* _Pstring)
	{
		*(char**)h = _Parg;
		return h;
	}

	internal static unsafe std.StringIterator* InitStringIterator(std.StringIterator* h, char* _Parg, std._Container_base0* _Pstring)
	{
		*(char**)h = _Parg;
		return h;
	}

	internal static unsafe char* UnwrapWideChars(char* _Val)
	{
		return _Val;
	}

	internal static unsafe char* UnwrapWideChars2(char* _Val)
	{
		return _Val;
	}

	internal static unsafe char* UnwrapWideChars(std.dq* h, char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Begin plus size * 2 bytes, which lands on the terminator slot.
	/// </summary>
	internal static unsafe std.StringIterator* StringEnd(std.WideString* h, std.StringIterator* n)
	{
		char* data;
		if (8u <= (uint)(*(int*)((byte*)h + 20)))
		{
			data = *(char**)h;
		}
		else
		{
			data = (char*)h;
		}
		*(byte**)n = (byte*)data + *(int*)((byte*)h + 16) * 2;
		return n;
	}

	/// <summary>
	/// Finds the first differing 2-byte unit and compares it unsigned, returning -1 or 1 rather
	/// than the difference: 'a' (97) against 'b' (98) gives -1. Zero length returns 0.
	/// </summary>
	internal static unsafe int wmemcmp(char* _S1, char* _S2, uint _N)
	{
		while (0u < _N)
		{
			if (*(ushort*)_S1 != *(ushort*)_S2)
			{
				int result = -1;
				if (*(ushort*)_S1 >= (uint)(*(ushort*)_S2))
				{
					result = -result;
				}
				return result;
			}
			_S1 = (char*)((byte*)_S1 + 2);
			_S2 = (char*)((byte*)_S2 + 2);
			_N = _N - 1u;
		}
		return 0;
	}

	/// <summary>
	/// Same result as wmemcmp, with an early 0 for a zero count.
	/// </summary>
	internal static unsafe int CompareWideChars(char* _First1, char* _First2, uint _Count)
	{
		if (_Count == 0u)
		{
			return 0;
		}
		uint remaining = _Count;
		char* right = _First2;
		char* left = _First1;
		while (0u < remaining)
		{
			if (*(ushort*)left != *(ushort*)right)
			{
				int result = -1;
				if (*(ushort*)left >= (uint)(*(ushort*)right))
				{
					result = -result;
				}
				return result;
			}
			left = (char*)((byte*)left + 2);
			right = (char*)((byte*)right + 2);
			remaining = remaining - 1u;
		}
		return 0;
	}

	/// <summary>
	/// Compares the shared prefix first, and only then the lengths. "ab" against "abc" has an equal
	/// prefix of 2, so the shorter left side gives -1. "b" against "abc" returns 1 from the first
	/// character.
	/// </summary>
	internal static unsafe int CompareWideStrings(char* _Left, uint _Left_size, char* _Right, uint _Right_size)
	{
		uint count;
		if (_Left_size >= _Right_size)
		{
			count = _Right_size;
		}
		else
		{
			count = _Left_size;
		}
		int result = CompareWideChars(_Left, _Right, count);
		if (result != 0)
		{
			return result;
		}
		if (_Left_size < _Right_size)
		{
			return -1;
		}
		return _Left_size > _Right_size ? 1 : 0;
	}

	/// <summary>
	/// Equal only when sizes and every character match, read from each string's active buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringsEqual(std.WideString* _Left, std.WideString* _Right)
	{
		std.StringIterator left;
		std.StringIterator right;
		return CompareWideStrings(GetStringIteratorPtr(StringBegin(_Left, &left)), (uint)(*(int*)((byte*)_Left + 16)), GetStringIteratorPtr(StringBegin(_Right, &right)), (uint)(*(int*)((byte*)_Right + 16))) == 0;
	}

	/// <summary>
	/// Pads with zero bytes when growing.
	/// </summary>
	internal static unsafe void ResizeNarrowString(std.NarrowString* h, uint _Newsize)
	{
		ResizeNarrowString(h, _Newsize, (sbyte)0);
	}

	/// <summary>
	/// Works like TakeContents for narrow strings: the inline threshold is capacity below 16, and
	/// counts are in bytes, so size 5 copies 6 bytes including the terminator.
	/// </summary>
	internal static unsafe void TakeNarrowContents(std.NarrowString* h, std.NarrowString* _Right)
	{
		if ((uint)(*(int*)((byte*)_Right + 20)) < 16u)
		{
			uint count = (uint)(*(int*)((byte*)_Right + 16) + 1);
			if (count != 0u)
			{
				memmove((void*)h, (void*)_Right, count);
			}
		}
		else
		{
			if (h != null)
			{
				*(int*)h = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)h + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)h + 20) = *(int*)((byte*)_Right + 20);
		TidyNarrowString(_Right, false, 0u);
	}

	internal static unsafe std.NarrowString* MoveNarrowString(std.NarrowString* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The status is stored at offset 8, after the 8-byte date.
	/// </summary>
	internal static unsafe ATL.COleDateTime.DateTimeStatus GetDateTimeStatus(ATL.COleDateTime* h)
	{
		return (ATL.COleDateTime.DateTimeStatus)(*(int*)((byte*)h + 8));
	}

	internal static unsafe ATL.CComBSTR* InitBstr(ATL.CComBSTR* h)
	{
		*(int*)h = 0;
		return h;
	}

	/// <summary>
	/// Frees the BSTR but leaves the slot holding the old pointer.
	/// </summary>
	internal static unsafe void FreeBstr(ATL.CComBSTR* h)
	{
		SysFreeString(*(char**)h);
	}

	internal static unsafe char** GetBstrAddress(ATL.CComBSTR* h)
	{
		return (char**)h;
	}

	/// <summary>
	/// Ties the new string to the default string manager.
	/// </summary>
	internal static unsafe ATL.fl* InitWideCString(ATL.fl* h)
	{
		ATL.IAtlStringMgr* stringManager = GetDefaultStringManager();
		InitSimpleString((ATL.hw*)h, stringManager);
		return h;
	}

	internal static unsafe void InitStringNil2()
	{
		GetDefaultStringManager();
		StringNilInitialized = true;
	}

	internal static unsafe ATL.IAtlStringMgr* GetStringNil()
	{
		return GetDefaultStringManager();
	}

	/// <summary>
	/// String resources come in blocks of 16, so the block name is (id &gt;&gt; 4) + 1: ids 0 to 15
	/// use block 1 and id 35 uses block 3. Type 6 is passed as an integer in pointer form.
	/// FindResourceExW takes the type before the name, FindResourceW the name before the type, and
	/// both overloads pass the same pair. A missing block returns null; otherwise
	/// GetStringResourceImage picks out the string.
	/// </summary>
	internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* LoadStringResourceImage(HINSTANCE__* hInstance, uint id, ushort wLanguage)
	{
		HRSRC__* resource = FindResourceExW(hInstance, (char*)6, (char*)(ushort)((id >> 4) + 1u), wLanguage);
		if (resource == null)
		{
			return null;
		}
		return GetStringResourceImage(hInstance, resource, id);
	}

	/// <summary>
	/// Searches with 0 as the second argument, as LoadStringById does.
	/// </summary>
	internal static unsafe HINSTANCE__* GetStringResourceInstance(uint nID)
	{
		return FindStringResourceInstance(nID, 0);
	}

	internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* LoadStringResourceImage(HINSTANCE__* hInstance, uint id)
	{
		HRSRC__* resource = FindResourceW(hInstance, (char*)(ushort)((id >> 4) + 1u), (char*)6);
		if (resource == null)
		{
			return null;
		}
		return GetStringResourceImage(hInstance, resource, id);
	}

	/// <summary>
	/// Returns nLength without reading pszSrc.
	/// </summary>
	internal static unsafe int GetStringLength(char* pszSrc, int nLength)
	{
		return nLength;
	}

	/// <summary>
	/// Null gives 0. Otherwise it counts characters up to the first zero, so "abc" gives 3.
	/// </summary>
	internal static unsafe int StringLengthOrZero(char* str)
	{
		if (str == null)
		{
			return 0;
		}
		char* end = str;
		if (*(short*)str != 0)
		{
			do
			{
				end = (char*)((byte*)end + 2);
			}
			while (*(short*)end != 0);
		}
		return (int)((byte*)end - (byte*)str >> 1);
	}

	internal static unsafe int GetStringLength(char* pszSrc)
	{
		int result;
		if (pszSrc == null)
		{
			result = 0;
		}
		else
		{
			char* end = pszSrc;
			if (*(short*)pszSrc != 0)
			{
				do
				{
					end = (char*)((byte*)end + 2);
				}
				while (*(short*)end != 0);
			}
			result = (int)((byte*)end - (byte*)pszSrc >> 1);
		}
		return result;
	}

	/// <summary>
	/// 0 and 80 come back unchanged. 12 sends one failure code to AtlThrow, 22 and 34 send an
	/// invalid-argument code, and any other value sends a general failure code. The default case
	/// returns 0.
	/// </summary>
	internal static int AtlCrtErrorCheck(int nError)
	{
		switch (nError)
		{
		case 0:
		case 80:
			return nError;
		case 12:
			AtlThrow(-2147024882);
			AtlThrow(-2147024809);
			return nError;
		case 22:
		case 34:
			AtlThrow(-2147024809);
			return nError;
		default:
			AtlThrow(-2147467259);
			return 0;
		}
	}

	/// <summary>
	/// Passes the counts to WideMemCopySafe as characters and maps its result with the same cases
	/// as AtlCrtErrorCheck.
	/// </summary>
	internal static unsafe void CopyWideCharsChecked(char* _S1, uint _N1, char* _S2, uint _N)
	{
		switch (WideMemCopySafe(_S1, _N1, _S2, _N))
		{
		case 0:
		case 80:
			break;
		case 12:
			AtlThrow(-2147024882);
			AtlThrow(-2147024809);
			AtlThrow(-2147467259);
			break;
		case 22:
		case 34:
			AtlThrow(-2147024809);
			AtlThrow(-2147467259);
			break;
		default:
			AtlThrow(-2147467259);
			break;
		}
	}

	/// <summary>
	/// A source length of -1 means measure the source and include its terminator: "abc" becomes 4,
	/// and a null source becomes 1. The copy's result is then mapped as in CopyWideCharsChecked.
	/// </summary>
	internal static unsafe void CheckedCopyChars(char* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
	{
		if (nSrcLength == -1)
		{
			int length;
			if (pszSrc == null)
			{
				length = 0;
			}
			else
			{
				char* end = pszSrc;
				if (*(short*)pszSrc != 0)
				{
					do
					{
						end = (char*)((byte*)end + 2);
					}
					while (*(short*)end != 0);
				}
				length = (int)((byte*)end - (byte*)pszSrc >> 1);
			}
			nSrcLength = length + 1;
		}
		switch (WideMemCopySafe(pszDest, (uint)nDestLength, pszSrc, (uint)nSrcLength))
		{
		case 0:
		case 80:
			break;
		case 12:
			AtlThrow(-2147024882);
			AtlThrow(-2147024809);
			AtlThrow(-2147467259);
			break;
		case 22:
		case 34:
			AtlThrow(-2147024809);
			AtlThrow(-2147467259);
			break;
		default:
			AtlThrow(-2147467259);
			break;
		}
	}

	/// <summary>
	/// Returns 0 when no module holds the id. Otherwise it returns LoadString's result.
	/// </summary>
	internal static unsafe int LoadStringById(ATL.fl* h, uint nID)
	{
		HINSTANCE__* instance = FindStringResourceInstance(nID, 0);
		if (instance == null)
		{
			return 0;
		}
		return LoadString(h, instance, nID);
	}

	/// <summary>
	/// Only a pointer value whose upper 16 bits are zero is taken as a resource id, so value 101
	/// loads string 101. Such values return true even when no module holds the string. Null and
	/// real pointers return false without loading anything.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LoadStringFromResourcePointer(ATL.fl* h, void* pv)
	{
		bool result = false;
		if (pv != null && ((nint)pv & -65536) == 0)
		{
			uint id = (ushort)(nint)pv;
			HINSTANCE__* instance = FindStringResourceInstance(id, 0);
			if (instance != null)
			{
				LoadString(h, instance, id);
			}
			result = true;
		}
		return result;
	}

	internal static unsafe char* GetCString(ATL.hw* h)
	{
		return *(char**)h;
	}

	/// <summary>
	/// More than one reference means the data is shared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsStringDataShared(ATL.CStringData* h)
	{
		return *(int*)((byte*)h + 12) > 1;
	}

	/// <summary>
	/// A string whose data is shared (reference count above 1) is copied through Fork before it is
	/// written. A sole owner grows in place when the allocated length is too small: by 1048576
	/// characters above 1073741824, otherwise by half. Allocated 100 with a need of 120 grows to
	/// 150; a need of 200 grows to 200. The length never shrinks below the current one.
	/// </summary>
	internal static unsafe void PrepareWrite(ATL.hw* h, int nLength)
	{
		ATL.CStringData* data = (ATL.CStringData*)(*(byte**)h - 16);
		int oldLength = *(int*)((byte*)data + 4);
		int length;
		if (oldLength <= nLength)
		{
			length = nLength;
		}
		else
		{
			length = oldLength;
		}
		nLength = length;
		if (*(int*)((byte*)data + 12) > 1)
		{
			Fork(h, nLength);
		}
		else
		{
			int allocLength = *(int*)((byte*)data + 8);
			if (allocLength < nLength)
			{
				int newLength = allocLength;
				if (newLength > 1073741824)
				{
					newLength = newLength + 1048576;
				}
				else
				{
					newLength = newLength / 2 + newLength;
				}
				if (newLength < nLength)
				{
					newLength = nLength;
				}
				Reallocate(h, newLength);
			}
		}
	}

	/// <summary>
	/// A negative length goes to AtlThrow. The OR of (1 - refs) and (alloc - nLength) is negative
	/// exactly when the data is shared or too small. With refs 1, alloc 50 and nLength 40, both
	/// parts are non-negative and PrepareWrite is skipped; with refs 2 it runs. The pointer is read
	/// only afterwards, because PrepareWrite may move it.
	/// </summary>
	internal static unsafe char* PrepareWrite2(ATL.hw* h, int nLength)
	{
		if (nLength < 0)
		{
			AtlThrow(-2147024809);
		}
		ATL.CStringData* data = (ATL.CStringData*)(*(byte**)h - 16);
		if (((1 - *(int*)((byte*)data + 12)) | (*(int*)((byte*)data + 8) - nLength)) < 0)
		{
			PrepareWrite(h, nLength);
		}
		return *(char**)h;
	}

	internal static unsafe char* GetBuffer(ATL.hw* h, int nMinBufferLength)
	{
		return PrepareWrite2(h, nMinBufferLength);
	}

	/// <summary>
	/// Sizes are in bytes. A zero source size returns 0 before any pointer is checked. A null
	/// destination or source sets errno to 22, calls the invalid-parameter handler and returns 22.
	/// A destination smaller than the source gives 34 the same way. Otherwise the copy runs and 0
	/// is returned.
	/// </summary>
	internal static unsafe int MemCopySafe(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
	{
		if (_SourceSize == 0u)
		{
			return 0;
		}
		if (_Destination == null)
		{
			*_errno() = 22;
			_invalid_parameter_noinfo();
			return 22;
		}
		if (_Source == null)
		{
			*_errno() = 22;
			_invalid_parameter_noinfo();
			return 22;
		}
		if (_DestinationSize < _SourceSize)
		{
			*_errno() = 34;
			_invalid_parameter_noinfo();
			return 34;
		}
		memmove(_Destination, _Source, _SourceSize);
		return 0;
	}

	/// <summary>
	/// Same as CopyWideCharsSafe.
	/// </summary>
	internal static unsafe void CopyWideCharsSafe2(char* pchDest, uint nDestLen, char* pchSrc, int nChars)
	{
		MemCopySafe((void*)pchDest, nDestLen << 1, (void*)pchSrc, (uint)(nChars << 1));
	}

	/// <summary>
	/// Null gives 0. Otherwise it counts characters up to the first zero.
	/// </summary>
	internal static unsafe int SafeStringLength(char* psz)
	{
		if (psz == null)
		{
			return 0;
		}
		char* end = psz;
		if (*(short*)psz != 0)
		{
			do
			{
				end = (char*)((byte*)end + 2);
			}
			while (*(short*)end != 0);
		}
		return (int)((byte*)end - (byte*)psz >> 1);
	}

	/// <summary>
	/// Measures the string, 0 for null, and calls the length-taking overload.
	/// </summary>
	internal static unsafe void SetString(ATL.hw* h, char* pszSrc)
	{
		int length;
		if (pszSrc == null)
		{
			length = 0;
		}
		else
		{
			char* end = pszSrc;
			if (*(short*)pszSrc != 0)
			{
				do
				{
					end = (char*)((byte*)end + 2);
				}
				while (*(short*)end != 0);
			}
			length = (int)((byte*)end - (byte*)pszSrc >> 1);
		}
		SetString(h, pszSrc, length);
	}

	/// <summary>
	/// Same measuring as SetString, returning h for chaining.
	/// </summary>
	internal static unsafe ATL.hw* AssignCString(ATL.hw* h, char* pszSrc)
	{
		int length;
		if (pszSrc == null)
		{
			length = 0;
		}
		else
		{
			char* end = pszSrc;
			if (*(short*)pszSrc != 0)
			{
				do
				{
					end = (char*)((byte*)end + 2);
				}
				while (*(short*)end != 0);
			}
			length = (int)((byte*)end - (byte*)pszSrc >> 1);
		}
		SetString(h, pszSrc, length);
		return h;
	}

	/// <summary>
	/// Same as AssignCString, for the ATL.fl form.
	/// </summary>
	internal static unsafe ATL.fl* AssignWideCString(ATL.fl* h, char* pszSrc)
	{
		int length;
		if (pszSrc == null)
		{
			length = 0;
		}
		else
		{
			char* end = pszSrc;
			if (*(short*)pszSrc != 0)
			{
				do
				{
					end = (char*)((byte*)end + 2);
				}
				while (*(short*)end != 0);
			}
			length = (int)((byte*)end - (byte*)pszSrc >> 1);
		}
		SetString((ATL.hw*)h, pszSrc, length);
		return h;
	}

	internal static unsafe char* GetBstr(ATL.CComBSTR* h)
	{
		return *(char**)h;
	}

	internal static unsafe void EmptyString(ATL.fl* h)
	{
		Empty((ATL.hw*)h);
	}

	internal static unsafe char* GetCString2(ATL.hw* h)
	{
		return *(char**)h;
	}

	/// <summary>
	/// The date goes at offset 0 with status 0 at offset 8.
	/// </summary>
	internal static unsafe ATL.COleDateTime* InitOleDateTime(ATL.COleDateTime* h, double dtSrc)
	{
		*(double*)h = dtSrc;
		*(int*)((byte*)h + 8) = 0;
		return h;
	}

	/// <summary>
	/// Keeps the low 15 bits: 0x8003 becomes 3.
	/// </summary>
	internal static uint GetBaseType(uint dwType)
	{
		return dwType & 32767u;
	}

	/// <summary>
	/// Counts to the first zero character. _First must not be null.
	/// </summary>
	internal static unsafe uint WideStringLength(char* _First)
	{
		uint length;
		if (*(ushort*)_First == 0)
		{
			length = 0u;
		}
		else
		{
			char* end = _First;
			do
			{
				end = (char*)((byte*)end + 2);
			}
			while (*(short*)end != 0);
			length = (uint)(int)(((byte*)end - (byte*)_First) >> 1);
		}
		return length;
	}

	/// <summary>
	/// Same measuring as the char* AssignStdWideString, without a self-check.
	/// </summary>
	internal static unsafe std.WideString* AssignStdWideStringAll(std.WideString* h, char* _Ptr)
	{
		uint length;
		if (*(ushort*)_Ptr == 0)
		{
			length = 0u;
		}
		else
		{
			char* end = _Ptr;
			do
			{
				end = (char*)((byte*)end + 2);
			}
			while (*(short*)end != 0);
			length = (uint)(int)(((byte*)end - (byte*)_Ptr) >> 1);
		}
		return AssignString(h, _Ptr, length);
	}

	/// <summary>
	/// Writes _C into _N characters and returns the start. Zero writes nothing.
	/// </summary>
	internal static unsafe char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
	{
		char* ptr = _S;
		if (0u < _N)
		{
			do
			{
				*ptr = _C;
				ptr = (char*)((byte*)ptr + 2);
				_N = _N - 1u;
			}
			while (_N > 0u);
		}
		return _S;
	}

	internal static unsafe char* FillWideChars(char* _First, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		uint remaining = _Count;
		char* ptr = _First;
		if (0u < _Count)
		{
			do
			{
				*ptr = _Ch;
				ptr = (char*)((byte*)ptr + 2);
				remaining = remaining - 1u;
			}
			while (remaining > 0u);
		}
		return _First;
	}

	/// <summary>
	/// Writes _Ch into _Count characters of the active buffer from _Off. Size and terminator are
	/// not changed and room is not checked, so the caller must ensure _Off + _Count fits. A count
	/// of 1 takes a single store.
	/// </summary>
	internal static unsafe void FillStringChars(std.WideString* h, uint _Off, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		if (_Count == 1u)
		{
			char* data;
			if (8u <= (uint)(*(int*)((byte*)h + 20)))
			{
				data = *(char**)h;
			}
			else
			{
				data = (char*)h;
			}
			*(char*)((byte*)data + _Off * 2u) = _Ch;
		}
		else
		{
			char* data;
			if (8u <= (uint)(*(int*)((byte*)h + 20)))
			{
				data = *(char**)h;
			}
			else
			{
				data = (char*)h;
			}
			uint remaining = _Count;
			char* ptr = (char*)((byte*)data + _Off * 2u);
			if (0u < _Count)
			{
				do
				{
					*ptr = _Ch;
					ptr = (char*)((byte*)ptr + 2);
					remaining = remaining - 1u;
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// Shrinking only moves the length and writes a terminator, so the buffer is kept. Growing
	/// hands the extra characters to AppendChars.
	/// </summary>
	internal static unsafe void ResizeString(std.WideString* h, uint _Newsize, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		uint size = (uint)(*(int*)((byte*)h + 16));
		if (_Newsize <= size)
		{
			*(int*)((byte*)h + 16) = (int)_Newsize;
			char* data;
			if (8u <= (uint)(*(int*)((byte*)h + 20)))
			{
				data = *(char**)h;
			}
			else
			{
				data = (char*)h;
			}
			*(short*)((byte*)data + _Newsize * 2u) = 0;
		}
		else
		{
			AppendChars(h, _Newsize - size, _Ch);
		}
	}

	/// <summary>
	/// Grows with zero characters.
	/// </summary>
	internal static unsafe void ResizeString(std.WideString* h, uint _Newsize)
	{
		ResizeString(h, _Newsize, '\0');
	}

	/// <summary>
	/// Keeps the first failure as the inner exception and the later one as the nested exception.
	/// </summary>
	internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
	{
		throw new ProcessShutdown.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadError(string errorMessage)
	{
		throw new ProcessShutdown.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadError(string errorMessage, Exception innerException)
	{
		throw new ProcessShutdown.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the shared uninitializer.
	/// </summary>
	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		ProcessShutdown.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads a GUID as a 4-byte value, two 2-byte values and eight single bytes, in memory order.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Guid GuidFromNative(_GUID* guid)
	{
		return new Guid(*(uint*)guid, *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
	}

	/// <summary>
	/// True only when __scrt_native_dllmain_reason is above 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
		if (__scrt_native_dllmain_reason > 1u)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Ignores cookie and always returns 0.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when a per-process part exists and is not yet initialized, or when a native part
	/// exists, is not initialized, and its startup state is still uninitialized.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupRunning()
	{
		return (HasPerProcess() && !InitializedPerProcess) || (HasNative() && !InitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeInitialized()
	{
		return DefaultDomainEntered;
	}

	/// <summary>
	/// Each Reset helper returns one static to its starting value and touches nothing else;
	/// AllDomainsCount is not reset by any of them.
	/// </summary>
	internal static void ResetRegistrationCount()
	{
		RegistrationCount = 0;
	}

	internal static void ResetUninitializeStarted()
	{
		UninitializeStarted = 0;
	}

	internal static void ResetModuleInitialized()
	{
		ModuleInitialized = false;
	}

	internal static void ResetInitState()
	{
		ProgressInitState = ProcessShutdown.Progress.NotStarted;
	}

	internal static void ResetExitState()
	{
		ProgressExitState = ProcessShutdown.Progress.NotStarted;
	}

	internal static void ResetLoadState()
	{
		ProgressLoadState = ProcessShutdown.Progress.NotStarted;
	}

	internal static void ResetUnloadState()
	{
		ProgressUnloadState = ProcessShutdown.Progress.NotStarted;
	}

	/// <summary>
	/// The message is set before InitializeDefaultDomain, so if that fails, the error reported
	/// through GetHandleMessage names this stage.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void ReportInitFailure(ProcessShutdown.LanguageSupport* h)
	{
		SetHandleMessage((gcroot*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	/// <summary>
	/// Sets the stage message first, then registers OnDomainUnload as the unload handler.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void RegisterUnloadEvents(ProcessShutdown.LanguageSupport* h)
	{
		SetHandleMessage((gcroot*)h, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnDomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int RunExitCallback(void* cookie)
	{
		// The native exit routine runs and the startup state is reset only when
		// InitializedNativeFromCCTOR is set. The flag is then cleared so it runs once.
		_exit_callback();
		InitializedPerProcess = false;
		if (InitializedNativeFromCCTOR)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			InitializedNativeFromCCTOR = false;
		}
		InitializedNative = false;
		return 0;
	}

	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object A_0, EventArgs A_1)
	{
		// Runs once per domain: the exchange makes only the first caller go on, and only after a
		// registration. The shared counter AllDomainsCount is decremented before the exit callbacks run, and
		// UninitializeDefaultDomain runs only for the caller that brings it to zero.
		if (RegistrationCount != 0 && Interlocked.Exchange(ref UninitializeStarted, 1) == 0)
		{
			bool lastReference = Interlocked.Decrement(ref AllDomainsCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes the registration done by LoadModuleOrThrow: decrements AllDomainsCount, runs the app
	/// exit callbacks and uninitializes the default domain if this was the last domain. Anything
	/// thrown during that cleanup is wrapped with innerException, so the original failure is kept;
	/// a non-Exception throw is wrapped with null.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void HandleUnloadFailure(ProcessShutdown.LanguageSupport* h, Exception innerException)
	{
		try
		{
			bool lastReference = Interlocked.Decrement(ref AllDomainsCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedLoadError(innerException, nestedException);
		}
		catch
		{
			ThrowNestedLoadError(innerException, null);
		}
	}

	/// <summary>
	/// Creates the GCHandle that holds the stage message.
	/// </summary>
	[SecurityCritical]
	internal static unsafe ProcessShutdown.LanguageSupport* CreateLanguageSupport(ProcessShutdown.LanguageSupport* h)
	{
		AllocHandleMessage((gcroot*)h);
		return h;
	}

	[SecurityCritical]
	internal static unsafe void DisposeLanguageSupport(ProcessShutdown.LanguageSupport* h)
	{
		FreeHandleMessage((gcroot*)h);
	}

	/// <summary>
	/// Sets the stage message, then increments AllDomainsCount inside the finally of an empty try
	/// within a constrained region, so the increment and the registered flag happen together even
	/// under asynchronous exceptions. On any failure, a registered domain is undone through
	/// HandleUnloadFailure, then ModuleLoadException is thrown with whatever stage message was set
	/// last.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void LoadModuleOrThrow(ProcessShutdown.LanguageSupport* h)
	{
		bool registered = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleMessage((gcroot*)h, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref AllDomainsCount);
				registered = true;
			}
			InitializeLanguageSupport(h);
		}
		catch (Exception innerException)
		{
			if (registered)
			{
				HandleUnloadFailure(h, innerException);
			}
			ThrowModuleLoadError(GetHandleMessage((gcroot*)h), innerException);
		}
		catch
		{
			if (registered)
			{
				HandleUnloadFailure(h, null);
			}
			ThrowModuleLoadError(GetHandleMessage((gcroot*)h), (Exception)null);
		}
	}

	/// <summary>
	/// The first 4 bytes of gcroot hold a GCHandle whose target is the current message string.
	/// AllocHandleMessage creates it, and FreeHandleMessage frees it and zeroes the slot.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe string GetHandleMessage(gcroot* h)
	{
		IntPtr pointer = new IntPtr(*(int*)h);
		GCHandle handle = (GCHandle)pointer;
		return (string)handle.Target;
	}

	/// <summary>
	/// Changes the target of the existing handle, so AllocHandleMessage must have run first.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe gcroot* SetHandleMessage(gcroot* h, string t)
	{
		IntPtr pointer = new IntPtr(*(int*)h);
		GCHandle handle = (GCHandle)pointer;
		handle.Target = t;
		return h;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandleMessage(gcroot* h)
	{
		IntPtr pointer = new IntPtr(*(int*)h);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)h = 0;
	}

	/// <summary>
	/// Creates a handle with a null target and stores its 4-byte value in the first slot.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe gcroot* AllocHandleMessage(gcroot* h)
	{
		IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
		*(void**)h = pointer.ToPointer();
		return h;
	}

	/// <summary>
	/// Returns null when no handle is stored. Otherwise it returns the GCHandle itself, boxed as a
	/// ValueType.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ValueType GetManagedValue()
	{
		if (ThreadDataHandle != null)
		{
			IntPtr pointer = new IntPtr(ThreadDataHandle);
			return (ValueType)GCHandle.FromIntPtr(pointer);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetManagedValue(object value)
	{
		ThreadDataHandle = null;
		StoreManagedValue(value);
	}

	/// <summary>
	/// A value exists when GetManagedLock returns something.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasManagedValue()
	{
		return GetManagedLock() != null;
	}

	/// <summary>
	/// On the first entry a new lock object is stored and the depth is reset, so it ends at 1.
	/// Nested calls only raise the depth.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterScope()
	{
		if (!HasManagedValue())
		{
			SetManagedValue(new object());
			ScopeDepth = 0;
		}
		ScopeDepth = ScopeDepth + 1;
	}

	/// <summary>
	/// The managed value is cleared when the depth returns to 0. Calls must pair with EnterScope.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void LeaveScope()
	{
		ScopeDepth = ScopeDepth - 1;
		if (ScopeDepth == 0)
		{
			ClearManagedValue();
		}
	}

	/// <summary>
	/// Monitor.Enter on the scope object, which must exist.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void LockScopeObject()
	{
		Monitor.Enter(GetManagedLock());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void UnlockScopeObject()
	{
		Monitor.Exit(GetManagedLock());
	}

	/// <summary>
	/// Locks only if the scope object exists, and reports whether it did, so the caller knows
	/// whether TryUnlockManagedValue must follow.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryLockManagedValue()
	{
		bool result = false;
		if (HasManagedValue())
		{
			LockScopeObject();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryUnlockManagedValue()
	{
		bool result = false;
		if (HasManagedValue())
		{
			UnlockScopeObject();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Enters a scope and then confirms the object is present.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterScope()
	{
		EnterScope();
		return HasManagedValue();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitScopeHelper()
	{
		LeaveScope();
	}

	/// <summary>
	/// Appends func to an exit list whose begin and end pointers are stored encoded. Returns -1 for
	/// a null func, when no scope object exists to lock, or when memory runs out, and 0 once func
	/// is stored. *__pexit_list_size counts 4-byte entries.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (TryLockManagedValue())
		{
			try
			{
				try
				{
					delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*__ponexitbegin_e);
					delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*__ponexitend_e);
					int used = (int)((byte*)end - (byte*)begin);
					// The list is full once the used entry count reaches the size: with size 32,
					// the 32nd registration finds 31 entries and fits, and the next one grows the
					// list first.
					if (*__pexit_list_size - 1u < (uint)used >> 2)
					{
						try
						{
							// Grows by the current byte size, capped at 2048 bytes, and raises the
							// entry count to match. Size 32 becomes 256 bytes and 64 entries; size
							// 600 becomes 2400 + 2048 = 4448 bytes and 1112 entries.
							uint bytes = *__pexit_list_size * 4u;
							uint growth;
							if (bytes < 2048u)
							{
								growth = bytes;
							}
							else
							{
								growth = 2048u;
							}
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(bytes + growth)));
							end = (delegate*<void>*)((byte*)block.ToPointer() + used);
							begin = (delegate*<void>*)block.ToPointer();
							uint size = *__pexit_list_size;
							uint added;
							if (512u < size)
							{
								added = 512u;
							}
							else
							{
								added = size;
							}
							*__pexit_list_size = size + added;
						}
						catch (OutOfMemoryException)
						{
							// If that growth runs out of memory, it retries with only 16 more
							// bytes, 4 more entries. A second failure ends in the outer catch with
							// nothing stored.
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr(*(int*)__pexit_list_size * 4 + 16));
							end = (delegate*<void>*)((byte*)block.ToPointer() + ((byte*)end - (byte*)begin));
							begin = (delegate*<void>*)block.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4u;
						}
					}
					*end = func;
					// Advances past the new slot. registered is set only after the write, so it
					// marks success for the check after the lock is released.
					end = (delegate*<void>*)((byte*)end + 4);
					registered = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)begin);
					*__ponexitend_e = (delegate*<void>*)EncodePointer((void*)end);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				// The lock is released on every path, including out-of-memory.
				TryUnlockManagedValue();
			}
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Allocates 128 bytes, room for 32 four-byte entries, and sets begin and end to the same
	/// encoded pointer, which means an empty list. Returns 1 only if the scope was entered.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (TryEnterScope())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the domain list, but it returns 1 even when no scope was entered and nothing
	/// was allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		if (TryEnterScope())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Forwards to the overload taking an unsigned count.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ProcessShutdown.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata token in this module and returns the function
	/// pointer it resolves to.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle module = GetThisModuleHandle();
		RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
		IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}
}
