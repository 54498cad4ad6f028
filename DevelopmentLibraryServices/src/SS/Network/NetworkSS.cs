using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.ComponentModel;

using eAirAccess;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.Network
{
    //************************************************************************************************
    //************************************************************************************************
    /// <summary> This action step forces the IMS to restart its message flow file
    /// </summary> 
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class InitiateIMSMessageFlowRestart : BaseActionStep
    {
        // Class implementation
        //==========================================================================================

        // an instance of the parent object
        [NonSerialized]
        internal Network NetworkRef;

        /// <summary>
        /// This step has no parameters, so there is nothing to initialise.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        // Class Constructor
        //------------------------------------------------------------
        public InitiateIMSMessageFlowRestart(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        /// <summary> 
        /// This method forces the restart for IMS message flow 
        /// </summary> 
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                //Use this instrument for configuration of Network parameters
                Instruments.CeAirAccess AABseriesAPI = (Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI pAABSeriesAPI = AABseriesAPI.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.Network.IMSServer[0].RestartIMSMsgFlowFile");
                // Only the first IMS service instance is restarted; the trace text calls it
                // IMSServer although the member used is IMSService.
                pAABSeriesAPI.Network.IMSService[0].RestartIMSMsgFlowFile();
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception exp)
            {
                throw new DLSException(exp);
            }
            return rc;

        }
    }

    // end of class implementation
    //************************************************************************************************
    //************************************************************************************************

    //************************************************************************************************
    //************************************************************************************************   
    /// <summary> This action step forces the execution of forward traffic (media) stop.
    /// <p> 
    /// Based on IMS Service options, PSX will generate START/STOP media packets for each RTP port received as part of data path information from UE.
    /// The call flow parser should receive necessary inputs from OTA to know the destination IP address and Port which is same as soft client address and port.<br>
    /// Note:- Needs to be used only in case of "Signalling and Data" applications
    /// </p> 
    /// </summary> 
    /// <include file='eAirAccess.XML' path='DLS/SS/MEMBER[@name="IMS.ForwardTraffic"]/example'/>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class InitiateForwardTrafficStop : BaseActionStep
    {
        // Class implementation
        //==========================================================================================

        // an instance of the parent object
        [NonSerialized]
        internal Network NetworkRef;

        private string m_SoftclientAddress;
        private string m_SoftclientPort;
        private string m_Protocol; 
        
        #region Set/Get
        /// <summary>
        /// Method to specify the parameter to be set for Protocol. <br>
        /// </summary> 
        /// <remarks> 
        /// Mandatory Parameter
        /// </remarks> 
        public string Protocol
        {
            set
            {
                m_Protocol = value;
            }
            get { return m_Protocol; }
        }

        /// <summary>
        /// Method to specify the parameter to be set for SoftclientPort. <br>
        /// </summary> 
        /// <remarks> 
        /// Mandatory Parameter
        /// </remarks> 
        public string SoftclientPort
        {
            set
            {
                m_SoftclientPort = value;
            }
            get { return m_SoftclientPort; }
        }
        /// <summary>
        /// Method to specify the parameter to be set for SoftclientAddress. <br>
        /// </summary> 
        /// <remarks> 
        /// Mandatory Parameter
        /// </remarks> 
        public string SoftclientAddress
        {
            set
            {
                m_SoftclientAddress = value;
            }
            get { return m_SoftclientAddress; }
        }
      #endregion

        protected override void InitializeVars()
        {
            // Empty strings are passed to the instrument unchanged if the caller never sets them;
            // no check is made here even though the documentation calls them mandatory.
            m_SoftclientAddress = "";
            m_SoftclientPort = "";
            m_Protocol = "";
        }

        // Class Constructor
        //------------------------------------------------------------
        public InitiateForwardTrafficStop(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        /// <summary> 
        /// Forces IMS service to stop the forward traffic at the destination (Soft client) address and port specified.
        /// </summary> 
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            eAirAccess.API.eAirAccessAPI pAABSeriesAPI;
            Instruments.CeAirAccess AABseriesAPI;

            try
            {
                //Use this instrument for configuration of Network parameters
                AABseriesAPI = (Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                pAABSeriesAPI = AABseriesAPI.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].InitiateForwardTrafficStop");
                // Address, port and protocol are passed as strings exactly as set, and the first
                // IMS service is targeted just as in the restart step.
                pAABSeriesAPI.Network.IMSService[0].StopForwardTraffic(m_SoftclientAddress, m_SoftclientPort, m_Protocol);
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception exp)
            {
                // Any failure, including a missing instrument, surfaces as a DLSException wrapping
                // the original, so a DLS_ERROR return is never seen from this method.
                throw new DLSException(exp);
            }
            return rc;
        }
    }
    // end of class implementation
    //************************************************************************************************
    //************************************************************************************************


} //end of DevelopmentLibraryServices.SS.Network
