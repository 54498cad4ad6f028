using System;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// <para>SetPowerLevel for All satellites</para>
    /// </summary>
    public class ConfigureSetSatellitePowerLevel : BaseConfigurationStep
    {
        // Parent Reference:
        [NonSerialized()]
        internal DLSMain DLSRef;

        /// <summary>
        /// Power level of Satellite.Default value -130 dbM
        /// </summary>
        public double PowerLevel
        {
            get
            {
                return m_PowerLevel;
            }
            set
            {
                m_PowerLevel_IsDirty = true;
                m_PowerLevel = value;
            }
        }

        /// <summary>
        /// Satellite ChannelId.Default value 0
        /// </summary>
        public short ChannelId
        {
            get
            {
                return m_ChannelId;
            }
            set
            {
                m_ChannelId_IsDirty = true;
                m_ChannelId = value;
            }
        }

        private double m_PowerLevel;
        private short m_ChannelId;
        private bool m_PowerLevel_IsDirty;
        private bool m_ChannelId_IsDirty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">DLSMain reference for initializing members</param>
        public ConfigureSetSatellitePowerLevel(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            SetDirtyBits(false);
        }
        /// <summary>
        /// Initialize Vars
        /// </summary>
        protected override void InitializeVars()
        {
            m_PowerLevel = -130;
            m_ChannelId = 0;
        }

        /// <summary>
        /// Set dirty bits
        /// </summary>
        /// <param name="DirtyBitState">Parameter set or reset</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PowerLevel_IsDirty = DirtyBitState;
            m_ChannelId_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <returns>S/F indicating the status of the operation</returns>
        public override DLSResultEnum Commit()
        {            
            DLSResultEnum eRes = DLSResultEnum.DLS_ERROR         ;
            Miroria.Drivers.GPSSimulator.GPSSimulator gpsSimAPIObj = null;

            try
            {
                DLSMain.InstrumentAPITrace("GNSS Engine Setting All Satellites Power Level");

                if (RangeCheckPowerLevel(this.m_PowerLevel) == true)
                {
                    if (m_PowerLevel_IsDirty || m_ChannelId_IsDirty)
                    {
                        gpsSimAPIObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                        gpsSimAPIObj.SetPowerLevelByChannel(SIMGENDRVLib.VehicleType.STATIC_TYPE, this.m_ChannelId, (float)this.m_PowerLevel);
                        m_PowerLevel_IsDirty = false;
                        m_ChannelId_IsDirty = false;
                    }
                }
                else
                {
                    throw new DLSException("Power should be between -175 and -75");
                }
                eRes = DLSResultEnum.DLS_SUCCESS; 
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("GNSS Engine Setting Satellite Power Level Error");
                throw new DLSException("GNSS Engine Setting Satellite Power Level Error Failed: " + e.Message, e);
            }
            return eRes;          
        }                                                                                                    
                                                                                                            
        /// <summary>                                                                                        
        /// Control DLS configuration to support eAP.                                                        
        /// </summary>                                                                                       
        /// <returns>S/F indicating the status of the operation</returns>                                    
        public DLSResultEnum Commit(float PowerLevel, short ChannelId)
        {
            this.PowerLevel = PowerLevel;
            this.ChannelId = ChannelId;
            return Commit();
        }                                                                                                    

        /// <summary>
        /// used internally to make sure requested value is in acceptable range
        /// </summary>
        /// <param name="PowerLevel">Power Level</param>
        /// <returns>true, if power level within valid range</returns>
        internal bool RangeCheckPowerLevel(double PowerLevel)
        {
            if ((PowerLevel < -175) || (PowerLevel > -75))
                    return false;
            return true;
        }

    }
}
