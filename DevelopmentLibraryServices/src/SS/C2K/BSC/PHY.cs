using System;
using DevelopmentLibraryServices.SS.C2K;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Miroria.AirAccessLib30;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    #region BSC
    /// <summary>
    /// Class object for Physical layer dimension of CDMA protocol callflow.
    /// This is a wrapper layer giving access to the cdma 81x0-Q and 8100-B series BSC Call processing implementation.
    ///
    /// For complete demonstration of how to use the DLS for BSC  Call Processing implementation class, refer to 
    /// <see cref="DevelopmentLibraryServices.SS.C2K">C2K</see> sequencer <c>C2K.C2K</c> call process demonstration methods
    /// in the DLS sequencer libraries.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PHY : BaseConfigurationStep
    {
        #region Read Only properties

        /// <value>Object reference for Configuration Step <see cref="ConfigureSCH">ConfigureSCH object reference</see></value>
        public ConfigureSCH ConfigureSCH { get { return m_ConfigSCH; } }

        /// <value>Object reference for Configuration Step <see cref="ConfigureBaseStationParameters">ConfigureBaseStationParameters object reference</see></value>
        public ConfigureBaseStationParameters ConfigureBaseStationParameters { get { return configureBaseStationParameters; } }

        /// <value>Object reference for Configuration Step <see cref="ConfigureReverseLinkPowerControl">ConfigureReverseLinkPowerControl object reference</see></value>
        public ConfigureReverseLinkPowerControl ConfigureReverseLinkPowerControl { get { return configureReverseLinkPowerControl; } }

        /// <value>Object reference for Configuration Step <see cref="ConfigureTransmitterReceiver">ConfigureTransmitterReceiver object reference</see></value>
        public ConfigureTransmitterReceiver ConfigureTransmitterReceiver { get { return configureTransmitterReceiver; } }

        #endregion Read Only properties

        [NonSerialized]
        internal BSC BSCRef = null;
        internal ConfigureSCH m_ConfigSCH = null;
        private ConfigureBaseStationParameters configureBaseStationParameters = null;
        private ConfigureReverseLinkPowerControl configureReverseLinkPowerControl = null;
        private ConfigureTransmitterReceiver configureTransmitterReceiver = null;

        internal BaseStationParameters m_Common = null;
        internal ReverseLinkPowerControl m_RevLinkPowerControl = null;
        internal EnableTransmitterReceiver m_EnableTxRx = null;

        /// <summary>
        /// Class object for Physical layer dimension of CDMA2k forward link call flow
        /// </summary>
        public PHY(BSC instance)
        {
            // The owning BSC is not serialized, so after deserialization this reference is null
            // until set again.
            BSCRef = instance;

            // Each configuration step receives the same BSC instance, so all of them act on one
            // base station.
            m_ConfigSCH = new ConfigureSCH(instance);
            configureBaseStationParameters = new ConfigureBaseStationParameters(instance);
            configureReverseLinkPowerControl = new ConfigureReverseLinkPowerControl(instance);
            configureTransmitterReceiver = new ConfigureTransmitterReceiver(instance);

            // The interface fields alias the same objects as the ConfigureX fields, so a setting
            // made through either property is seen through the other.
            m_Common = configureBaseStationParameters;
            m_RevLinkPowerControl = configureReverseLinkPowerControl;
            m_EnableTxRx = configureTransmitterReceiver;

            // Called after the steps exist so any initialization can rely on them.
            InitializeVars();
        }

        #region InterfaceVariables

        /// <summary> Returns Base Station Control Parameters object for configuring.
        /// BaseStation Parameters are Common Channel Power, Soft Handoff Mode, Soft Handoff Group,Traffic Pilot Power</summary>
        public BaseStationParameters BaseStationParameters { get { return m_Common; } }

        /// <summary>Returns Reverse Link Power Control object for configuring.
        /// Reverse Link Power Control Parameters are Target FER, Closed Loop Gain Control, Outer Loop Control, Er Min, Er Max</summary>
        public ReverseLinkPowerControl ReverseLinkPowerControl { get { return m_RevLinkPowerControl; } }

        /// <summary>Returns Enable Transmitter and receiver object for configuring.
        /// Enable Transmitter and Receiver Parameters are Physical Layer Type, Operational Mode and Traffric Channel Type</summary>
        public EnableTransmitterReceiver EnableTransmitterReceiver { get { return m_EnableTxRx; } }

        #endregion InterfaceVariables

        #region IProtocolVariablesInterface Members

        /// <summary>
        /// Function to execute configuration of variables which are dirty.
        /// </summary>
        /// <returns>Enumerated Value for success or failure.</returns>
        public override DLSResultEnum Commit()
        {

            // Starts as an error so that a failure before the assignment below never reports
            // success.
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                // The base result is overwritten below, so Commit reports success whenever the
                // base call returns without throwing.
                rc = base.Commit();

                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Any failure is rethrown with the original exception text appended, so callers
                // see an exception rather than an error code.
                throw new Exception("Exception while Configuring CDMA BSC PHY " + e);
            }
            return rc;
        }

        /// <summary>
        /// Function to initialize the Variables in class
        /// </summary>
        protected override void InitializeVars()
        {

        }

        #endregion IProtocolVariablesInterface Members

        #region SetDirtyBits Method

        /// <summary>
        /// Function to set Dirty bits for all configuration Parameters.
        /// </summary>
        /// <param name="DirtyBitState">State of dirty bit.</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        #endregion
    }

    #endregion BSC
}
