/*
 * Stops the WiFi simulator: Invoke fetches the simulator handle from the platform through DLSRef,
 * traces the call, calls StopSimulator and returns DLS_SUCCESS.
 */
using System;

namespace DevelopmentLibraryServices.SS.Location.WiFi
{
    public class InitiateStopWifi : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;
      
        WiFiSimulatorLib.WiFiSimAPI WifiSimObj = null;

        public InitiateStopWifi(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {

        }

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
               
                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                    DLSMain.InstrumentAPITrace("WIFI.StopSimulator", new object[] { });
                WifiSimObj.StopSimulator();
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing or mismatched handle, is rethrown as a plain
                // Exception whose message prefixes the original one, so DLS_ERROR is never
                // actually returned.
                string error_message = "Error occurred during stopping File in Wifi : " + ex.Message.ToString();
                throw new Exception(error_message);
            }

            return result;

        }
        }
    }
