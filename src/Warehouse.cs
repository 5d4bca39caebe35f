using System.Runtime.InteropServices;

/// <summary>
/// The native warehouse manager: +4 the open warehouse (CELWHouse*), then one vector of
/// StudyInfo* for each kind in GetPortfolios' table, 12 bytes apart from +8 to +104.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 116)]
internal struct WHManager
{
	/// <summary>
	/// Releases the strategies (kind 2), reads them again with the loading code, and links the
	/// calls of every kind again, so that no study keeps a released one.
	/// </summary>
	internal unsafe void RefreshStrategyList(sbyte* name)
	{
		fixed (WHManager* h = &this)
		{
			Module1.ReleaseStudies(h, Module1.GetPortfolios(h, 2));
			Module1.LoadPrograms(h, 2, name);
			Module1.LinkStudies(h);
		}
	}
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

internal partial class Module1
{
	/// <summary>
	/// The kinds of GetPortfolios' table, in its order.
	/// </summary>
	internal static readonly int[] WHTypes = new int[] { 2, 1, 4, 0, 3, 1026, 2562, 3074, 1282 };

	/// <summary>
	/// Creates the manager with its nine vectors empty, connects to the default warehouse (its
	/// handle at +4), loads every kind and links the calls.
	/// </summary>
	internal static unsafe WHManager* CreateWHManager()
	{
		WHManager* h = (WHManager*)@new(116u);
		*(int*)h = 0;
		*(int*)((byte*)h + 4) = (int)GetWHouse(null);
		foreach (int type in WHTypes)
		{
			InitStudies(GetPortfolios(h, type));
		}
		foreach (int type in WHTypes)
		{
			LoadPrograms(h, type, null);
		}
		LinkStudies(h);
		return h;
	}

	internal static unsafe StudyInfo* GetStudyAt(std.StudyVector* h, uint index)
	{
		return (StudyInfo*)(*(int*)(*(int*)h + index * 4u));
	}

	internal static unsafe InputInfo* GetInputAt(std.InputVector* h, uint index)
	{
		return (InputInfo*)(*(int*)(*(int*)h + index * 4u));
	}

	/// <summary>
	/// Appends a 4-byte pointer to a vector of them (studies, or inputs, which share the layout),
	/// growing it by the rule of CalculateStudyGrowth.
	/// </summary>
	internal static unsafe void PushBack(std.StudyVector* h, void* p)
	{
		if (GetStudyUnusedCapacity(h) == 0u)
		{
			uint count = GetStudyCount(h);
			uint capacity = CalculateStudyGrowth(h, count + 1u);
			StudyInfo** first = AllocateStudies((std.db*)h, capacity);
			MoveStudies(h, (StudyInfo**)(*(int*)h), (StudyInfo**)(*(int*)((byte*)h + 4)), first);
			TidyStudies(h);
			*(int*)h = (int)first;
			*(int*)((byte*)h + 4) = (int)((byte*)first + count * 4u);
			*(int*)((byte*)h + 8) = (int)((byte*)first + capacity * 4u);
		}
		int* last = (int*)(*(int*)((byte*)h + 4));
		*last = (int)p;
		*(int*)((byte*)h + 4) = (int)(last + 1);
	}

	/// <summary>
	/// Opens the programs of one kind (all of them when name is null, else the one named), hands
	/// each to read, and closes them again.
	/// </summary>
	internal static unsafe void ReadPrograms(WHManager* h, int type, sbyte* name, delegate*<WHManager*, int, CELProgram*, void> read)
	{
		CELProgram* root;
		if (GetWHouseProgram((CELWHouse*)(*(int*)((byte*)h + 4)), type, name, &root) != 0)
		{
			CELPrograms* programs;
			if (GetProgramHandle(root, &programs) != 0)
			{
				int count = GetProgramCount(programs);
				for (int i = 0; i < count; i++)
				{
					CELProgram* program;
					if (GetProgramAt(programs, i, &program) != 0)
					{
						read(h, type, program);
						CloseProgram(program);
					}
				}
				ReleaseProgramList(programs);
			}
			CloseProgram(root);
		}
	}

	internal static unsafe void LoadPrograms(WHManager* h, int type, sbyte* name)
	{
		ReadPrograms(h, type, name, &LoadProgram);
	}

