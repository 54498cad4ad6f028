/*
 * Hands the active call over to a chosen target cell on the network emulator. Invoke first checks
 * that a suitable call exists: a 3G call for most types, a GSM call for inter-RAT. It then maps
 * the target cell number to a NodeB and cell position and asks that cell to join the handover. For
 * the hard handover with an alternate PS RAB, it configures the alternate RAB before the request
 * and applies it afterwards. The parameterised Invoke overloads store their arguments in the
 * fields and then run the same path.
 */
using System;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;

using LoggingFactory;
using Convert = System.Convert;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    class PerformHandover : BaseActionStep
    {
        [NonSerialized]
        private Cell CellRef;

        private Int32 m_TargetCell;
        internal Int32 TargetCellNum
        {
            get { return m_TargetCell; }
            set { m_TargetCell = value; }
        }

        #region PropertyHandOverType

        /// <summary>
        /// The getter is private, so the type can be set from outside but read only inside this
        /// class.
        /// </summary>
        private EHANDOVER_TYPE m_HandOverType;
        internal EHANDOVER_TYPE HandOverType
        {
            private get { return m_HandOverType; }
            set
            {
                m_HandOverType = value;
            }
        }

        #endregion

        #region PropertyDataRate

        private DATA_RATE_ENUM m_DataRate;
        internal DATA_RATE_ENUM DataRate
        {
            get { return m_DataRate; }
            set { m_DataRate = value; }
        }

        #endregion 

        //constructor for instantiating parent instances
        public PerformHandover(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_TargetCell = 1;
            m_HandOverType = EHANDOVER_TYPE.AAHS_SOFTER_HANDOVER;
            m_DataRate = DATA_RATE_ENUM.DATA_RATE_64K;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            // No internal params
        }

        /// <summary>
        /// Values are cast by number to AAHS_HANDOVER_TYPE_ENUM in Invoke, so member order here
        /// fixes the value sent: softer handover is 0 and RLC re-establishment is 7.
        /// </summary>
        internal enum EHANDOVER_TYPE
        {
            AAHS_SOFTER_HANDOVER,
            AAHS_SOFT_HANDOVER,
            AAHS_HARD_HANDOVER,
            AAHS_HSDPA_HANDOVER_ASU,
            AAHS_HSDPA_HANDOVER_PCR,
            AAHS_IRAT_HANDOVER, 
            AAHS_HARD_HANDOVER_ALT_PS_RAB,
            AAHS_HARD_HANDOVER_RLC_REESTABLISHMENT,
        }

        internal enum DATA_RATE_ENUM
        {
            /// <summary>
            /// The explicit numbers carry through the cast to PSRABParameters.DL_DATA_RATE_ENUM:
            /// 64K is 0x11, 128K 0x12, 384K 0x14 and HSDPA 0x15.
            /// </summary>
            DATA_RATE_64K = 0x11,
            DATA_RATE_128K,
            DATA_RATE_384K = 0x14,
            DATA_RATE_HSDPA
        }


        public DLSResultEnum Invoke(int TargetCell, EHANDOVER_TYPE HandOverType)
        {
            TargetCellNum = TargetCell;
            this.HandOverType = HandOverType;
            return Invoke();
        }

        public DLSResultEnum Invoke(int TargetCell, EHANDOVER_TYPE HandOverType, DATA_RATE_ENUM DataRate)
        {
            TargetCellNum = TargetCell;
            this.HandOverType = HandOverType;
            this.DataRate = DataRate;
            return Invoke();
        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum ReturnResult = DLSResultEnum.DLS_ERROR;
            try
            {
                if (HandOverType != EHANDOVER_TYPE.AAHS_IRAT_HANDOVER)
                {
                    CellRef.WCDMARef.CallState.Query();
                    // An active 3G voice call is enough; otherwise a data call must be active and
                    // not idle.
                    if (!CellRef.WCDMARef.CallState.VoiceCallActive && (!CellRef.WCDMARef.CallState.DataCallActive || CellRef.WCDMARef.CallState.DataCallIdle))
                        throw new DLSError("No Active 3G Call found for HandOver to take place.");
                }
                else
                {
                    // Check for 2G call
                    CellRef.WCDMARef.UMTSRef.GSM.CallState.Query();
                    if (!CellRef.WCDMARef.UMTSRef.GSM.CallState.VoiceCallActive && !CellRef.WCDMARef.UMTSRef.GSM.CallState.DataCallActive)
                        throw new DLSError("No Active GSM Call found for InterRAT HandOver to take place.");
                }

                AAHSWrapper AAHS =
                    (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSNodeBCollectionClass NodeB = (AirAccessHSNodeBCollectionClass)AAHS.NodeB;

                // Two cells per NodeB, with both indexes 1-based: target 3 gives NodeB 3/2+1 = 2
                // and cell 3%2+1 = 2, while target 2 gives NodeB 2 and cell 1.
                Int32 NodeBIndex = m_TargetCell / 2 + 1;
                Int32 CellIndex = m_TargetCell % 2 + 1;
                AirAccessHSNodeBAPIClass NodeBAPI = (AirAccessHSNodeBAPIClass)NodeB[NodeBIndex];
                AirAccessHSCellAPIClass CellAPI = (AirAccessHSCellAPIClass)NodeBAPI.Cell[CellIndex];

                if (m_HandOverType == EHANDOVER_TYPE.AAHS_HARD_HANDOVER_ALT_PS_RAB)
                {
                    // The uplink rate comes from the cell's current PS RAB settings and the
                    // downlink rate from DataRate; DataRate only matters for this handover type.
                    CellRef.WCDMARef.AlternatePSRABRef.ConfigureAlternateRAB(CellRef.RRC.PSRABParameters.ULDataRate,
                                                                             (PSRABParameters.DL_DATA_RATE_ENUM)this.DataRate);
                }
                
                DLSLogging.Trace("AirAccessHSLib.AirAccessHSCellAPIClass.AddCellToHandover", "HandOver type is " + m_HandOverType, "Target Cell is " + m_TargetCell);
                CellAPI.AddCellToHandover((AAHS_HANDOVER_TYPE_ENUM)m_HandOverType);

                if (m_HandOverType == EHANDOVER_TYPE.AAHS_HARD_HANDOVER_ALT_PS_RAB)
                {
                    CellRef.WCDMARef.AlternatePSRABRef.setAlternateRAB();
                }
                
                ReturnResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The "no active call" DLSErrors thrown above are caught here too and come back
                // wrapped inside this one, so Invoke either returns DLS_SUCCESS or throws.
                throw new DLSError("Error occurred while invoking PerformHandOver", e);
            }
            return ReturnResult;
        }
    }


}
