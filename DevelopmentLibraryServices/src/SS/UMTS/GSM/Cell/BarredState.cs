using System;
using System.ComponentModel;
using System.Xml.Serialization;
using LoggingFactory;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// Configuration step that holds one pending barred flag for a cell and, on Commit, pushes it
    /// to the parent UMTS barred-cell bitmap and to SI1 to SI4.
    /// </summary>
    [Serializable]
    [Browsable(false)] // Hide this class on Library Browser
    [EditorBrowsable(EditorBrowsableState.Never)] // Hide this Method from IntelliSense
    public class BarredState: BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell BTSRef = null;

        private bool m_cellBarred = false;

        private bool m_cellBarred_IsDirty = false;

        public bool CellBarredState
        {
            get
            {
                return m_cellBarred;
            }
            set
            {
                // The value is marked dirty only when it actually changes, so setting the current
                // value again leaves Commit with nothing to send.
                if (m_cellBarred != value)
                {
                    m_cellBarred = value;
                    m_cellBarred_IsDirty = true;
                }
            }
        }

        protected override void InitializeVars()
        {
            // Initialize variables
            m_cellBarred = false;

            m_cellBarred_IsDirty = false;
        }
        /// <summary>
        /// Lets the owning cell force a resend (true) or discard a pending change (false) without
        /// touching the stored value.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_cellBarred_IsDirty = DirtyBitState;
        }

        /// <constructor>
        /// Constructor. Instantiates an instance of the class. 
        /// </constructor>
        public BarredState(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This method commits the settings to the instruments in the selected platform. Use this method to 
        /// configure and apply the settings to the instruments in the selected platform.
        /// Note: Only the settings that have been changed and are pending commit are applied by this method.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_SUCCESS;


            try
            {
                // Nothing is sent when no change is pending, and retCode then stays DLS_SUCCESS.
                if (m_cellBarred_IsDirty != false)
                {
                    // Update the barred cell bit map of the parent UMTS instance
                    if (m_cellBarred)
                    {
                        // The cell's bit sits at BTSIndex + 16, so BTSIndex 0 gives 1 << 16 =
                        // 65536. OR-ing sets only this bit, so a resend or a retry after a failed
                        // Commit leaves the other cells' bits as they are.
                        BTSRef.GSMRef.UMTSRef.BarredCellManager.BarredCellList |= (UMTS.UMTS_CELL_ID_BITMAP_ENUM)(1 << (BTSRef.BTSIndex + 16)); // Barre whole cell list
                    }
                    else
                    {
                        // Only this cell's bit is cleared, whether or not it was set.
                        BTSRef.GSMRef.UMTSRef.BarredCellManager.BarredCellList &= ~(UMTS.UMTS_CELL_ID_BITMAP_ENUM)(1 << (BTSRef.BTSIndex + 16)); // Restore whole cell list      
                    }
                    // The bitmap is committed before the system information messages, so the UMTS
                    // side sees the barred set before the GSM broadcast changes.
                    BTSRef.GSMRef.UMTSRef.BarredCellManager.Commit();

                    // Commit the barred state to the system information messages
                    BTSRef.RR.SI1.Commit(
                        "CELL_BARR_ACCESS",
                        m_cellBarred ? 1 : 0);
                    BTSRef.RR.SI2.Commit(
                        "CELL_BARR_ACCESS",
                        m_cellBarred ? 1 : 0);
                    BTSRef.RR.SI3.Commit(
                        "CELL_BARR_ACCESS",
                        m_cellBarred ? 1 : 0);
                    BTSRef.RR.SI4.Commit(
                        "CELL_BARR_ACCESS",
                        m_cellBarred ? 1 : 0);
                    // Access classes 00 to 15 are written in SI1 to SI4, except class 10. "D2"
                    // pads the class number, so 5 becomes "AC_C05".
                    for (int cID = 0; cID < 16; cID++)
                    {
                        if (cID != 10)
                        {
                            // Access class 10 is left unchanged
                            BTSRef.RR.SI1.Commit(
                                "AC_C" + cID.ToString("D2"),
                                m_cellBarred ? 1 : 0);
                            BTSRef.RR.SI2.Commit(
                                "AC_C" + cID.ToString("D2"),
                                m_cellBarred ? 1 : 0);
                            BTSRef.RR.SI3.Commit(
                                "AC_C" + cID.ToString("D2"),
                                m_cellBarred ? 1 : 0);
                            BTSRef.RR.SI4.Commit(
                                "AC_C" + cID.ToString("D2"),
                                m_cellBarred ? 1 : 0);
                        }
                    }
                    // The flag is cleared only after every write succeeds. An exception leaves the
                    // change pending, so the next Commit retries it.
                    m_cellBarred_IsDirty = false;
                    retCode = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as DLSError with the inner message appended directly
                // after the step name, with no separator.
                throw new DLSError("Error occurred during UMTS.GSM.Cell.RR.BarredState" + ex.Message);
            }
            return retCode;
        }


        /// <summary>
        /// This method commits the settings to the instruments in the selected platform. Use this method to 
        /// configure and apply the settings to the instruments in the selected platform.
        /// Note: Only the settings that have been changed and are pending commit are applied by this method.
        /// </summary>
        public DLSResultEnum Commit(bool cellBarred)
        {
            // Goes through the property, so passing the value that is already stored sends nothing
            // and returns DLS_ERROR.
            CellBarredState = cellBarred;
            return Commit();
        }
    }
}
