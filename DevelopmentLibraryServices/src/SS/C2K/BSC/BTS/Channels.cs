/*
 * Reads the InFCHOnlyMode flag of one BTS live from the E2010 network emulator's eAirAccess
 * object, and keeps the last value read in a field. The instrument is reached by walking BTSRef up
 * through its BSC and C2K parents to the DLSMain platform's instrument table. Commit reports
 * DLS_SUCCESS without contacting the instrument. ConfigureChannels is the COM-visible, browsable
 * subclass and has no members of its own.
 */
namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    using System;
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.SS;

    using Miroria.AirAccessLib30;
    using BSCBTS = DevelopmentLibraryServices.SS.C2K.BSC;
    using BSCBTS_BTS = DevelopmentLibraryServices.SS.C2K.BSC.BTS;

    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class Channels : BaseConfigurationStep
    {

        /// <summary>
        /// Not serialized, so a deserialized instance has no BTS link, yet the getter needs it
        /// together with its BSCRef, C2KRef and DLSRef chain.
        /// </summary>
        [NonSerialized]
        internal BTS BTSRef = null;

        /// <summary>
        /// Co-responds to eAA.CDMA.BSC[0].BTS[0].InFCHOnlyMode
        /// </summary>
        bool m_InFCHOnlyMode = false;

        /// <summary>
        /// Accesses eAA.CDMA.BSC[0].BTS[0].InFCHOnlyMode. 
        /// Default : False, Range : True/False
        /// </summary>
        public bool InFCHOnlyMode
        {
            get
            {
                // eAirAccess.API.eAirAccessAPI ref
                eAirAccess.API.eAirAccessAPI eAAObject = ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // The trace names the same one-based indexes as the call below: BSCIndex 0 and
                // BTSIndex 0 give BSC[1].BTS[1].
                DLSMain.InstrumentAPITrace("Get::eAA.CDMA.BSC[" + (BTSRef.BSCRef.BSCIndex + 1).ToString() + "].BTS[" + (BTSRef.BTSIndex + 1).ToString() + "].InFCHOnlyMode");
                m_InFCHOnlyMode = eAAObject.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1].BTS[BTSRef.BTSIndex + 1].InFCHOnlyMode;
                return m_InFCHOnlyMode;

            }
        }

        /// <summary>
        /// Initializes the Parameters to default values
        /// </summary>
        protected override void InitializeVars()
        {
            // Resets only the cached copy; the next read of InFCHOnlyMode replaces it from the
            // instrument.
            m_InFCHOnlyMode = false;
        }

        /// <summary>
        /// Transports all configuration data to the instrument
        /// </summary>
        /// <returns>Success / Failure</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                result = DLSResultEnum.DLS_SUCCESS;
            }

            catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the original message text.
                throw new Exception(ex.Message);
            }
            return result;
        }

        public Channels(BTS instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

    }

    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class ConfigureChannels : Channels
    {
        public ConfigureChannels(BTS instance)
            : base(instance)
        {
        }

    }

}
