/*
 * Commits one BTS's on/off state to the network emulator. Writing Enabled marks it dirty, and
 * Commit pushes it to the instrument only when it is dirty and DLS is not in validation mode. On
 * the B series it goes through the E2010's eAirAccess CDMA tree; on other platforms it goes
 * through the SR3452 handle. ConfigureCell is the same step exposed to COM and editors.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    /// <summary>
    /// Turns one BTS (cell) on or off on the network emulator: the E2010 through eAirAccess on
    /// the B series, the SR3452 otherwise.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EnableCell : BaseConfigurationStep
    {
        [NonSerialized]
        private BTS BTSRef = null;
        private bool m_Enabled;
        /// <summary>
        /// Set by every Enabled write and by InitializeVars, and cleared only after the instrument
        /// call succeeds, so a failed Commit retries the value next time.
        /// </summary>
        private bool m_Enabled_IsDirty;

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; m_Enabled_IsDirty = true; }
        }

        public EnableCell(BTS instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // A new step starts enabled and dirty, so its first real Commit sends Enabled = true.
            m_Enabled = true;
            m_Enabled_IsDirty = true;
        }

        public override DLSResultEnum Commit()
        {
            DLSMain DLSRef = BTSRef.BSCRef.C2KRef.DLSRef;
            // In validation mode nothing is sent and the dirty flag stays set.
            if (!m_Enabled_IsDirty || DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return DLSResultEnum.DLS_SUCCESS;
            try
            {
                Miroria.AirAccessLib30.IAABTS bts;
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    // DLS indices are zero-based and AirAccess collections one-based, e.g.
                    // BSCIndex 0 and BTSIndex 1 address BSC[1].BTS[2].
                    bts = (Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1]).BTS[BTSRef.BTSIndex + 1];
                }
                else
                {
                    Miroria.AirAccessLib30.IAirAccessAPI AAObj = (Miroria.AirAccessLib30.IAirAccessAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    bts = (Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABSC)AAObj.BSC[BTSRef.BSCRef.BSCIndex + 1]).BTS[BTSRef.BTSIndex + 1];
                }
                DLSMain.InstrumentAPITrace("Set::CDMA.BSC[" + (BTSRef.BSCRef.BSCIndex + 1) + "].BTS[" + (BTSRef.BTSIndex + 1) + "].Enabled", new object[] { m_Enabled });
                bts.Enabled = m_Enabled;
                m_Enabled_IsDirty = false;
            }
            catch (Exception excep)
            { throw new Exception("Exception while enabling CDMA BTS " + excep); }
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Because the setter marks the value dirty, this always sends it unless in validation
        /// mode.
        /// </summary>
        public DLSResultEnum Commit(bool Enabled)
        {
            this.Enabled = Enabled;
            return Commit();
        }
    }

    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureCell : EnableCell
    {
        /// <summary>
        /// Adds no behaviour of its own.
        /// </summary>
        public ConfigureCell(BTS instance) : base(instance)
        {
        }
    }
}
