/*
 * Two GNSS simulator steps, each of which resolves the GPSSimulator handle from DLSMain at call
 * time. InitiateDisableGPB keeps no state and calls DisableGPB on every Invoke.
 * ConfigureSetLocation stores a vehicle type and a position, marks itself dirty whenever any
 * property is set, and on Commit sends them in one SetLocation call only when dirty. Both wrap any
 * failure in a DLSException that carries the original exception.
 */
using System;
using Miroria.Drivers.GPSSimulator;
using SIMGENDRVLib;


namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    #region Initiate GPB
    public class InitiateDisableGPB : BaseActionStep
    {
        #region Variables
        [NonSerialized()]
        internal DLSMain DLSRef;
        #endregion


        public InitiateDisableGPB(DLSMain instance)
        {
            DLSRef = instance;
            
            //Assign default values for all the variables  
            InitializeVars();

        }

        /// <summary>
        /// Nothing to set up, because the step has no settings.
        /// </summary>
        protected override void InitializeVars()
        {
        }


        /// <summary>
        /// Commits the GNSS Disable GPB settings onto the hardware.
        /// </summary>
        /// <returns>DLSResultEnum indicating success or failure of commit</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            GPSSimulator m_GNSSGen = null;

            try
            {
                DLSMain.InstrumentAPITrace("GNSS.DisableGPB");
                // The handle is looked up on each Invoke, so the call reaches whichever simulator
                // the platform returns at that moment.
                m_GNSSGen = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                m_GNSSGen.DisableGPB();
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {              
                // Invoke either returns DLS_SUCCESS or throws; DLS_ERROR is never returned.
                throw new DLSException("GNSS Engine DisableGPB Failed. Error: " + e.Message, e);
            }


            return result;


        }
    }
    #endregion

    #region Configure SetLocation
    public class ConfigureSetLocation : BaseConfigurationStep
    {
        #region Variables
        [NonSerialized()]
        internal DLSMain DLSRef;
        #endregion
        private short m_vehType;
        private double m_Latitude;
        private double m_Longitude;
        private double m_Altitude;

        private bool GnssLocationValues_IsDirty = false;

        public short vehType
        {
            get { return m_vehType; }
            set
            {
                GnssLocationValues_IsDirty = true;
                m_vehType = value;
            }
        }

        public double Latitude
        {
            get { return m_Latitude; }

            set
            {
                GnssLocationValues_IsDirty = true;
                m_Latitude = value;
            }
        }

        public double Longitude
        {
            get { return m_Longitude; }

            set
            {
                GnssLocationValues_IsDirty = true;
                m_Longitude = value;
            }
        }

        public double Altitude
        {
            get { return m_Altitude; }

            set
            {
                GnssLocationValues_IsDirty = true;
                m_Altitude = value;
            }
        }

        public ConfigureSetLocation(DLSMain instance)
        {
            DLSRef = instance;

            //Assign default values for all the variables  
            InitializeVars();
            // InitializeVars does not touch the dirty flag, so it is cleared here. A fresh step
            // therefore commits nothing until a property is set.
            SetDirtyBits(false);
        }

        protected override void InitializeVars()
        {
            m_vehType = 0;
            m_Latitude = 0;
            m_Longitude = 0;
            m_Altitude = 0;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            GnssLocationValues_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits the GNSS location settings onto the instrument.
        /// </summary>
        /// <returns>DLSResultEnum indicating success or failure of commit</returns>
        public override DLSResultEnum Commit()
        {
            GPSSimulator m_GNSSGen = null;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                if (GnssLocationValues_IsDirty == true)
                {
                    VehicleType m_VehType;
                    // Any value other than 0 maps to MOBILE; for example, vehType 2 is sent as
                    // VehicleType.MOBILE.
                    if (vehType == 0)
                        m_VehType = VehicleType.STATIONARY;
                    else//vehType == 1
                        m_VehType = VehicleType.MOBILE;

                    DLSMain.InstrumentAPITrace("GNSS.SetLocation", m_VehType, Latitude, Longitude, Altitude);
                    // The handle is fetched only when there is something to send, so a Commit with
                    // nothing dirty never touches the platform.
                    m_GNSSGen = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    m_GNSSGen.SetLocation(m_VehType, Latitude, Longitude, Altitude);
                    // Cleared only after SetLocation returns. If it throws, the step stays dirty
                    // and the next Commit resends the same values.
                    GnssLocationValues_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {              
                throw new DLSException("GNSS Engine ConfigureSetLocation Failed. Error: " + e.Message, e);
            }


            return result;


        }

        /// <summary>
        /// Each assignment goes through the property setters, so the step always becomes dirty and
        /// the values are sent even when unchanged.
        /// </summary>
        public DLSResultEnum Commit(short vehType, double Latitude, double Longitude, double Altitude)
        {
            this.vehType = vehType;
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Altitude = Altitude;
            return Commit();
        }
    }
    #endregion
}
