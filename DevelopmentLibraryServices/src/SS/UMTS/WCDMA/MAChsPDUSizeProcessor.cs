/*
 * Sends a MAC-hs SDU size to the network emulator's RNC for UE categories 1 through 14. The
 * MACdPDUSize setter stores a value and marks it dirty. Commit gets the instrument handle from the
 * platform and takes the RNC API from it. Only when the value is dirty does Commit send anything:
 * either the chosen enum value for every category, or, for the Auto value, a size that depends on
 * the category. Commit(value) sets the value and commits it in one call, and any failure reaches
 * the caller as a DLSError.
 */
#region NameSpaces
using System;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
#endregion

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    internal class MAChsPDUSizeProcessor : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so it must be set by the constructor before Commit, which goes through
        /// it to reach the platform and instrument.
        /// </summary>
        [NonSerialized]
        internal WCDMA WCDMARef = null;
        private ConfigureTBSSelectionMethod.MACdPDUSizesEnum m_MACdPDUSize;
        /// <summary>
        /// Commit makes no instrument calls while this is false.
        /// </summary>
        private bool m_PDUSize_IsDirty = false;

        /// <summary>
        /// Highest category number sent. The loops start at 1, so 14 categories are written on each
        /// send.
        /// </summary>
        private int m_Total_UECategory = 14;
        /// <summary>
        /// Holds the size picked for the most recent category in the Auto loop. It is written to
        /// the trace together with the enum value.
        /// </summary>
        private int m_MACdPDUSize_Auto = 0;

        #region Properties

        public ConfigureTBSSelectionMethod.MACdPDUSizesEnum MACdPDUSize
        {
            // Marks the value dirty even when the same value is assigned again, so the next Commit
            // sends it again.
            set
            {
                m_MACdPDUSize = value;
                m_PDUSize_IsDirty = true;
            }
            get
            {
                return m_MACdPDUSize;
            }
        }
        #endregion

        public MAChsPDUSizeProcessor(WCDMA instance)
        {
            this.WCDMARef = instance;
            this.InitializeVars();
        }
        #region Methods
        protected override void InitializeVars()
        {
        }
        /// <summary>
        /// Lets a caller force or suppress the next send without changing the stored size.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_PDUSize_IsDirty = DirtyBitState;
        }

        #endregion Methods
        #region CommitStepImplementation
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            try
            {
                // The handle is fetched on every Commit, even when nothing is dirty. A failed
                // lookup or cast is caught below and rethrown as DLSError.
                AAHSWrapper AA = (AAHSWrapper)this.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)AA.RNC;

                if (this.m_PDUSize_IsDirty == true)
                {
                    // For an explicit size, the enum member's underlying integer is the size sent
                    // to every category.
                    if (m_MACdPDUSize != ConfigureTBSSelectionMethod.MACdPDUSizesEnum.MAChs_PDU_Size_Auto)
                    {
                        for (int i = 1; i <= m_Total_UECategory; i++)
                        {
                            DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize);
                            AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, (int)m_MACdPDUSize);
                        }
                    }
                    else if (m_MACdPDUSize == ConfigureTBSSelectionMethod.MACdPDUSizesEnum.MAChs_PDU_Size_Auto)
                    {
                        for (int i = 1; i <= m_Total_UECategory; i++)
                        {
                            // Size table: categories 1–6, 11 and 12 get 336; 7 and 8 get 656; 9
                            // gets 976; 10 gets 1296; the rest (13 and 14) get 1496. For example,
                            // i = 9 sends 976.
                            if ((i >= 1 && i <= 6) || i == 11 || i == 12)
                            {
                                m_MACdPDUSize_Auto = 336;
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize, m_MACdPDUSize_Auto);
                                AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, m_MACdPDUSize_Auto);
                            }
                            else if (i == 7 || i == 8)
                            {
                                m_MACdPDUSize_Auto = 656;
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize, m_MACdPDUSize_Auto);
                                AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, m_MACdPDUSize_Auto);
                            }
                            else if (i == 9)
                            {
                                m_MACdPDUSize_Auto = 976;
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize, m_MACdPDUSize_Auto);
                                AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, m_MACdPDUSize_Auto);
                            }
                            else if (i == 10)
                            {
                                m_MACdPDUSize_Auto = 1296;
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize, m_MACdPDUSize_Auto);
                                AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, m_MACdPDUSize_Auto);
                            }
                            else
                            {
                                m_MACdPDUSize_Auto = 1496;
                                DLSLogging.InstrumentTrace("AAHS.CN.RNC[1].SetMAChsSDUSize", i, m_MACdPDUSize, m_MACdPDUSize_Auto);
                                AAHSRNC.SetMAChsSDUSize((AAHS_UE_CATEGORY_ENUM)i, m_MACdPDUSize_Auto);
                            }
                        }
                        // Clears the dirty flag, so a second Commit with no new assignment sends
                        // nothing.
                        this.m_PDUSize_IsDirty = false;
                    }
                }
                // Success is also returned when nothing was dirty and no call was made to the RNC.
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every exception is wrapped with the original as the inner exception. Because of
                // this, the DLS_ERROR starting value is never returned.
                throw new DLSError("Error occurred when committing the MACdPDU Size", e);
            }
            return retVal;
        }
        #endregion CommitStepImplementation
        #region Methods
        /// <summary>
        /// Assigns through the property rather than the field, so the value is marked dirty and is
        /// sent even if it has not changed.
        /// </summary>
        public DLSResultEnum Commit(ConfigureTBSSelectionMethod.MACdPDUSizesEnum MACdPDUSize)
        {
            this.MACdPDUSize = MACdPDUSize;
            return this.Commit();
        }
        #endregion Methods
    }
}
