/*
 * Represents one GNSS constellation slot, identified by its index, and pushes its power level,
 * satellite status and multipath index to the GNSS simulator. Setters record values and set one of
 * two dirty flags: one for power, and one shared by status and multipath. Commit sends only the
 * groups that are dirty, power first, and clears each flag after its call succeeds. Range checks
 * are delegated to the owning GNSS object. VehicleId and SatType are write-only and are read by
 * the power query and by both commit calls.
 */
namespace DevelopmentLibraryServices.SS.Location.GNSS.Constellation
{
    using System;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.Instruments;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
    using Miroria.Drivers.GPSSimulator;
    using SIMGENDRVLib;

   
    /// <summary>
    /// DLS Step for GNSS Constellation configuration
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]

    [Serializable]
    public class Constellation : BaseConfigurationStep
    {
        /// <summary>
        /// Write-only. GetPowerLevel uses this value, while Commit always passes a fixed vehicle
        /// type.
        /// </summary>
        public short VehicleId
        {
            set { m_VehicleId = value; }
        }

        public short SatType
        {
            set { m_SatType = value; }
        }

        /// <summary>
        /// On a test-drive system the getter re-reads power from the simulator and overwrites the
        /// cached value, unless a set value is still waiting for Commit.
        /// </summary>
        public double Powerlevel
        {
            get 
            {
                // Returns the cached value when the system is not a test-drive system, or when a
                // newly set value has not yet been committed.
                if (this.GNSSRef.DLSRef.IsTestDriveSystem() && !m_ConstellationParamsPowerLevel_IsDirty)
                {
                    m_PowerLevel = GetPowerLevel();
                }
                return m_PowerLevel;
            }
            set
            {
                // The accepted range is decided by GNSSRef.RangeCheckPowerLevel, not by the bounds
                // written in the message below.
                if (GNSSRef.RangeCheckPowerLevel(value))
                {
                    m_PowerLevel = value;
                    m_ConstellationParamsPowerLevel_IsDirty = true;
                }
                else
                {
                    throw new DLSException("Power should be between -170 and -50");
                }
            }
        }

        public short IsSatelliteOn
        {
            set
            {
                if (GNSSRef.RangeCheckSatelliteStatus(value))
	            {
                    m_SatelliteStatus = value;
                    m_ConstellationParams_SatStatus_IsDirty = true;
	            }
                else
                {
                    throw new DLSException("Satellite Status should be 0(OFF) or 1 (ON)");
                }
            }
        }

        /// <summary>
        /// This has no range check. It sets the same flag as IsSatelliteOn, so Commit always sends
        /// status and multipath together.
        /// </summary>
        public short IsMultiPathOn
        {
            set
            {
                m_MultiPathIndex = value;
                m_ConstellationParams_SatStatus_IsDirty = true;
            }

        }

        private short m_ConstellationNdx;
        private short m_SatelliteStatus;
        private short m_VehicleId;
        private short m_SatType;
		private double m_PowerLevel;
		private short m_Prn;
        private short m_MultiPathIndex;
        private bool m_ConstellationParams_SatStatus_IsDirty;
        private bool m_ConstellationParamsPowerLevel_IsDirty;

        [NonSerialized]
        internal GNSS GNSSRef;

        public Constellation(GNSS GNSSInstance, short ConstellationNdx)
        {
            this.m_ConstellationNdx = ConstellationNdx;
            this.GNSSRef = GNSSInstance;
            this.InitializeVars();
        }
        protected override void InitializeVars()
        {
            this.m_ConstellationParams_SatStatus_IsDirty = false;
            this.m_ConstellationParamsPowerLevel_IsDirty = false;
        }

        private double GetPowerLevel()
        {
            Miroria.Drivers.GPSSimulator.GPSSimulator SimGenClassObj = null;
            // This default is returned unchanged when no simulator handle is available.
            float RFGPSPowerLevel = (float)-130;
            SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)GNSSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
            if (SimGenClassObj != null)
            {
                DLSMain.InstrumentAPITrace("Getting the Power level from SIMGen");
                SimGenClassObj.GetPowerLevelEx((VehicleType)m_VehicleId, (short)m_ConstellationNdx, out RFGPSPowerLevel, (SatSystemType)m_SatType);
            }
            return RFGPSPowerLevel;           
        }
        public override DLSResultEnum Commit()
        {
            Miroria.Drivers.GPSSimulator.GPSSimulator SimGenClassObj = null;
            DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;

            try
            {
                // Each flag is cleared right after its own call. If the status call throws, the
                // power change is still committed and only the status stays pending.
                if (m_ConstellationParamsPowerLevel_IsDirty)
                {
                    SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)GNSSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    DLSMain.InstrumentAPITrace("Setting the Power level by Channel in SIMGen");
                    SimGenClassObj.SetPowerLevelEx((VehicleType)1,(short) this.m_ConstellationNdx, (float)this.m_PowerLevel, (SatSystemType)m_SatType);
                    m_ConstellationParamsPowerLevel_IsDirty = false;
                }
                if (m_ConstellationParams_SatStatus_IsDirty)
                {
                    SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)GNSSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    DLSMain.InstrumentAPITrace("Setting the Satellite Status and Multipath Index by Channel in SIMGen");
                    SimGenClassObj.SetSatelliteStatusEx((SIMGENDRVLib.VehicleType)1, (short)this.m_ConstellationNdx, (short)this.m_SatelliteStatus, (short)this.m_MultiPathIndex, (SIMGENDRVLib.SatSystemType)m_SatType);
                    m_ConstellationParams_SatStatus_IsDirty = false;
                }

                ReturnValue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Wraps any driver or cast failure with the original exception as inner exception,
                // so the stack trace is kept.
                throw new DLSException("GNSS Engine Commit Failed: " + e.Message, e);
            }
            return ReturnValue;
        }
    } // Constellation
}
