/*
 * Copies study records out of a native warehouse manager into managed objects. WarehouseIf holds
 * one native manager, created on first use of Instance. Its GetStudies fetches the native vector
 * for one kind and passes it to StudyInfoM.GetStudies, which builds one StudyInfoM per native
 * record; each StudyInfoM then copies its strings, flags, inputs, callees and callers. A map keyed
 * by native address is shared through one such call, so each record yields one object even when
 * studies refer to each other. The copies hold no native pointers, so they stay readable after
 * Dispose or the finalizer frees the manager.
 */
using System;
using System.Collections.Generic;

namespace PMWarehouseWrapper
{
    /// <summary>
    /// Holds a copy of one input of a study, built by StudyInfoM from its native input vector and
    /// never changed afterwards.
    /// </summary>
    public class InputInfoM
    {
        private string m_sName;
        private string m_sType;
        private string m_sDefaultValue;

        /// <summary>
        /// Copies the three strings of a native InputInfo.
        /// </summary>
        internal unsafe InputInfoM(InputInfo* pInput)
        {
            // The three strings are read at byte offsets 0, 24 and 48 from the record start, the
            // same spacing StudyInfoM uses for its five strings.
            m_sName = StudyInfoM.GetString((std.WideString*)pInput);
            m_sType = StudyInfoM.GetString((std.WideString*)((byte*)pInput + 24));
            m_sDefaultValue = StudyInfoM.GetString((std.WideString*)((byte*)pInput + 48));
        }

        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        public string Type
        {
            get
            {
                return m_sType;
            }
        }

        public string DefaultValue
        {
            get
            {
                return m_sDefaultValue;
            }
        }
    }
    /// <summary>
    /// Read-only view of one study; every member is a getter over a private field, set by the
    /// constructor from a native StudyInfo.
    /// </summary>
    public class StudyInfoM
    {
        private string m_sName;
        private string m_sSourceCode;
        private string m_sDate;
        private string m_sTime;
        private string m_sNotes;
        private uint m_wWHType;
        private bool m_bIsProtected;
        private bool m_bIsTokenOnly;
        private bool m_bVerified;
        private bool m_Buy;
        private bool m_Sell;
        private bool m_Short;
        private bool m_Cover;
        private int m_iReturnType;
        private int m_id;
        private bool m_bUsesOpenNextBar;

        private List<StudyInfoM> m_callees;
        private List<StudyInfoM> m_callers;
        private List<InputInfoM> m_inputs;

        /// <summary>
        /// Copies a native StudyInfo. It is entered in made before its Callees and Callers are
        /// made, so that each native StudyInfo gives one StudyInfoM, and studies that call one
        /// another end the recursion.
        /// </summary>
        internal unsafe StudyInfoM(StudyInfo* pStudy, Dictionary<IntPtr, StudyInfoM> made)
        {
            // Registering comes first so cycles end: if A's sub-studies include B and B's related
            // studies include A, building B finds A already in made and reuses it instead of
            // constructing A again without end.
            made.Add((IntPtr)pStudy, this);
            m_sName = GetString((std.WideString*)pStudy);
            m_sSourceCode = GetString((std.WideString*)((byte*)pStudy + 24));
            m_sDate = GetString((std.WideString*)((byte*)pStudy + 48));
            m_sTime = GetString((std.WideString*)((byte*)pStudy + 72));
            m_sNotes = GetString((std.WideString*)((byte*)pStudy + 96));
            m_wWHType = (uint)Module1.GetStudyType(pStudy);
            m_bIsProtected = Module1.IsProtected(pStudy);
            m_bIsTokenOnly = Module1.IsTokenOnly(pStudy);
            m_bVerified = Module1.IsVerified(pStudy);
            m_Buy = Module1.IsBuy(pStudy);
            m_Sell = Module1.IsSell(pStudy);
            m_Short = Module1.IsShort(pStudy);
            m_Cover = Module1.IsCover(pStudy);
            m_iReturnType = Module1.GetReturnType(pStudy);
            m_id = Module1.GetId(pStudy);
            m_bUsesOpenNextBar = Module1.GetUsesOpenNextBar(pStudy);
            // Callees and callers are built recursively here, so building one study may build
            // every study reachable from it. An object B takes from made may still be under
            // construction, for example A when B is built from A, so A's later fields are set only
            // after this returns.
            m_callees = GetStudies(Module1.GetSubStudies(pStudy), made);
            m_callers = GetStudies(Module1.GetRelatedStudies(pStudy), made);
            m_inputs = new List<InputInfoM>();
            std.InputVector* pInputs = Module1.GetInputs(pStudy);
            // The count is fetched again on each pass, and inputs are copied in vector order.
            for (uint i = 0; i < Module1.GetInputCount(pInputs); i++)
            {
                m_inputs.Add(new InputInfoM(Module1.GetInputAt(pInputs, i)));
            }
        }

        /// <summary>
        /// The studies of a native vector, in its order, each made once within made.
        /// </summary>
        internal static unsafe List<StudyInfoM> GetStudies(std.StudyVector* pStudies, Dictionary<IntPtr, StudyInfoM> made)
        {
            // An empty native vector gives an empty list rather than null.
            List<StudyInfoM> studies = new List<StudyInfoM>();
            for (uint i = 0; i < Module1.GetStudyCount(pStudies); i++)
            {
                StudyInfo* pStudy = Module1.GetStudyAt(pStudies, i);
                StudyInfoM study;
                // Looking up the native address first keeps one object per record within this map,
                // even when a record appears in several vectors.
                if (!made.TryGetValue((IntPtr)pStudy, out study))
                {
                    study = new StudyInfoM(pStudy, made);
                }
                studies.Add(study);
            }
            return studies;
        }

