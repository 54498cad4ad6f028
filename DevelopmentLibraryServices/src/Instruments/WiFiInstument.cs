/*
 * Adapts a Wi-Fi simulator API object to the instrument contract used by platforms. Connect
 * creates that object on first use and hands it the model number. Unless DLSMain is in validation
 * mode, it then connects to m_IPAddress on portNum and acquires control. Only after that does it
 * set the connected and GSS5700 flags on DLSMain. Disconnect calls the simulator's DisConnect only
 * when the object exists and the GSS5700 flag is set, then drops the object and clears both flags.
 * A failure in either path discards the simulator object and rethrows it as a DLSException.
 */
using System;
using System.Runtime.InteropServices;
namespace DevelopmentLibraryServices.Instruments
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class WiFiInstument : BaseInstrument
	{
        [NonSerialized]
        private DLSMain DLSRef;
        [NonSerialized]
        internal WiFiSimulatorLib.WiFiSimAPI m_WifiObj = null; //instance of WifiServerObj
        private string model_no;//store model number
        /// <summary>
        /// Port passed with m_IPAddress to SetConnection; nothing in this class changes it.
        /// </summary>
        private int portNum = 15700;

        public WiFiInstument(DLSMain DLSRef) 
        {
                this.DLSRef = DLSRef;
                // Puts a fixed default into the inherited m_IPAddress field, which Connect uses
                // unless other code replaces it first.
                this.m_IPAddress = "10.203.130.195" ;
        }

		/// <summary>
		/// Exposes the raw simulator object. The setter casts, so assigning anything other than a
		/// WiFiSimAPI throws InvalidCastException, and assigning an object lets Connect skip
		/// creating one.
		/// </summary>
		public override object InstrumentInstance  { 
			get { return this.m_WifiObj;}
			set { m_WifiObj = (WiFiSimulatorLib.WiFiSimAPI)value; }
		}

		#region  Connect method -Set WifiConnected Connection..
		public override void  Connect() {
            try
            {
                if (m_WifiObj == null)
                {
                    DLSMain.InstrumentAPITrace("Instantiating WifiSimulator");
                    this.m_WifiObj = new WiFiSimulatorLib.WiFiSimAPI();
                }
                // Runs in every mode, validation included, so the model number reaches the
                // simulator even when no connection is opened.
                this.m_WifiObj.SetWiFiModelNumber(this.m_Model);
                //Set Connection if not validation mode...
                if (this.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    //##################################
                    //Set Connection..
                    //##################################
                    DLSMain.InstrumentAPITrace("WIFI.SetConnection", this.m_IPAddress, portNum);
                    // The simulator's integer status is read as a DLSResultEnum; any value other
                    // than DLS_SUCCESS aborts Connect before control is acquired.
                    DLSResultEnum RetVal = (DLSResultEnum)this.m_WifiObj.SetConnection(this.m_IPAddress, portNum);
                    if (RetVal != DLSResultEnum.DLS_SUCCESS)
                    {
                        throw new Exception("WIFI Simulator did not get connect");
                    }

                    //##################################
                    //Acquire instrument control..
                    //##################################
                    DLSMain.InstrumentAPITrace("WIFI.SetAcquireControl");
                    RetVal = (DLSResultEnum)this.m_WifiObj.SetAcquireControl();// connect & acquire control..
                    if (RetVal != DLSResultEnum.DLS_SUCCESS)
                    {
                        throw new Exception("WIFI Simulator connected, but control is not acquired");
                    }
                }

                //Change Connection state to true			
                this.DLSRef.m_PlatformConnectedFlag = true;

                //common variables are initiliazed for GSS and GSS5700, since GSS5700 was considered in some Test Cases UC
                this.DLSRef.IsGSS5700Available = true;
            }						
			catch(Exception en) {
                // Dropping the object makes the next Connect create a fresh simulator instance
                // instead of reusing the one that failed.
                if (m_WifiObj != null)
                    m_WifiObj = null;
				throw new DLSException("Wifi Simulator Connect Error: " + en.Message , en);
			}
		}

		#endregion
		#region Disconnect method - Closes the connection with WifiAPI.
		public override void  Disconnect() {
            try
            {
                DLSResultEnum RetVal = DLSResultEnum.DLS_SUCCESS;
                // The simulator is told to disconnect only when IsGSS5700Available is set, which
                // Connect does on success; otherwise only the local state below is cleared.
                if (this.m_WifiObj != null && this.DLSRef.IsGSS5700Available == true)
                {
                    DLSMain.InstrumentAPITrace("WIFI.DisConnect");
                    RetVal = (DLSResultEnum)this.m_WifiObj.DisConnect();
                    if (RetVal != DLSResultEnum.DLS_SUCCESS)
                        throw new Exception("WIFI Simulator did not get connect");
                }
                m_WifiObj = null;
                DLSRef.m_PlatformConnectedFlag = false;

                // Assign IsGSS5700Available to false since GSS5700 is no longer used
                this.DLSRef.IsGSS5700Available = false;
            }
            catch (Exception en)
            {
                if (m_WifiObj != null) 
                    m_WifiObj = null;
 
                throw new DLSException("Wifi Simulator Disconnect Error: " + en.Message, en);
            }
 		}

        #endregion

        #region "methods used for CollChecker"
        //##################################################################
        //			EnsureIdle
        //##################################################################
        public override void EnsureIdle()
        {

        }

        //##################################################################
        //				Reset
        //##################################################################
        public override void Reset()
        {

        }
        #endregion

		public override void  StartCallProcessing()
		{
			DLSLogging.Trace("Stop call processing Wifi");
		}
		public override void  StopCallProcessing()
		{
			DLSLogging.Trace("Stop call processing Wifi");
            this.m_WifiObj.StopSimulator();
		}
    }
}
