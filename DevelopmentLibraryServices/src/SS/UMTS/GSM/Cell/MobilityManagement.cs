/*
 * Holds one GSM cell's location area code, routing area code, MCC and MNC, and writes them to the
 * matching BTS on the network emulator. Each setter stores its value and raises that field's dirty
 * flag. Construction sets defaults and marks all four fields dirty, so the first Commit writes
 * every one of them. Commit writes only the flagged fields, traces each write, and clears each
 * flag after its write. The four-argument Commit sets all four properties first, so it writes all
 * of them.
 */
using System;
using AirAccessHSLib;
using System.ComponentModel;


namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]

    public class MobilityManagement : BaseConfigurationStep
    {
        private int m_LAC;
        private bool m_LAC_IsDirty;

        public int LAC
        {
            get { return m_LAC; }
            set { m_LAC = value; m_LAC_IsDirty = true; }
        }

        private int m_RAC;
        private bool m_RAC_IsDirty;

        public int RAC
        {
            get { return m_RAC; }
            set { m_RAC = value; m_RAC_IsDirty = true; }
        }

        private string m_MCC;
        private string m_MNC;
        private bool m_MCC_IsDirty;
        private bool m_MNC_IsDirty;

        public string MCC
        {
            get
            {
                return m_MCC;
            }
            set
            {
                m_MCC = value;
                m_MCC_IsDirty = true;
            }
        }

        public string MNC
        {
            get
            {
                return m_MNC;
            }
            set
            {
                m_MNC = value;
                m_MNC_IsDirty = true;
            }
        }

        [NonSerialized]
        internal Cell BTSRef = null;

        public MobilityManagement(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // These defaults are marked dirty just below, so a Commit made without setting any
            // property still pushes them to the BTS.
            m_LAC = 6;
            m_RAC = 6;
            m_MCC = "001";
            m_MNC = "01";
            SetDirtyBits(true);
        }

        /// <summary>
        /// Passing true forces the next Commit to rewrite all four fields. Passing false marks the
        /// current values as already applied.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_LAC_IsDirty = DirtyBitState;
            m_RAC_IsDirty = DirtyBitState;
            m_MCC_IsDirty = DirtyBitState;
            m_MNC_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum CommitResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // The instrument handle is reached through the chain cell, GSM, UMTS, DLS. A
                // failed cast or lookup throws here and is wrapped by the catch below.
                AAHSWrapper AAHSWrapperRef = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                AirAccessHSLib.GERANNEBSC BSCRef = (AirAccessHSLib.GERANNEBSC)AAHSWrapperRef.GERANNEBSC;
                if (m_LAC_IsDirty)
                {
                    // The emulator's BTS collection is addressed at BTSIndex + 1, so BTSIndex 0
                    // writes BTS[1]. The trace uses the same index.
                    DLSMain.InstrumentAPITrace("set::" + "AAHS.GERANNE.BSC.BTS[" + ((BTSRef.BTSIndex) + 1).ToString() + "].lac", m_LAC);
                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)(BSCRef.BTS))[(BTSRef.BTSIndex) + 1]).lac = m_LAC;
                    // The flag is cleared only after the write returns. If a later field's write
                    // throws, that field stays dirty and the next Commit retries it, while fields
                    // already written keep their cleared flags.
                    m_LAC_IsDirty = false;
                }
                if (m_RAC_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("set::" + "AAHS.GERANNE.BSC.BTS[" + ((BTSRef.BTSIndex) + 1).ToString() + "].rac", m_RAC);
                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)(BSCRef.BTS))[(BTSRef.BTSIndex) + 1]).RAC = m_RAC;
                    m_RAC_IsDirty = false;
                }
                if (m_MCC_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("set::" + "AAHS.GERANNE.BSC.BTS[" + ((BTSRef.BTSIndex) + 1).ToString() + "].mcc", m_MCC);
                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)(BSCRef.BTS))[(BTSRef.BTSIndex) + 1]).mcc = m_MCC;
                    m_MCC_IsDirty = false;
                }
                if (m_MNC_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("set::" + "AAHS.GERANNE.BSC.BTS[" + ((BTSRef.BTSIndex) + 1).ToString() + "].mnc", m_MNC);
                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)(BSCRef.BTS))[(BTSRef.BTSIndex) + 1]).mnc = m_MNC;
                    m_MNC_IsDirty = false;
                }
                CommitResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Every failure is rethrown with the original exception attached, so this method
                // either returns DLS_SUCCESS or throws.
                throw new DLSError("Error in configuring GSM NAS parameter", ex, new object[0]);
            }
            return CommitResult;
        }

        public DLSResultEnum Commit(int LAC, int RAC, string MCC, string MNC)
        {
            // The properties are set rather than the fields, so each dirty flag is raised and
            // Commit writes all four values.
            this.LAC = LAC;
            this.RAC = RAC;
            this.MCC = MCC;
            this.MNC = MNC;
            return Commit();
        }
    }
}