	/// <summary>
	/// Makes a StudyInfo of one program and appends it to its kind's vector. The program's record
	/// holds ID +0, return type +4, the count of inputs +8 and of calls +12; its token pages are 0
	/// for date, time and notes, 1 for the inputs (name, type, default value each) and 2 for the
	/// names of the studies it calls. The flag bits follow the setters' order: Protected 1,
	/// TokenOnly 2, Verified 4, Buy 8, Sell 16, Short 32, Cover 64, UsesOpenNextBar 128.
	/// </summary>
	internal static unsafe void LoadProgram(WHManager* h, int type, CELProgram* program)
	{
		StudyInfo* study = (StudyInfo*)@new(184u);
		for (int offset = 0; offset < 184; offset += 4)
		{
			*(int*)((byte*)study + offset) = 0;
		}
		for (int offset = 0; offset < 120; offset += 24)
		{
			TidyString((std.WideString*)((byte*)study + offset), false, 0u);
		}
		AssignStdWideString((std.WideString*)study, GetProgramName(program));
		AssignStdWideString((std.WideString*)((byte*)study + 24), GetProgramText(program));
		SIGNAL_RECORD* record = (SIGNAL_RECORD*)GetProgramData(program);
		INFOREC* tokens = ReadInputTokens(0, 3, record);
		for (int i = 0; i < 3; i++)
		{
			AssignStdWideString((std.WideString*)((byte*)study + 48 + i * 24), GetSymbolFromReferenceTable(tokens, i));
		}
		FreeTokens(tokens, 3);
		SetStudyType(study, type);
		int flags = GetProgramFlags(program);
		SetProtected(study, (flags & 1) != 0);
		SetTokenOnly(study, (flags & 2) != 0);
		SetVerified(study, (flags & 4) != 0);
		SetBuy(study, (flags & 8) != 0);
		SetSell(study, (flags & 16) != 0);
		SetShort(study, (flags & 32) != 0);
		SetCover(study, (flags & 64) != 0);
		SetUsesOpenNextBar(study, (flags & 128) != 0);
		SetId(study, *(int*)record);
		SetReturnType(study, *(int*)((byte*)record + 4));
		int inputs = *(int*)((byte*)record + 8);
		tokens = ReadInputTokens(1, inputs * 3, record);
		for (int i = 0; i < inputs; i++)
		{
			InputInfo* input = (InputInfo*)@new(72u);
			for (int j = 0; j < 3; j++)
			{
				TidyString((std.WideString*)((byte*)input + j * 24), false, 0u);
				AssignStdWideString((std.WideString*)((byte*)input + j * 24), GetSymbolFromReferenceTable(tokens, i * 3 + j));
			}
			PushBack((std.StudyVector*)GetInputs(study), input);
		}
		FreeTokens(tokens, inputs * 3);
		PushBack(GetPortfolios(h, type), study);
	}

	/// <summary>
	/// The first study of the vector whose name is name, or null.
	/// </summary>
	internal static unsafe StudyInfo* FindStudy(std.StudyVector* h, char* name)
	{
		std.StringIterator begin = default;
		for (uint i = 0; i < GetStudyCount(h); i++)
		{
			std.WideString* studyName = (std.WideString*)GetStudyAt(h, i);
			if (CompareWideStrings(GetStringIteratorPtr(StringBegin(studyName, &begin)), (uint)(*(int*)((byte*)studyName + 16)), name, WideStringLength(name)) == 0)
			{
				return (StudyInfo*)studyName;
			}
		}
		return null;
	}

	/// <summary>
	/// A calls B puts B in A's sub-studies and A in B's related studies. The callee is looked up
	/// by name in the kinds in the order of the table.
	/// </summary>
	internal static unsafe void LinkProgram(WHManager* h, int type, CELProgram* program)
	{
		StudyInfo* caller = FindStudy(GetPortfolios(h, type), GetProgramName(program));
		if (caller == null)
		{
			return;
		}
		SIGNAL_RECORD* record = (SIGNAL_RECORD*)GetProgramData(program);
		int calls = *(int*)((byte*)record + 12);
		INFOREC* tokens = ReadInputTokens(2, calls, record);
		for (int i = 0; i < calls; i++)
		{
			char* name = GetSymbolFromReferenceTable(tokens, i);
			foreach (int calleeType in WHTypes)
			{
				StudyInfo* callee = FindStudy(GetPortfolios(h, calleeType), name);
				if (callee != null)
				{
					PushBack(GetSubStudies(caller), callee);
					PushBack(GetRelatedStudies(callee), caller);
					break;
				}
			}
		}
		FreeTokens(tokens, calls);
	}

	/// <summary>
	/// Empties every study's sub-studies and related studies, then links them again from the
	/// calls that the warehouse lists.
	/// </summary>
	internal static unsafe void LinkStudies(WHManager* h)
	{
		foreach (int type in WHTypes)
		{
			std.StudyVector* studies = GetPortfolios(h, type);
			for (uint i = 0; i < GetStudyCount(studies); i++)
			{
				ClearStudies(GetSubStudies(GetStudyAt(studies, i)));
				ClearStudies(GetRelatedStudies(GetStudyAt(studies, i)));
			}
		}
		foreach (int type in WHTypes)
		{
			ReadPrograms(h, type, null, &LinkProgram);
		}
	}

	/// <summary>
	/// Frees the three strings of an input.
	/// </summary>
	internal static unsafe void DestroyInputInfo(InputInfo* h)
	{
		for (int offset = 0; offset < 72; offset += 24)
		{
			TidyString((std.WideString*)((byte*)h + offset), true, 0u);
		}
	}

	/// <summary>
	/// Frees every StudyInfo of the vector, with its strings, inputs and vectors, then frees the
	/// vector's buffer and leaves it empty, its three fields 0.
	/// </summary>
	internal static unsafe void ReleaseStudies(WHManager* h, std.StudyVector* _Studies)
	{
		for (uint i = 0; i < GetStudyCount(_Studies); i++)
		{
			StudyInfo* study = GetStudyAt(_Studies, i);
			for (int offset = 0; offset < 120; offset += 24)
			{
				TidyString((std.WideString*)((byte*)study + offset), true, 0u);
			}
			std.InputVector* inputs = GetInputs(study);
			for (uint j = 0; j < GetInputCount(inputs); j++)
			{
				DeleteInputInfo(GetInputAt(inputs, j), 1u);
			}
			TidyInputs(inputs);
			TidyStudies(GetSubStudies(study));
			TidyStudies(GetRelatedStudies(study));
			delete(study, 184u);
		}
		TidyStudies(_Studies);
	}
}
