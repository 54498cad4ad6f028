using System;
using System.IO;

namespace DevelopmentLibraryServices.SS.Location.WiFi
{
    /// <summary>
    /// Initiates WIFI Step Class
    /// </summary>
    public class InitiateStartWifi : DevelopmentLibraryServices.BaseActionStep
    {
        [NonSerialized]
        internal DevelopmentLibraryServices.DLSMain DLSRef;
        WiFiSimulatorLib.WiFiSimAPI WifiSimObj = null;
        /// <summary>
        /// Initiate WIFI step class
        /// </summary>
        /// <param name="instance"> object of DLSMain class</param>
        public InitiateStartWifi(DevelopmentLibraryServices.DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        
        /// <summary>
        /// Etries for initializer function
        /// </summary>
        protected override void InitializeVars()
        {
        }
        /// <summary>
        /// Wifi invoke function
        /// </summary>
        /// <returns>Return vale of type DLSMain.DLSResultEnum</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            try
            {
                // The simulator handle is fetched again on every Invoke, not cached from
                // construction.
                WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                DLSMain.InstrumentAPITrace("WIFI.StartSimulator");
                WifiSimObj.StartSimulator();
                tmp = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception, and only its message is kept.
                string bh = "Error occurred during running File : " + e.Message.ToString();
                throw new System.Exception(bh);
            }
            return tmp;
        }
    }
}
