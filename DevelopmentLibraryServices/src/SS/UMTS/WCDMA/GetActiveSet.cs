/*
 * Reads the UE's WCDMA active set from the network emulator as a bitmask and, on request, whether
 * one chosen cell is in it. Query clears Synced, fetches the mask and sets Synced again on
 * success; Error reports the inverse of Synced. A target cell is checked only when
 * TargetCellInActiveSet was assigned since the last check, and the check flag is then cleared. In
 * validation mode, Query skips the instrument and derives a simulated result from the WCDMA and
 * LTE settings.
 */
using System;
using LoggingFactory;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ActiveSet : BaseQueryStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;
        /// <summary>
        /// Numbered from 1; the number n selects bit n-1 of the active set mask.
        /// </summary>
        public enum TARGETCELL_ENUM
        {
            Cell1 = 1,
            Cell2,
            Cell3,
            Cell4,
            Cell5,
            Cell6
        }

        /// <summary>
        /// Bitmask from GetActiveSet, one bit per cell; it stays 0 until a Query fills it.
        /// </summary>
        int m_ActiveSet = 0;
        #region p_CurrentActiveSet
        public int CurrentActiveSet
        {
            get
            {
                // In validation mode the value is the one the simulated query set.
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return m_ActiveSet;
                else
                {
                    return m_ActiveSet;
                }
            }
        }
        #endregion

        TARGETCELL_ENUM m_TargetCell;
        #region p_TargetCellInActiveSet
        public TARGETCELL_ENUM TargetCellInActiveSet
        {
            get { return m_TargetCell; }
            set
            {
                m_TargetCell = value;
                // Arms the check for the next Query; reading IsTargetCellInActiveSet before that
                // Query returns the previous outcome.
                m_CheckForTargetCellInActiveSet = true;
            }
        }
        #endregion

        bool m_IsTargetCellInActiveSet;
        #region p_IsTargetCellInActiveSet
        public bool IsTargetCellInActiveSet
        {
            get { return m_IsTargetCellInActiveSet; }
        }
        #endregion

        /// <summary>
        /// True only between an assignment to TargetCellInActiveSet and the next real-mode Query.
        /// </summary>
        bool m_CheckForTargetCellInActiveSet;

        #region p_QueryIsAvailable
        public override bool Error
        {
            get
            {
                if (Synced)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        public ActiveSet(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_SyncTimeOut = 0;
            m_ActiveSet = 0;
            m_TargetCell = TARGETCELL_ENUM.Cell1;
            m_IsTargetCellInActiveSet = false;
            m_CheckForTargetCellInActiveSet = false;
        }
        
        public override DLSResultEnum Query()
        {
            DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
            this.Synced = false;
            try
            {
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    /* Validation mode simplified results */
                    m_ActiveSet = 0;
                    // Starts at mask 0 and unsynced. Mask 1 (cell 1 only) with Synced true is
                    // reported only when all of these hold: WCDMA cell 0 power exceeds the LTE
                    // eNodeB 0 RSTP, the data client handle is present with a data call up, and
                    // the LTE release is either marked dirty for redirect or targets UTRAN NodeB1
                    // Cell1.
                    this.Synced = false;

                    // Compare the WCDMA cell power level with the LTE reference signal power
                    if (WCDMARef.Cell[0].PHY.TxRxPower.PowerLevel > WCDMARef.UMTSRef.DLSRef.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP)
                    {
                        if (WCDMARef.UMTSRef.DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)

                            if (((Instruments.CDataClient)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).bDataCall)

                                if (WCDMARef.UMTSRef.DLSRef.SS.LTE.eNodeB[0].RRC.ReleaseRRCConnection.m_RedirectParameters_IsDirty ||
                                    WCDMARef.UMTSRef.DLSRef.SS.LTE.eNodeB[0].RRC.ReleaseRRCConnection.TargetId == DevelopmentLibraryServices.SS.LTE.eNodeB.ReleaseRRCConnection.HandoverTargetIdEnum.HandoverTarget_UTRAN_NodeB1_Cell1)
                                {
                                    m_ActiveSet = 1;
                                    this.Synced = true;
                                }
                    }
                    // Returns success even when unsynced; the target-cell check is skipped in this
                    // mode, leaving IsTargetCellInActiveSet unchanged.
                    return DLSResultEnum.DLS_SUCCESS;
                }
                // With only GERAN enabled there is no WCDMA active set to read, so the query fails
                // instead of calling the instrument.
                if (WCDMARef.UMTSRef.GetUMTSRANState() == UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED)
                {
                    throw new DLSError("Unable to retrieve WCDMA Active set when in GSM only mode!");
                }

                AAHSWrapper AAHS = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSUEAPI UE_2 = (AirAccessHSUEAPI)AAHS.UE;

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.AirAccessHSUEAPI.GetActiveSet");

                m_ActiveSet = UE_2.GetActiveSet();
                if (m_CheckForTargetCellInActiveSet == true)
                {
                    // Bit test for the target cell: Cell3 gives 2^(3-1) = 4, and a mask of 5
                    // (binary 101) has that bit set, so Cell3 counts as present while Cell2 (value
                    // 2) does not.
                    int compareValue = (int)Math.Pow(2, (double)((int)this.TargetCellInActiveSet - 1));
                    if ((m_ActiveSet & compareValue) == 0)
                    {
                        DLSLogging.Trace(" Active set is ", m_ActiveSet, " Target WCDMA Cell ", TargetCellInActiveSet, " is not present in the Active Set"); 
                        m_IsTargetCellInActiveSet = false;
                    }
                    else
                    {
                        DLSLogging.Trace(" Active set is ", m_ActiveSet, " Target WCDMA Cell ", TargetCellInActiveSet, " is present in the Active Set"); 
                        m_IsTargetCellInActiveSet = true;
                    }
                    m_CheckForTargetCellInActiveSet = false;
                }
                this.Synced = true;
                ReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Failures are rethrown wrapped, and Synced stays false, having been cleared at
                // the start.
                throw new DLSError("Error occurred during WCDMA Active Set Query", e);
            }
            
            return ReturnValue;
        }

        public DLSResultEnum Query(TARGETCELL_ENUM targetCell)
        {
            try
            {
                this.TargetCellInActiveSet = targetCell;
                // The result of Query is not inspected; this overload returns DLS_SUCCESS whenever
                // Query does not throw, and the outcome is read from IsTargetCellInActiveSet.
                this.Query();

                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSError("Error querying target Cell in Active Set", e);
            }
                
        }
    }

    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetActiveSet : ActiveSet
    {
        /// <summary>
        /// The base constructor already stores instance and runs InitializeVars; this subclass only
        /// adds the COM and designer attributes.
        /// </summary>
        public GetActiveSet(WCDMA instance)
            : base(instance)
        {
            WCDMARef = instance;
        }
    }
}
