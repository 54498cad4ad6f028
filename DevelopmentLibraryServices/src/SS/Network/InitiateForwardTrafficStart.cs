using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{   
     /// <action_step_class>
     /// Provides the properties and methods to start traffic forwarding on the IMS service.
     /// </action_step_class>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)] // Display this step to IntelliSense
    [Browsable(true)] // Display this Class on Library Browser.
    public class InitiateForwardTrafficStart : BaseActionStep
    {
        /// <summary>
        /// Provides the Parent Network Object Reference
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;

        /// <summary>
        /// Stores Softclient IP Address.
        /// </summary>
        string m_SoftclientAddress;

        /// <summary>
        /// Stores Softclient Port.
        /// </summary>
        string m_SoftclientPort;

        /// <summary>
        /// Stores the Protocol.
        /// </summary>
        string m_Protocol;

        /// <summary>
        /// Stores Forward IP Address.
        /// </summary>
        string m_ForwardIPAddress;

        /// <summary>
        /// Stores Forward Port.
        /// </summary>
        string m_ForwardPort;

        /// <summary>
        /// This field is never read or written in this class.
        /// </summary>
        private bool m_isStart;

        public string Protocol
        {
            get
            {
                return m_Protocol;
            }
            set
            {
                m_Protocol = value;
            }
        }
        
        public string SoftclientPort
        {
            get
            {
                return m_SoftclientPort;
            }
            set
            {
                m_SoftclientPort = value;
            }
        }
       
        public string SoftclientAddress
        {
            get
            {
                return m_SoftclientAddress;
            }
            set
            {
                m_SoftclientAddress = value;
            }
        }

        public string ForwardIPAddress
        {
            get
            {
                return m_ForwardIPAddress ;
            }
            set
            {
                m_ForwardIPAddress = value;
            }
        }
        public string ForwardPort
        {
            get
            {
                return m_ForwardPort;
            }
            set
            {
                m_ForwardPort = value;
            }
        }

        /// <summary>
        /// All settings default to empty strings and are passed as they are to the instrument. No
        /// format check happens here.
        /// </summary>
        protected override void InitializeVars()
        {

            // Initialize string variables
            m_SoftclientAddress = "";
            m_SoftclientPort = "";
            m_Protocol = "";
            m_ForwardIPAddress = "";
            // Goes through the property setter. It has the same effect as assigning m_ForwardPort
            // directly.
            ForwardPort = "";
          }

        
        /// <constructor>
        /// Constructor. Instantiates an instance of the class. 
        /// </constructor>
        /// <param name="instance">class parent instance</param>
        public InitiateForwardTrafficStart(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Reads the network emulator handle from the selected platform and starts forwarding on
        /// IMS service 0 only. The cast throws if that slot holds a different instrument type.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;
            try
            {

                eAirAccessAPI eAA;
                // Get API assembly - note: members exposed by eAirAccess.API.eAirAccessAPIClass
                eAA = ((CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // The trace label names the step, while the API actually called is
                // StartForwardTraffic.
                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].InitiateForwardTrafficStart");
                eAA.Network.IMSService[0].StartForwardTraffic(m_SoftclientAddress, m_SoftclientPort, m_Protocol, m_ForwardIPAddress, m_ForwardPort);
                retCode = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {  
                // Every failure, including a missing instrument, is wrapped in DLSException, so
                // the DLS_ERROR result is never returned.
                throw new DLSException(ex);
            }
            return retCode;
        }
    }
}
