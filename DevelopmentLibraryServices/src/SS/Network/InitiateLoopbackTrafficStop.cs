/*
 * Stops IMS loopback traffic on the network emulator: callers set the softclient address, port and
 * protocol through the properties, then Invoke passes them to the first IMS service of the
 * emulator's network API.
 */
using System;
using AirAccessHSLib;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;
namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Stops IMS VoIP call loopback traffic
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class InitiateLoopbackTrafficStop
        : BaseActionStep
    {
        #region Constructor
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The Network Class Instance</param>
        public InitiateLoopbackTrafficStop(Network instance)
        {
            // Invoke reaches the selected platform's instruments through this reference, so a null
            // instance fails only later, inside Invoke, where the error is rethrown as
            // DLSException.
            NetworkRef = instance;
            InitializeVars();
        }
        #endregion Constructor

        #region privates
        /// <summary>
        /// Not serialized with the step, so a deserialized instance has no network reference and
        /// Invoke fails until one is assigned.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef = null;
        private string m_SoftclientAddress;
        private string m_SoftclientPort;
        private string m_Protocol;
        #endregion privates

        #region properties
        /// <summary>
        /// Streaming protocol type
        /// </summary>
        public string Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }
        /// <summary>
        /// Softclient port
        /// </summary>
        public string SoftclientPort
        {
            get { return m_SoftclientPort; }
            set { m_SoftclientPort = value; }
        }
        /// <summary>
        /// Softclient IP address
        /// </summary>
        public string SoftclientAddress
        {
            get { return m_SoftclientAddress; }
            set { m_SoftclientAddress = value; }
        }
        #endregion properties

        #region methods

        /// <summary>
        /// All three values start as empty strings and are passed to StopLoopbackTraffic unchanged
        /// if never set; nothing here validates them.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SoftclientAddress = "";
            m_SoftclientPort = "";
            m_Protocol = "";
        }


        #endregion methods

        #region CALLABLEMETHODS
        /// <summary>
        /// Stops the loopback traffic on the first IMS service
        /// </summary>
        /// <returns>DLS_SUCCESS when the traffic was stopped</returns>
        public override DLSResultEnum Invoke()
        {
            // Every failure path throws, so Invoke never actually returns DLS_ERROR.
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            try
            {
                // The cast assumes the E2010 instrument entry is a CeAirAccess; a missing or
                // differently typed entry throws here.
                eAirAccessAPI eAAObj = (((CeAirAccess)(NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj);
                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].StopLoopbackTraffic");
                // Only IMS service index 0 is addressed, whatever other services exist.
                eAAObj.Network.IMSService[0].StopLoopbackTraffic(m_SoftclientAddress, m_SoftclientPort, m_Protocol);
                _stat = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return _stat; 
        }//End Invoke
        #endregion CALLABLEMETHODS
    }
}