        internal static unsafe string GetString(std.WideString* pString)
        {
            std.StringIterator begin = default;
            // Builds the string from the address of the first character and the stored length. The
            // string constructor copies the characters, so the result no longer depends on the
            // native buffer, and a length of zero gives an empty string.
            return new string(Module1.GetStringIteratorPtr(Module1.StringBegin(pString, &begin)), 0, (int)*Module1.GetStringSizePtr((std.dt*)pString));
        }


        public string Name
        {
            get
            {
                return m_sName;
            }
        }

        public string SourceCode
        {
            get
            {
                return m_sSourceCode;
            }
        }

        public string DateString
        {
            get
            {
                return m_sDate;
            }
        }

        public string TimeString
        {
            get
            {
                return m_sTime;
            }
        }

        public string Notes
        {
            get
            {
                return m_sNotes;
            }
        }

        public uint WHType
        {
            get
            {
                return m_wWHType;
            }
        }

        public bool IsProtected
        {
            get
            {
                return m_bIsProtected;
            }
        }

        public bool IsTokenOnly
        {
            get
            {
                return m_bIsTokenOnly;
            }
        }

        public bool IsVerified
        {
            get
            {
                return m_bVerified;
            }
        }

        public bool IsBuy
        {
            get
            {
                return m_Buy;
            }
        }

        public bool IsSell
        {
            get
            {
                return m_Sell;
            }
        }

        public bool IsShort
        {
            get
            {
                return m_Short;
            }
        }

        public bool IsCover
        {
            get
            {
                return m_Cover;
            }
        }
        public int ReturnType
        {
            get
            {
                return m_iReturnType;
            }
        }

        public int ID
        {
            get
            {
                return m_id;
            }
        }

        public bool UsesOpenNextBar
        {
            get
            {
                return m_bUsesOpenNextBar;
            }
        }

        /// <summary>
        /// Order follows the native sub-study vector, and a study reached along several paths is
        /// the same object here.
        /// </summary>
        public IEnumerable<StudyInfoM> Callees
        {
            get
            {
                return m_callees;
            }
        }

        /// <summary>
        /// Filled from the related-studies vector of the native record, in its order.
        /// </summary>
        public IEnumerable<StudyInfoM> Callers
        {
            get
            {
                return m_callers;
            }
        }

        /// <summary>
        /// One entry per native input, in vector order.
        /// </summary>
        public IEnumerable<InputInfoM> InputInfo
        {
            get
            {
                return m_inputs;
            }
        }
    }


    public partial class WarehouseIf : IDisposable
    {

        /// <summary>
        /// The manager is created on the first read, and later reads return the same object.
        /// </summary>
        public static WarehouseIf Instance
        {
            get
            {
                if (m_pInstance == null)
                {
                    m_pInstance = new WarehouseIf();
                }

                return m_pInstance;
            }
        }

        // Instance of the singleton
        private static WarehouseIf m_pInstance = null;

        /// <summary>
        /// Owned by this object; CleanUp releases it and sets it to null.
        /// </summary>
        private unsafe WHManager* m_pWarehouse;

        /// <summary>
        /// Opens the default warehouse and loads the studies of every kind.
        /// </summary>
        internal unsafe WarehouseIf()
        {
            m_pWarehouse = Module1.CreateWHManager();
        }

        /// <summary>
        /// The studies of one kind, in the order of its vector. A kind that GetPortfolios does not
        /// list gives none.
        /// </summary>
        public unsafe IEnumerable<StudyInfoM> GetStudies(uint nWHType)
        {
            // Each call starts a new map, so two calls give separate object graphs even for the
            // same native records. Within one call, shared records map to shared objects.
            std.StudyVector* pStudies = Module1.GetPortfolios(m_pWarehouse, (int)nWHType);
            if (pStudies == null)
            {
                return new List<StudyInfoM>();
            }
            return StudyInfoM.GetStudies(pStudies, new Dictionary<IntPtr, StudyInfoM>());
        }

        /// <summary>
        /// Acts on the native manager only. StudyInfoM objects already built are copies and keep
        /// their old values until GetStudies is called again.
        /// </summary>
        public unsafe void RefreshStrategyList()
        {
            m_pWarehouse->RefreshStrategyList(null);
        }

        /// <summary>
        /// Disconnect releases every study and closes the warehouse, then the manager is freed;
        /// with no manager held it does nothing.
        /// </summary>
        private unsafe void CleanUp()
        {
            // Setting the pointer to null after delete makes later calls skip this block, whether
            // from a repeated Dispose or from the finalizer.
            if (m_pWarehouse != null)
            {
                Module1.Disconnect(m_pWarehouse);
                Module1.delete(m_pWarehouse, 116u);
                m_pWarehouse = null;
            }
        }

        /// <summary>
        /// The disposing flag is not consulted, so the explicit path and the finalizer path run the
        /// same cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            CleanUp();
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after cleanup keeps the finalizer from running it a second
            // time.
            GC.SuppressFinalize(this);
        }

        ~WarehouseIf()
        {
            Dispose(false);
        }
    }

}
