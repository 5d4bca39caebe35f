using System;
using System.Collections.Generic;

namespace PMWarehouseWrapper
{
    /// <summary>
    /// Name, type and default value of one study input, exposed through getters only.
    /// </summary>
    public class InputInfoM
    {
        private string m_sName;
        private string m_sType;
        private string m_sDefaultValue;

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
    /// Read-only view of one study; every member is a getter over a private field, and none of them
    /// is set in this file.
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
        /// Returns the list object itself rather than a copy; callers can cast it back and change
        /// it.
        /// </summary>
        public IEnumerable<StudyInfoM> Callees
        {
            get
            {
                return m_callees;
            }
        }

        public IEnumerable<StudyInfoM> Callers
        {
            get
            {
                return m_callers;
            }
        }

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
        /// Creates the shared instance on first access; the null check has no lock, so two threads
        /// reading it first at the same time can each build one.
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

        private unsafe WHManager* m_pWarehouse;

        /// <summary>
        /// Goes through the native pointer with no null check, so it must only be called while the
        /// pointer is valid.
        /// </summary>
        public unsafe void RefreshStrategyList()
        {
            m_pWarehouse->RefreshStrategyList(null);
        }

        /// <summary>
        /// Both the explicit Dispose and the finalizer route here, and CleanUp runs whatever the
        /// disposing flag says, so it may run a second time and must tolerate that.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            CleanUp();
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose the finalizer is skipped, so CleanUp is not called again
            // from the finalizer thread.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer releases native resources when Dispose is never called; it passes false
        /// and still reaches CleanUp.
        /// </summary>
        ~WarehouseIf()
        {
            Dispose(false);
        }
    }

}
