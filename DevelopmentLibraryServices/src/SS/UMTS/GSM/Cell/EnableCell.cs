/*
 * Switches a GSM cell's transmitter through the instrument handle returned by the platform. Enable
 * records the wanted state and marks it dirty. Commit acts only when dirty: it maps the flag to a
 * transmit state, sends it to the instrument's BTS entry, then polls until the instrument reports
 * that state or the wait runs out. ConfigureCellTRXMode is the same step under a browsable,
 * COM-visible name.
 */
namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using AirAccessHSLib;

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class EnableCell : BaseConfigurationStep
    {
        public enum CellTxState
        {
            GERAN_CELL_TX_OFF = 0,
            GERAN_CELL_TX_DL_ONLY = 1,
            GERAN_CELL_TX_UL_DL = 2,
            GERAN_CELL_TX_TRANSITION = 3,
        }

        private bool m_CellTrxEnable;
        private bool m_CellTrxEnable_IsDirty;

        public bool Enable
        {
            get { return m_CellTrxEnable; }
            set
            {
                this.m_CellTrxEnable = value;
                m_CellTrxEnable_IsDirty = true;
            }
        }

        [NonSerialized()]
        internal Cell BTSRef = null;

        public EnableCell(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Defaults to enabled and dirty, so the first Commit sends a transmit state even if Enable
        /// was never set.
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_CellTrxEnable = true;
            this.SetDirtyBits(true);
        }

        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            this.m_CellTrxEnable_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Returns DLS_SUCCESS after a confirmed change and DLS_ERROR when nothing was dirty. Every
        /// failure, including the timeout, is rethrown as DLSError.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retValue = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper sniffer = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.GERANNEBSC pNENAHDRBSCLib = (AirAccessHSLib.GERANNEBSC)sniffer.GERANNEBSC;

                CellTxState state = CellTxState.GERAN_CELL_TX_DL_ONLY;

                if (this.m_CellTrxEnable_IsDirty == true)
                {
                    // An enabled full cell gets uplink and downlink, any other enabled cell gets
                    // downlink only, and a disabled cell is switched off.
                    if (this.m_CellTrxEnable == true)
                    {
                        if (BTSRef.IsFullCell == true)
                        {
                            state = CellTxState.GERAN_CELL_TX_UL_DL;
                        }
                        else
                        {
                            state = CellTxState.GERAN_CELL_TX_DL_ONLY;
                        }
                    }
                    else
                    {
                        state = CellTxState.GERAN_CELL_TX_OFF;
                    }

                    // BOP puts the text and the state into the logged argument list. The
                    // instrument's BTS entry is BTSIndex + 1, so index 0 addresses BTS[1].
                    DLSLogging.Trace(DLSLogging.BOP, "AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1) + "].SetGSMCellTrxStatus", state);
                    pNENAHDRBSCLib.BTS[BTSRef.BTSIndex + 1].SetGSMCellTrxStatus(state);
                    System.Threading.Thread.Sleep(2000);

                    // wait until the transition is complete
                    //
                    CellTxState observedstate;

                    observedstate = (CellTxState)pNENAHDRBSCLib.BTS[BTSRef.BTSIndex + 1].GetGSMCellTrxStatus();
                    // After the fixed 2000 ms pause, the state is polled every 500 ms against a
                    // 5000 ms budget. That allows at most ten polls, about 7 seconds in all.
                    int wait = 5000;

                    while (wait > 0 && observedstate != state)
                    {
                        System.Threading.Thread.Sleep(500);
                        wait -= 500;

                        DLSLogging.Trace(DLSLogging.BOP, "AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1) + "].GetGSMCellTrxStatus");
                        observedstate = (CellTxState)pNENAHDRBSCLib.BTS[BTSRef.BTSIndex + 1].GetGSMCellTrxStatus();
                    }

                    // The budget is used up at this point; the exception is wrapped by the catch
                    // below.
                    if (wait <= 0)
                    {
                        throw new Exception("Timeout occurred waiting for Cell Trx transition");
                    }

                    retValue = DLSResultEnum.DLS_SUCCESS;
                    // Clearing the flag makes a repeated Commit without a new Enable value return
                    // DLS_ERROR without contacting the instrument.
                    m_CellTrxEnable_IsDirty = false;
                }
            }
            catch (Exception ee)
            {
                throw new DLSError("Error in changing the cell Tx status", ee);
            }

            return (retValue);
        }

        /// <summary>
        /// Sets Enable before committing, so the dirty flag is always set.
        /// </summary>
        public DLSResultEnum Commit(Boolean GSMCellTrxEnable)
        {
            Enable = GSMCellTrxEnable;
            return (Commit());
        }
    }

    [Serializable()]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureCellTRXMode : EnableCell
    {
        public ConfigureCellTRXMode(Cell instance)
            : base(instance)
        {
            this.BTSRef = instance;
        }
    }
}
