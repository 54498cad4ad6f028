/*
 * Holds one eNodeB's CQI log settings, a file path and an enable flag, and writes them to the
 * network emulator on Commit. Setting either property marks a single dirty flag. Commit sends both
 * values only while that flag is set, and clears it before sending, so a repeated Commit with no
 * changes writes nothing. The path can be changed only while logging is disabled: callers clear
 * Enable, set FilePath, set Enable again, then Commit. Defaults are logging off, a root path and
 * nothing pending.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using DevelopmentLibraryServices.Instruments;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureCQILog : BaseConfigurationStep
    {
        private string m_FilePath;
        private bool m_Enable;
        private bool m_ConfigureCQILogDirtyBit;
        [NonSerialized]
        private eNodeB eNodeBRef = null;

        public ConfigureCQILog(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.InitializeVars();
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_ConfigureCQILogDirtyBit = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            this.m_Enable = false;
            this.m_FilePath = @"C:\";
            // Starts clean, so a Commit straight after construction sends nothing to the
            // instrument.
            this.SetDirtyBits(false);
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI m_eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                if (this.m_ConfigureCQILogDirtyBit)
                {
                    // The flag is cleared before the writes. If a write throws, the flag stays
                    // false and the next Commit does not retry.
                    this.m_ConfigureCQILogDirtyBit = false;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].CQI_Log.FilePath:,", this.m_FilePath);
                    // The eNodeB index picks the instrument's eNodeB entry. The path is written
                    // before the enable flag.
                    m_eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].CQI_Log.FilePath = this.m_FilePath;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "].CQI_Log.Enabled:,", this.m_Enable);
                    m_eAAObj.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].CQI_Log.Enabled = this.m_Enable;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.ConfigureL3LogCtrl.SetPktAccumulationCount, " + exception.Message);
                // Only the message is kept; the inner exception's type and stack trace are lost.
                throw new Exception(exception.Message);
            }
            return result;
        }

        public string FilePath
        {
            get
            {
                return this.m_FilePath;
            }
            set
            {
                // For example, with Enable true, assigning a new path throws DLSException and
                // leaves both the stored path and the dirty flag unchanged.
                if (!this.m_Enable)
                {
                    this.m_FilePath = value;
                    this.m_ConfigureCQILogDirtyBit = true;
                }
                else
                {
                    throw new DLSException("User should modify Enabled accessor to false at first.");
                }
            }
        }

        public bool Enable
        {
            get
            {
                return this.m_Enable;
            }
            set
            {
                this.m_Enable = value;
                // Marks the flag dirty even when the value is unchanged, so the next Commit
                // resends both path and flag.
                this.m_ConfigureCQILogDirtyBit = true;
            }
        }
    }
}
