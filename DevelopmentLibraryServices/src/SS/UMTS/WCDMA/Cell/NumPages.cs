/*
 * Holds the number of PCH pages and sends it to the emulator's RNC through SetNumPages. The value
 * starts at one page and is dirty from construction. Commit sends it only when dirty and then
 * clears the flag. The property rejects UNKNOWN, and the single-argument Commit assigns through
 * the property before committing. ConfigureNumPages is the COM-visible subclass.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable()] 
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class NumPages : BaseConfigurationStep
    {
        [NonSerialized()]
        internal Cell CellRef = null;

        /// <summary>
        /// The integer value of the chosen member is passed as the page count. NUM_PAGE_UNKNOWN (0)
        /// is only a marker for an unset value.
        /// </summary>
        public enum NumPagesPCHEnum : int
        {
            NUM_PAGE_UNKNOWN = 0,
            NUM_PAGE_1 = 1,
            NUM_PAGE_2 = 2,
            NUM_PAGE_3 = 3,
            NUM_PAGE_4 = 4,
            NUM_PAGE_5 = 5,
        }

        /// <summary>
        /// The constructor replaces this initial value with NUM_PAGE_1 through InitializeVars.
        /// </summary>
        private NumPagesPCHEnum m_numPages = NumPagesPCHEnum.NUM_PAGE_UNKNOWN;
        private bool m_numPages_IsDirty;

        public NumPagesPCHEnum NumPCHPages
        {
            get
            {
                if (m_numPages == NumPagesPCHEnum.NUM_PAGE_UNKNOWN)
                    throw new Exception("Number of Pages is unknown. Attempt to \"get\" the variable before \"set\"");
                return m_numPages;
            }
            set
            {
                // Only UNKNOWN is rejected. Any other integer cast to this enum is stored and sent
                // as it is.
                if (value == NumPagesPCHEnum.NUM_PAGE_UNKNOWN)
                    throw new Exception("Number of Pages can't be set to UNKNOWN.");
                m_numPages = value;
                m_numPages_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            // The dirty flag is left alone here; the constructor sets it.
            m_numPages = NumPagesPCHEnum.NUM_PAGE_1;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_numPages_IsDirty = DirtyBitState;
        }
        public NumPages(Cell instance)
        {
            this.CellRef = instance;
            InitializeVars();
            // Dirty from construction, so the first Commit sends the default of one page.
            SetDirtyBits(true);
        }

        /// <summary>
        /// retVal starts as DLS_SUCCESS and is never set to anything else, so failures appear only
        /// as a thrown DLSError.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;
            try
            {
                object instrumenthandle = CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AAHSWrapper aahsObj = (AAHSWrapper)instrumenthandle;
                AirAccessHSLib.AirAccessHSRNCAPI m_RNCObj = (AirAccessHSLib.AirAccessHSRNCAPI)aahsObj.RNC;

                // When nothing is dirty, no call is made and Commit returns DLS_SUCCESS.
                if (m_numPages_IsDirty)
                {
                    // The trace always names RNC[1]. The call goes to the RNC object with no cell
                    // index, so CellRef is used only to find the instrument.
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NumPages", (int)m_numPages);
                    ((AirAccessHSLib.IAirAccessHSRNCAPI)m_RNCObj).SetNumPages((int)m_numPages);
                    // Cleared only after SetNumPages returns, so a failed call is tried again on
                    // the next Commit.
                    m_numPages_IsDirty = false;

                    retVal = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception eX)
            {
                // The message is appended directly after the class name, with no separator.
                throw new DLSError("Error occurred during UMTS.WCDMA.Cell.NumPages" + eX.Message );
            }

            return retVal;
        }

        /// <summary>
        /// The setter runs outside Commit's try block, so UNKNOWN throws a plain Exception before
        /// any instrument access.
        /// </summary>
        public DLSResultEnum Commit(NumPagesPCHEnum numPages)
        {
            NumPCHPages = numPages;
            return Commit();
        }
    }

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureNumPages : NumPages
    {
        public ConfigureNumPages(Cell instance)
            : base(instance)
        {
            this.CellRef = instance;
        }
    }
}
