// Stand-in for the C++ runtime's inline code that the module was compiled with, as Module1 calls it:
// the C++/CLI module start-up and shutdown (its flags, the atexit tables and their lock), ATL's
// AtlThrow and CString with its default string manager and string resources, std::string and
// std::wstring, std::map and the plot tree, and the copy and destruction of the records they hold.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	[FixedAddressValueType]
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	/// <summary>
	/// No DllMain call is in progress: a value above 1, which __scrt_is_safe_for_managed_code
	/// accepts.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	[FixedAddressValueType]
	internal static bool StringNilInitialized;

	[FixedAddressValueType]
	internal static bool DefaultDomainEntered;

	[FixedAddressValueType]
	internal static bool InitializedPerProcess;

	[FixedAddressValueType]
	internal static bool InitializedNativeFromCCTOR;

	[FixedAddressValueType]
	internal static bool InitializedNative;

	[FixedAddressValueType]
	internal static int AllDomainsCount;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_m;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_m;

	[FixedAddressValueType]
	internal static uint __exit_list_size;

	[FixedAddressValueType]
	internal static unsafe ATL.IAtlStringMgr* DefaultStringManager;

	[FixedAddressValueType]
	internal static ATL.CAtlBaseModule _AtlBaseModule;

	[FixedAddressValueType]
	internal static ATL.CAtlComModule _AtlComModule;

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static object GetManagedLock()
	{
		ValueType handle = GetManagedValue();
		if (handle == null)
		{
			return null;
		}
		return ((GCHandle)handle).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void StoreManagedValue(object value)
	{
		ThreadDataHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ClearManagedValue()
	{
		if (ThreadDataHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(ThreadDataHandle)).Free();
			ThreadDataHandle = null;
		}
	}

	/// <summary>
	/// Runs an atexit table from its last entry to its first, frees it and leaves the lock scope
	/// that its _initatexit function entered. Entries lie 4 bytes apart, as _atexit_helper stores
	/// them; each is cleared before it runs, and a table that an exit function changed is read
	/// again. A size of 0 means the table was never set up, or has run.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void RunExitTable(ref uint size, ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
	{
		if (size == 0u)
		{
			return;
		}
		byte* begin = (byte*)DecodePointer((void*)encodedBegin);
		byte* last = (byte*)DecodePointer((void*)encodedEnd);
		byte* end = last;
		try
		{
			while (end > begin)
			{
				end = end - 4;
				delegate*<void> function = (delegate*<void>)(*(int*)end);
				if (function != null)
				{
					*(int*)end = 0;
					function();
					byte* newBegin = (byte*)DecodePointer((void*)encodedBegin);
					byte* newEnd = (byte*)DecodePointer((void*)encodedEnd);
					if (newBegin != begin || newEnd != last)
					{
						begin = newBegin;
						last = newEnd;
						end = newEnd;
					}
				}
			}
		}
		finally
		{
			Marshal.FreeHGlobal(new IntPtr(begin));
			size = 0u;
			ExitScopeHelper();
		}
	}

	[SecurityCritical]
	internal static unsafe void _app_exit_callback()
	{
		RunExitTable(ref __exit_list_size_app_domain, ref __onexitbegin_app_domain, ref __onexitend_app_domain);
	}

	[SecurityCritical]
	internal static unsafe void _exit_callback()
	{
		RunExitTable(ref __exit_list_size, ref __onexitbegin_m, ref __onexitend_m);
	}

	[SecurityCritical]
	internal static unsafe int _atexit_m(delegate*<void> func)
	{
		fixed (uint* size = &__exit_list_size)
		fixed (delegate*<void>** end = &__onexitend_m)
		fixed (delegate*<void>** begin = &__onexitbegin_m)
		{
			return _atexit_helper(func, size, end, begin);
		}
	}

	/// <summary>
	/// Releases ATL's managed class factories at exit: the Term of ATL's COM module.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void TermAtlComModule()
	{
		fixed (ATL.CAtlComModule* module = &_AtlComModule)
		{
			ReleaseComModuleB(module);
		}
	}

	/// <summary>
	/// The module's per-process initializers: the default string manager's and the registration
	/// of TermAtlComModule.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasPerProcess()
	{
		return true;
	}

	/// <summary>
	/// Every initializer of the module is managed; none runs in the native C runtime start-up.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasNative()
	{
		return false;
	}

	/// <summary>
	/// Has the default domain initialize the module while it still needs it. This runtime offers
	/// no call into another domain, so the no-op callback that makes that domain load the module
	/// runs in the current one.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultDomain()
	{
		if (IsNativeStartupRunning())
		{
			KeepAliveCookie(null);
		}
	}

	/// <summary>
	/// Loads the module stage by stage; each stage first names itself in the message that
	/// LoadModuleOrThrow reports when it fails. The default domain runs the per-process stage;
	/// another domain has the default domain initialized instead. Every domain runs its own
	/// stage, then registers for the unload events.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void InitializeLanguageSupport(ProcessShutdown.LanguageSupport* h)
	{
		if (!AppDomain.CurrentDomain.IsDefaultAppDomain())
		{
			ReportInitFailure(h);
		}
		else if (HasPerProcess())
		{
			SetHandleMessage((gcroot*)h, "The C++ module failed to load during process initialization.\n");
			_initatexit_m();
			InitStringNil();
			RegisterClassFactoryRelease();
			InitializedPerProcess = true;
			DefaultDomainEntered = true;
		}
		SetHandleMessage((gcroot*)h, "The C++ module failed to load during appdomain initialization.\n");
		_initatexit_app_domain();
		RegistrationCount = 1;
		RegisterUnloadEvents(h);
	}

	[SecurityCritical]
	internal static unsafe void UninitializeDefaultDomain()
	{
		if (IsNativeInitialized())
		{
			RunExitCallback(null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
	{
		byte* element = (byte*)ptr + size * count;
		while (count > 0u)
		{
			count = count - 1u;
			element = element - size;
			destructor(element);
		}
	}

	internal static void AtlThrow(int hr)
	{
		if (hr == -2147024882)
		{
			throw new OutOfMemoryException();
		}
		throw new COMException(null, hr);
	}

	/// <summary>
	/// The default string manager, made on first use: an 8-byte manager block followed by the nil
	/// string data that every empty CString shares, both below 2 GB so that a CStringData can hold
	/// the manager in 4 bytes.
	/// </summary>
	internal static unsafe ATL.IAtlStringMgr* GetDefaultStringManager()
	{
		if (DefaultStringManager == null)
		{
			byte* block = (byte*)@new(28u);
			if (block == null)
			{
				ThrowOutOfMemory();
			}
			*(int*)block = 0;
			*(int*)(block + 4) = 0;
			ATL.IAtlStringMgr* manager = GetStringManagerInterface((ATL.CAtlStringMgr*)block);
			SetNilStringManager(InitNilStringData((ATL.CNilStringData*)(block + 8)), manager);
			DefaultStringManager = manager;
		}
		return DefaultStringManager;
	}

	internal static unsafe ATL.hw* InitSimpleString(ATL.hw* h, ATL.IAtlStringMgr* pStringMgr)
	{
		ATL.CStringData* nil = (ATL.CStringData*)((byte*)pStringMgr + 8);
		Interlocked.Increment(ref *(int*)((byte*)nil + 12));
		AttachStringData(h, nil);
		return h;
	}

	/// <summary>
	/// A locked buffer keeps its data and only drops its characters.
	/// </summary>
	internal static unsafe void Empty(ATL.hw* h)
	{
		ATL.CStringData* data = GetStringData(h);
		if (*(int*)((byte*)data + 4) == 0)
		{
			return;
		}
		if (IsStringDataLocked(data))
		{
			*(int*)((byte*)data + 4) = 0;
			*(short*)((byte*)data + 16) = 0;
			return;
		}
		ATL.IAtlStringMgr* manager = (ATL.IAtlStringMgr*)(*(int*)data);
		ReleaseStringData(data);
		InitSimpleString(h, manager);
	}

	/// <summary>
	/// Room for nLength characters and the terminator, rounded up to 8 characters, with one
	/// reference and no characters yet.
	/// </summary>
	internal static unsafe ATL.CStringData* AllocateStringData(ATL.IAtlStringMgr* pStringMgr, int nLength)
	{
		if ((uint)nLength > 1073741800u)
		{
			ThrowOutOfMemory();
		}
		int allocLength = AlignUp(nLength + 1, 8u);
		ATL.CStringData* data = (ATL.CStringData*)@new((uint)(16 + allocLength * 2));
		if (data == null)
		{
			ThrowOutOfMemory();
		}
		*(int*)data = (int)pStringMgr;
		*(int*)((byte*)data + 4) = 0;
		*(int*)((byte*)data + 8) = allocLength - 1;
		*(int*)((byte*)data + 12) = 1;
		return data;
	}

	/// <summary>
	/// Frees the data when its last reference goes; a locked buffer has a single owner.
	/// </summary>
	internal static unsafe void ReleaseStringData(ATL.CStringData* data)
	{
		if (Interlocked.Decrement(ref *(int*)((byte*)data + 12)) <= 0)
		{
			delete((void*)data);
		}
	}

	/// <summary>
	/// Shares unlocked data by adding a reference; locked data belongs to its buffer's owner, so
	/// it is copied.
	/// </summary>
	internal static unsafe ATL.CStringData* CloneData(ATL.CStringData* pData)
	{
		if (!IsStringDataLocked(pData))
		{
			Interlocked.Increment(ref *(int*)((byte*)pData + 12));
			return pData;
		}
		int length = *(int*)((byte*)pData + 4);
		ATL.CStringData* data = AllocateStringData((ATL.IAtlStringMgr*)(*(int*)pData), length);
		*(int*)((byte*)data + 4) = length;
		CopyWideChars((char*)((byte*)data + 16), (char*)((byte*)pData + 16), (uint)(length + 1));
		return data;
	}

	/// <summary>
	/// A source within the string's own characters moves with them when the buffer is prepared,
	/// so it is then read at the same offset of the prepared buffer.
	/// </summary>
	internal static unsafe void SetString(ATL.hw* h, char* pszSrc, int nLength)
	{
		if (nLength == 0)
		{
			Empty(h);
			return;
		}
		if (pszSrc == null)
		{
			AtlThrow(-2147024809);
		}
		uint oldLength = (uint)(*(int*)((byte*)GetStringData(h) + 4));
		nuint offset = (nuint)((byte*)pszSrc - (byte*)GetCString(h)) / 2;
		char* buffer = GetBuffer(h, nLength);
		ATL.CStringData* data = GetStringData(h);
		CopyWideCharsSafe(buffer, (uint)(*(int*)((byte*)data + 8)), offset <= oldLength ? buffer + offset : pszSrc, nLength);
		*(int*)((byte*)data + 4) = nLength;
		*(short*)((byte*)buffer + nLength * 2) = 0;
	}

	internal static unsafe void Fork(ATL.hw* h, int nLength)
	{
		ATL.CStringData* old = GetStringData(h);
		int oldLength = *(int*)((byte*)old + 4);
		ATL.CStringData* data = AllocateStringData((ATL.IAtlStringMgr*)(*(int*)old), nLength);
		CopyWideChars((char*)((byte*)data + 16), (char*)((byte*)old + 16), (uint)((oldLength < nLength ? oldLength : nLength) + 1));
		*(int*)((byte*)data + 4) = oldLength;
		ReleaseStringData(old);
		AttachStringData(h, data);
	}

	/// <summary>
	/// The sole owner's data moves to a larger block; its length and its reference count, which
	/// may mark it locked, go with it.
	/// </summary>
	internal static unsafe void Reallocate(ATL.hw* h, int nLength)
	{
		ATL.CStringData* old = GetStringData(h);
		if (nLength <= 0 || *(int*)((byte*)old + 8) >= nLength)
		{
			ThrowOutOfMemory();
		}
		ATL.CStringData* data = AllocateStringData((ATL.IAtlStringMgr*)(*(int*)old), nLength);
		int length = *(int*)((byte*)old + 4);
		*(int*)((byte*)data + 4) = length;
		*(int*)((byte*)data + 12) = *(int*)((byte*)old + 12);
		CopyWideChars((char*)((byte*)data + 16), (char*)((byte*)old + 16), (uint)(length + 1));
		delete((void*)old);
		AttachStringData(h, data);
	}

	/// <summary>
	/// Returns 1 when the instance holds the string, 0 otherwise.
	/// </summary>
	internal static unsafe int LoadString(ATL.fl* h, HINSTANCE__* hInstance, uint nID)
	{
		ATL.ATLSTRINGRESOURCEIMAGE* image = LoadStringResourceImage(hInstance, nID);
		if (image == null)
		{
			return 0;
		}
		SetString((ATL.hw*)h, (char*)((byte*)image + 2), *(ushort*)image);
		return 1;
	}

	internal static unsafe HINSTANCE__* FindStringResourceInstance(uint id, ushort wLanguage)
	{
		fixed (ATL.CAtlBaseModule* module = &_AtlBaseModule)
		{
			HINSTANCE__* instance;
			for (int i = 0; (instance = GetModuleInstance(module, i)) != null; i++)
			{
				if (LoadStringResourceImage(instance, id, wLanguage) != null)
				{
					return instance;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// A block holds 16 strings, each a 2-byte length and then that many characters; the low 4
	/// bits of id choose one. An empty string counts as absent.
	/// </summary>
	internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* GetStringResourceImage(HINSTANCE__* hInstance, HRSRC__* hResource, uint id)
	{
		void* global = LoadResource(hInstance, hResource);
		if (global == null)
		{
			return null;
		}
		byte* image = (byte*)LockResource(global);
		if (image == null)
		{
			return null;
		}
		byte* end = image + SizeofResource(hInstance, hResource);
		for (uint index = id & 15u; index > 0u && image < end; index--)
		{
			image = image + 2 + *(ushort*)image * 2;
		}
		if (image >= end || *(ushort*)image == 0)
		{
			return null;
		}
		return (ATL.ATLSTRINGRESOURCEIMAGE*)image;
	}

	/// <summary>
	/// The narrow twin of GrowString: room for _Newsize characters, the old ones kept, in a new
	/// buffer of _Newsize | 15, or 1.5 times the old capacity when that is more.
	/// </summary>
	internal static unsafe sbyte* GrowNarrowString(std.NarrowString* h, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 20));
		if (capacity < _Newsize)
		{
			if (MaxNarrowStringSize(h) < _Newsize)
			{
				throw new ArgumentOutOfRangeException("_Newsize", "string too long");
			}
			uint newCapacity = _Newsize | 15u;
			if (newCapacity < capacity + capacity / 2u)
			{
				newCapacity = capacity + capacity / 2u;
			}
			uint size = (uint)(*(int*)((byte*)h + 16));
			sbyte* buffer = AllocateChars((std.la*)h, newCapacity + 1u);
			CopyChars(buffer, 16u <= capacity ? (sbyte*)(*(int*)h) : (sbyte*)h, size);
			TidyNarrowString(h, true, 0u);
			*(int*)h = (int)buffer;
			*(int*)((byte*)h + 4) = 0;
			*(int*)((byte*)h + 16) = (int)size;
			*(int*)((byte*)h + 20) = (int)newCapacity;
		}
		return 16u <= (uint)(*(int*)((byte*)h + 20)) ? (sbyte*)(*(int*)h) : (sbyte*)h;
	}

	/// <summary>
	/// A string assigned from itself keeps the substring in place.
	/// </summary>
	internal static unsafe std.NarrowString* AssignNarrowString(std.NarrowString* h, std.NarrowString* _Right, uint _Roff, uint _Count)
	{
		if ((uint)(*(int*)((byte*)_Right + 16)) < _Roff)
		{
			throw new ArgumentOutOfRangeException("_Roff", "invalid string position");
		}
		uint count = ClampSuffixSize(_Right, _Roff, _Count);
		sbyte* data = (nint)h == (nint)_Right ? GrowNarrowString(h, 0u) : GrowNarrowString(h, count);
		sbyte* source = 16u <= (uint)(*(int*)((byte*)_Right + 20)) ? (sbyte*)(*(int*)_Right) : (sbyte*)_Right;
		CopyChars(data, source + _Roff, count);
		*(int*)((byte*)h + 16) = (int)count;
		data[count] = 0;
		return h;
	}

	/// <summary>
	/// The first _Newsize characters of a heap buffer move into the inline one before it is freed.
	/// </summary>
	internal static unsafe void TidyNarrowString(std.NarrowString* h, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 20));
		if (_Built && 16u <= capacity)
		{
			sbyte* buffer = (sbyte*)(*(int*)h);
			CopyChars((sbyte*)h, buffer, _Newsize);
			DeallocateChars((std.la*)h, buffer, capacity + 1u);
		}
		*(int*)((byte*)h + 20) = 15;
		*(int*)((byte*)h + 16) = (int)_Newsize;
		*((sbyte*)h + _Newsize) = 0;
	}

	internal static unsafe void ResizeNarrowString(std.NarrowString* h, uint _Newsize, sbyte _Ch)
	{
		uint size = (uint)(*(int*)((byte*)h + 16));
		sbyte* data = GrowNarrowString(h, _Newsize);
		for (uint i = size; i < _Newsize; i++)
		{
			data[i] = _Ch;
		}
		*(int*)((byte*)h + 16) = (int)_Newsize;
		data[_Newsize] = 0;
	}

	internal static unsafe std.WideString* AppendChars(std.WideString* h, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
	{
		uint size = (uint)(*(int*)((byte*)h + 16));
		if (MaxStringSize(h) - size < _Count)
		{
			throw new ArgumentOutOfRangeException("_Count", "string too long");
		}
		GrowString(h, size + _Count);
		FillStringChars(h, size, _Count, _Ch);
		SetStringSize(h, size + _Count);
		return h;
	}

	/// <summary>
	/// Frees every node and leaves the empty tree: the head linked to itself and size 0.
	/// </summary>
	internal static unsafe void ClearTree(std.Tree* h)
	{
		std.TreeNode* head = (std.TreeNode*)(*(int*)h);
		EraseTree(h, (std.TreeNode*)(*(int*)((byte*)head + 4)));
		*(int*)head = (int)head;
		*(int*)((byte*)head + 4) = (int)head;
		*(int*)((byte*)head + 8) = (int)head;
		*(int*)((byte*)h + 4) = 0;
	}

	/// <summary>
	/// Copies _Right's nodes, their values and colours, under h's head, which must hold an empty
	/// tree. A copy that fails frees what it has made.
	/// </summary>
	internal static unsafe void CopyTree(std.Tree* h, std.Tree* _Right, std.Tree._Copy_tag __unnamed000)
	{
		std.TreeNode* head = (std.TreeNode*)(*(int*)h);
		std.TreeNode* root = CopyNodes(h, head, (std.TreeNode*)(*(int*)((byte*)(*(int*)_Right) + 4)), head);
		*(int*)((byte*)head + 4) = (int)root;
		*(int*)((byte*)h + 4) = *(int*)((byte*)_Right + 4);
		std.TreeNode* leftmost = root;
		std.TreeNode* rightmost = root;
		if (*(sbyte*)((byte*)root + 13) == 0)
		{
			while (*(sbyte*)((byte*)(*(int*)leftmost) + 13) == 0)
			{
				leftmost = (std.TreeNode*)(*(int*)leftmost);
			}
			while (*(sbyte*)((byte*)(*(int*)((byte*)rightmost + 8)) + 13) == 0)
			{
				rightmost = (std.TreeNode*)(*(int*)((byte*)rightmost + 8));
			}
		}
		*(int*)head = (int)leftmost;
		*(int*)((byte*)head + 8) = (int)rightmost;

		static std.TreeNode* CopyNodes(std.Tree* h, std.TreeNode* head, std.TreeNode* node, std.TreeNode* parent)
		{
			if (*(sbyte*)((byte*)node + 13) != 0)
			{
				return head;
			}
			std.TreeNode* copy = CopyTreeNode(h, GetTreeNodeValue(node), default, default);
			*(int*)((byte*)copy + 4) = (int)parent;
			*((sbyte*)copy + 12) = *((sbyte*)node + 12);
			try
			{
				*(int*)copy = (int)CopyNodes(h, head, (std.TreeNode*)(*(int*)node), copy);
				*(int*)((byte*)copy + 8) = (int)CopyNodes(h, head, (std.TreeNode*)(*(int*)((byte*)node + 8)), copy);
			}
			catch
			{
				EraseTree(h, copy);
				throw;
			}
			return copy;
		}
	}

	/// <summary>
	/// Moves to the next node in order: the leftmost of the right subtree, or else the first
	/// ancestor reached from a left child. The end (the head) stays where it is.
	/// </summary>
	internal static unsafe void AdvanceTreeIterator(std.mg* h)
	{
		std.TreeNode* node = GetTreeIteratorNode(h);
		if (*(sbyte*)((byte*)node + 13) != 0)
		{
			return;
		}
		std.TreeNode* next = (std.TreeNode*)(*(int*)((byte*)node + 8));
		if (*(sbyte*)((byte*)next + 13) == 0)
		{
			while (*(sbyte*)((byte*)(*(int*)next) + 13) == 0)
			{
				next = (std.TreeNode*)(*(int*)next);
			}
		}
		else
		{
			while (*(sbyte*)((byte*)(next = (std.TreeNode*)(*(int*)((byte*)node + 4))) + 13) == 0 && *(int*)((byte*)next + 8) == (int)node)
			{
				node = next;
			}
		}
		*(std.TreeNode**)h = next;
	}

	/// <summary>
	/// The same walk as AdvanceTreeIterator: the map's 44-byte nodes keep their links, colour and nil
	/// mark at the offsets of the tree's.
	/// </summary>
	internal static unsafe void AdvanceMapIterator(std.kh* h)
	{
		AdvanceTreeIterator((std.mg*)h);
	}

	/// <summary>
	/// The head node: its links point at itself, black (1), and marked as the nil node.
	/// </summary>
	internal static unsafe std.MapNode* CreateMapHead(std.kk* h)
	{
		std.MapNode* node = AllocateMapNodes(GetMapNodeAllocator(h), 1u);
		*(int*)node = (int)node;
		*(int*)((byte*)node + 4) = (int)node;
		*(int*)((byte*)node + 8) = (int)node;
		*((sbyte*)node + 12) = 1;
		*((sbyte*)node + 13) = 1;
		return node;
	}

	internal static unsafe std.TreeNode* CreateTreeHead(std.kr* h)
	{
		std.TreeNode* node = AllocateTreeNodes(GetTreeNodeAllocator(h), 1u);
		*(int*)node = (int)node;
		*(int*)((byte*)node + 4) = (int)node;
		*(int*)((byte*)node + 8) = (int)node;
		*((sbyte*)node + 12) = 1;
		*((sbyte*)node + 13) = 1;
		return node;
	}

	/// <summary>
	/// A red (0) node whose links point at the head, holding a copy of _Val.
	/// </summary>
	internal static unsafe std.TreeNode* CreateTreeNode(std.kr* h, std.go* _Val)
	{
		int head = *(int*)h;
		std.TreeNode* node = AllocateTreeNodes(GetTreeNodeAllocator(h), 1u);
		*(int*)node = head;
		*(int*)((byte*)node + 4) = head;
		*(int*)((byte*)node + 8) = head;
		*((sbyte*)node + 12) = 0;
		*((sbyte*)node + 13) = 0;
		ConstructPlotEntry(GetTreeNodeAllocator(h), GetTreeNodeValue(node), _Val);
		return node;
	}

	internal static unsafe std.MapNode* CreateMapNode(std.kk* h, std.lk* _Val)
	{
		int head = *(int*)h;
		std.MapNode* node = AllocateMapNodes(GetMapNodeAllocator(h), 1u);
		*(int*)node = head;
		*(int*)((byte*)node + 4) = head;
		*(int*)((byte*)node + 8) = head;
		*((sbyte*)node + 12) = 0;
		*((sbyte*)node + 13) = 0;
		ConstructMapEntry(GetMapNodeAllocator(h), GetMapNodeValue(node), _Val);
		return node;
	}

	/// <summary>
	/// The map's nodes are freed without destroying their entries, so an entry is plain data and
	/// is copied byte for byte.
	/// </summary>
	internal static unsafe std.lk* AssignMapEntry(std.lk* h, std.lk* _Right)
	{
		memmove((void*)h, (void*)_Right, 28u);
		return h;
	}

	/// <summary>
	/// The plot info is an opaque block: it is copied byte for byte, and destroying it has
	/// nothing to release.
	/// </summary>
	internal static unsafe ELPlots.CELPlotInfo* AssignPlotInfo(ELPlots.CELPlotInfo* h, ELPlots.CELPlotInfo* src)
	{
		memmove((void*)h, (void*)src, 164u);
		return h;
	}

	internal static unsafe void DestroyPlotInfo(ELPlots.CELPlotInfo* h)
	{
	}

	internal static unsafe _tagSDEInputs* CopySdeInputs(_tagSDEInputs* h, _tagSDEInputs* src)
	{
		*(int*)h = *(int*)src;
		*(int*)((byte*)h + 4) = *(int*)((byte*)src + 4);
		*(double*)((byte*)h + 8) = *(double*)((byte*)src + 8);
		*(double*)((byte*)h + 16) = *(double*)((byte*)src + 16);
		*(double*)((byte*)h + 24) = *(double*)((byte*)src + 24);
		return h;
	}

	/// <summary>
	/// The text at +1 gets its own copy; the other bytes are copied as they are, those after the
	/// text last, as SetSigStructString writes 8 bytes there.
	/// </summary>
	internal static unsafe CSigStruct* CopySigStruct(CSigStruct* h, CSigStruct* src)
	{
		if ((nint)h != (nint)src)
		{
			*(byte*)h = *(byte*)src;
			SetSigStructString(h, (sbyte*)(*(int*)((byte*)src + 1)));
			memmove((void*)((byte*)h + 5), (void*)((byte*)src + 5), 11u);
		}
		return h;
	}
}
