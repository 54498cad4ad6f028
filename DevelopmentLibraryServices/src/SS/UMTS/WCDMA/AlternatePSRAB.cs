using System;
using AirAccessHSLib;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The PS RAB a hard handover with alternate PS RAB switches to (WCDMA.AlternatePSRABRef).
    /// Written from its callers (PerformHandover, DLSUtilities.ConfigureInactiveRAB): the RNC keeps
    /// two PS RAB entries; ConfigureAlternateRAB sets the one not in use, and setAlternateRAB, once
    /// the handover is made, takes it into use. ULDataRate/DLDataRate are the rates in use.
    /// </summary>
    [Serializable]
    public class AlternatePSRAB
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        private AAHS_RAB_ENTRY_ENUM m_ActiveEntry = AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_1;
        private PSRABParameters.UL_DATA_RATE_ENUM m_ULDataRate = PSRABParameters.UL_DATA_RATE_ENUM.UL_DATA_RATE_64K;
        private PSRABParameters.DL_DATA_RATE_ENUM m_DLDataRate = PSRABParameters.DL_DATA_RATE_ENUM.DL_DATA_RATE_384K;
        private PSRABParameters.UL_DATA_RATE_ENUM m_AlternateULDataRate;
        private PSRABParameters.DL_DATA_RATE_ENUM m_AlternateDLDataRate;

        public AlternatePSRAB(WCDMA instance)
        {
            WCDMARef = instance;
        }

        public PSRABParameters.UL_DATA_RATE_ENUM ULDataRate { get { return m_ULDataRate; } }
        public PSRABParameters.DL_DATA_RATE_ENUM DLDataRate { get { return m_DLDataRate; } }

        private AAHS_RAB_ENTRY_ENUM AlternateEntry
        {
            get { return m_ActiveEntry == AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_1 ? AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_2 : AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_1; }
        }

        /// <summary>Sets the rates of the PS RAB entry not in use on the RNC.</summary>
        public void ConfigureAlternateRAB(PSRABParameters.UL_DATA_RATE_ENUM ULDataRate, PSRABParameters.DL_DATA_RATE_ENUM DLDataRate)
        {
            AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
            DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetRABEntryParams", AlternateEntry, AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND, AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK, ULDataRate, DLDataRate);
            AAHSRNC.SetRABEntryParams(AlternateEntry, AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND,
                AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK, ULDataRate, DLDataRate);
            m_AlternateULDataRate = ULDataRate;
            m_AlternateDLDataRate = DLDataRate;
        }

        /// <summary>Takes the alternate PS RAB into use (after the handover that switched to it).</summary>
        public void setAlternateRAB()
        {
            m_ActiveEntry = AlternateEntry;
            m_ULDataRate = m_AlternateULDataRate;
            m_DLDataRate = m_AlternateDLDataRate;
        }
    }
}
