using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccessInterfaces;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// 	 The action step defines that, for a specific IMS server, which protocol is 
    ///  loopback, and to which softphone IP Address and port the traffic is 
    ///  loopbacked.
    /// 
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Serializable]
    public class InitiateLoopbackTrafficStart : BaseActionStep
    {
        /// <summary>
        /// The network reference is excluded from serialization and is null after deserialization
        /// until reassigned.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        #region private variables
        /// <summary>
        /// specify the to-be-loopbacked softphone's IP address. 
        /// 2008.07.11 add
        /// </summary>
        private string m_SoftclientAddress;
        /// <summary>
        /// Specify the to-be-loopbacked softphone's port number. 
        /// 2008.07.11 add
        /// </summary>
        private string m_SoftclientPort;
        /// <summary>
        /// Specify the signaling message transport protocol of the loopbacking action.
        /// 2008.07.11 add
        /// </summary>
        private string m_Protocol;
        #endregion private variables
        #region public properties
		 /// <summary>
        /// Specifes the protocol transport protocol for this call 
		///
		/// </summary>
        public string Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; }
        }

        /// <summary>
        /// Specifies the softclient's port number.
        /// </summary>
        public string SoftclientPort
        {
            get { return m_SoftclientPort; }
            set { m_SoftclientPort = value; }
        }

        /// <summary>
        /// Specifies the softclient's IP address.
        /// </summary>
        public string SoftclientAddress
        {
            get { return m_SoftclientAddress; }
            set { m_SoftclientAddress = value; }
        }
        #endregion public properties
        #region underscore protected functions

        /// <summary>
        /// Initialize the class memeber with default values
        /// </summary>
        protected override void InitializeVars()
        {
            // Empty strings, not null, are the defaults sent to the instrument when no value is
            // set.
            m_SoftclientAddress = "";
            m_SoftclientPort = "";
            m_Protocol = "";
        }
        #endregion undersoce protected functions
        #region public functions

        /// <summary>
        /// InitiateLoopbackTrafficStart constructor 
        /// </summary>
        public InitiateLoopbackTrafficStart(Network instance) 
        {
            NetworkRef = instance;
         
            InitializeVars();
        }

        /// <summary>
        /// 2008.07.21 add, used to invoke the corresponding API to finish the action.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // This cast throws InvalidCastException if the selected platform's emulator entry
                // is not a CeAirAccess; it is caught below and rethrown as a DLSException.
                eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // The trace names only the call, not the address, port or protocol values.
                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].StartLoopbackTraffic");

                // Always the first IMS service, whatever server the owning IMS object was built
                // for.
                eAA.Network.IMSService[0].StartLoopbackTraffic(m_SoftclientAddress, m_SoftclientPort, m_Protocol);

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception theEx)
            {
                // Every failure is rethrown wrapped, so the DLS_ERROR value set above is never
                // actually returned.
                throw new DLSException(theEx);
            }
            return result;
        }
        #endregion public functions
     }
}
