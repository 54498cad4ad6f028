/*
 * Reads the current speed of the mobile-station vehicle from the GNSS simulator. Query fetches the
 * simulator handle through DLSRef, fills m_VehicleSpeed by reference, then sets Synced. Error
 * reports true until a Query has succeeded, so callers should check it before trusting
 * VehicleSpeed.
 */
using System;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;
using Miroria.Drivers.GPSSimulator;
using Miroria.Drivers.SMLCMgrClient;
using SIMGENDRVLib;
using System.Windows;


namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    public class GetVehicleSpeed : BaseQueryStep
    {
        private enum VehicleType
        {
            VEHICLE_REFERENCE_RECEIVER = 0,
            VEHICLE_MOBILE_STATION = 1
        };
        private VehicleType m_eType;
        float m_VehicleSpeed;
        [NonSerialized]
        internal DLSMain DLSRef;

        public float VehicleSpeed
        {
            get { return m_VehicleSpeed; }
        }
        public override bool Error
        {
            get
            {
                // Only Synced drives this; no other failure state is tracked.
                if (this.Synced == true)
                    return false;
                else
                    return true;
            }
        }
        public GetVehicleSpeed(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {

            // Starts at 1 and stays there until a successful Query overwrites it.
            m_VehicleSpeed = 1;
            this.Synced = false;
        }
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            Miroria.Drivers.GPSSimulator.GPSSimulator scriptFile = null;
            try
            {
               // Traces the value held before the read: 1 on the first call, otherwise the
               // previous reading.
               DLSMain.InstrumentAPITrace("GNSS.GetVehicleSpeed", SIMGENDRVLib.VehicleType.VEHICLE_MOBILE_STATION, m_VehicleSpeed);
               //Get instance to Script file
               scriptFile = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
               //Get the speed of the mobile station vehicle
               scriptFile.GetVehicleSpeed(SIMGENDRVLib.VehicleType.VEHICLE_MOBILE_STATION, ref m_VehicleSpeed);
               //Set the flag so that the downstream commands can use this information
               Synced = true;

            }
            catch (Exception e)
            {
               // Synced is left as it was on this path, so Error keeps its earlier value.
               throw new DLSException("GNSS Engine GetVehicleSpeed Failed. Error: " + e.Message, e);
            }
            //Success
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }
    }
}
