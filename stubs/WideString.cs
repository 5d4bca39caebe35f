// Stand-in for the C++ runtime's inline std::wstring code that the module was compiled with: the
// assignment (AssignString) and the release (TidyString) of a std.WideString, on Module1's own
// string helpers.
using System;

internal partial class Module1
{
	/// <summary>
	/// Frees the heap buffer when the string was built and holds one, then leaves an empty inline
	/// string: capacity 7, the size given and a terminator.
	/// </summary>
	internal static unsafe void TidyString(std.WideString* h, bool _Built, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 20));
		if (_Built && 8u <= capacity)
		{
			DeallocateWideChars((std.du*)h, (char*)(*(int*)h), capacity + 1u);
		}
		*(int*)((byte*)h + 20) = 7;
		SetStringSize(h, _Newsize);
	}

	/// <summary>
	/// Makes room for _Newsize characters and returns the data pointer. A new buffer holds the
	/// old characters; its capacity is _Newsize | 7, or 1.5 times the old one when that is more.
	/// The 4 bytes after the pointer are cleared, as the readers of +0 take 8 bytes.
	/// </summary>
	internal static unsafe char* GrowString(std.WideString* h, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((byte*)h + 20));
		std.StringIterator begin = default;
		if (capacity < _Newsize)
		{
			if (_Newsize > MaxStringSize(h))
			{
				throw new ArgumentOutOfRangeException("_Newsize", "string too long");
			}
			uint newCapacity = _Newsize | 7u;
			if (newCapacity < capacity + (capacity >> 1))
			{
				newCapacity = capacity + (capacity >> 1);
			}
			uint size = (uint)(*(int*)((byte*)h + 16));
			char* data = AllocateWideChars((std.du*)h, newCapacity + 1u);
			CopyWideChars(data, GetStringIteratorPtr(StringBegin(h, &begin)), size + 1u);
			TidyString(h, true, 0u);
			*(int*)h = (int)data;
			*(int*)((byte*)h + 4) = 0;
			*(int*)((byte*)h + 16) = (int)size;
			*(int*)((byte*)h + 20) = (int)newCapacity;
		}
		return GetStringIteratorPtr(StringBegin(h, &begin));
	}

	/// <summary>
	/// Assigns _Count characters of _Right from _Roff, no more than it holds after _Roff.
	/// </summary>
	internal static unsafe std.WideString* AssignString(std.WideString* h, std.WideString* _Right, uint _Roff, uint _Count)
	{
		if ((uint)(*(int*)((byte*)_Right + 16)) < _Roff)
		{
			throw new ArgumentOutOfRangeException("_Roff", "invalid string position");
		}
		uint count = ClampSuffixSize(_Right, _Roff, _Count);
		std.StringIterator source = default;
		char* from = GetStringIteratorPtr(StringBegin(_Right, &source)) + _Roff;
		if ((nint)h == (nint)_Right)
		{
			wmemmove(from - _Roff, from, count);
		}
		else
		{
			CopyWideChars(GrowString(h, count), from, count);
		}
		SetStringSize(h, count);
		return h;
	}

	/// <summary>
	/// Assigns _Count characters from _Ptr; a pointer into the string itself goes through the
	/// substring overload.
	/// </summary>
	internal static unsafe std.WideString* AssignString(std.WideString* h, char* _Ptr, uint _Count)
	{
		std.StringIterator begin = default;
		if (IsInsideString(h, _Ptr))
		{
			return AssignString(h, h, (uint)(_Ptr - GetStringIteratorPtr(StringBegin(h, &begin))), _Count);
		}
		CopyWideChars(GrowString(h, _Count), _Ptr, _Count);
		SetStringSize(h, _Count);
		return h;
	}
}
