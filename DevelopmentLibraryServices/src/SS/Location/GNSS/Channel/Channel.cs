/*
 * Holds the settings for one GNSS simulator channel and, on commit, copies the changed ones into a
 * static table of 25 entries that every Channel instance shares, rather than sending them to the
 * instrument itself. Each Channel is bound to one table index when it is built. Its setters mark
 * it dirty, and Commit writes that index's entry and raises the entry's Flag. Building any Channel
 * fills every empty table slot with defaults, so the whole table exists once at least one Channel
 * has been created.
 */
using System;
using System.Runtime.InteropServices;  
using DevelopmentLibraryServices;
using Miroria.Drivers.GPSSimulator;
using SIMGENDRVLib;

namespace DevelopmentLibraryServices.SS.Location.GNSS.Channel
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class Channel : BaseConfigurationStep
    {
        #region Variables
        [NonSerialized()]
        internal GNSS GNSSRef;

        #endregion


        #region GNSS Channel Status 
        /// <summary>
        /// One entry of the shared channel table. The constructor gives the values an entry holds
        /// before any Channel commits to it; power -130 matches the default in InitializeVars.
        /// </summary>
        public class _GNSSChannelData
        {
            /// <summary>
            /// Starts false and is set to true by Commit once a Channel has written to this entry.
            /// </summary>
            public bool Flag;
            public Int16 ChannelNdx;
            public float PowerLevel;
            public Int16 MultiPathIndex;
            public VehicleTypeEnum VehicleId;
            public SatelliteSystemTypeEnum SatType;
            public SatelliteStatusEnum SatelliteStatus;

            public _GNSSChannelData(Int16 Index)
            {
                Flag = false;
                ChannelNdx = Index;
                PowerLevel = -130;
                MultiPathIndex = 0;
                SatType = SatelliteSystemTypeEnum.GPS;
                SatelliteStatus = SatelliteStatusEnum.ON;
                VehicleId = VehicleTypeEnum.VEHICLE_MOBILE_STATION;
            }
        }

        public const int MAX_GNSS_CHANNEL = 25;

        /// <summary>
        /// Static, so all Channel instances in the process read and write the same 25 entries. An
        /// entry written by one Channel's Commit stays visible to instances built later.
        /// </summary>
        public static _GNSSChannelData[] GNSSChannelData = new _GNSSChannelData[25];
        #endregion

        #region Private Internal Variables
        short m_Prn;
        short m_ChannelNdx;
        private float m_PowerLevel;
        short m_MultiPathIndex;
        VehicleTypeEnum m_VehicleId;
        SatelliteSystemTypeEnum m_SatType;
        private SatelliteStatusEnum m_SatelliteStatus;

        /// <summary>
        /// Starts false, so a new Channel commits nothing until Powerlevel, SatType or
        /// IsSatelliteOn is set.
        /// </summary>
        private bool m_ChannelParams_IsDirty = false;
        #endregion

        #region Public Properties

        /// <summary>
        /// Channel power in Vehicle antenna port
        /// </summary>
        public float Powerlevel
        {
            set
            {
                // GNSSRef.RangeCheckPowerLevel decides the allowed range. A rejected value throws
                // and leaves both the stored power and the dirty flag unchanged.
                if (GNSSRef.RangeCheckPowerLevel(value))
                {
                    m_PowerLevel = value;
                    m_ChannelParams_IsDirty = true;
                }
                else
                {
                    throw new DLSException("Power should be between -75 and -175");
                }
            }

            // Both branches return the locally held value, whether or not it has been committed
            // yet.
            get
            {
                if (m_ChannelParams_IsDirty)
                {
                    return m_PowerLevel;
                }
                else
                {
                    if (GNSSRef.DLSRef.IsTestDriveSystem())
                    {
                    }
                    return m_PowerLevel;
                }
            }
        }

        /// <summary>
        /// VehicleId
        /// </summary>
        public VehicleTypeEnum VehicleId
        {
            set { m_VehicleId = value; }
        }

        /// <summary>
        /// SatType
        /// </summary>
        public SatelliteSystemTypeEnum SatType
        {
            get { return m_SatType; }
            set { m_SatType = value; m_ChannelParams_IsDirty = true; }
        }

        /// <summary>
        /// SatelliteStatus
        /// </summary>
        public SatelliteStatusEnum IsSatelliteOn
        {
            get { return m_SatelliteStatus; }

            set
            {
                m_SatelliteStatus = value;
                m_ChannelParams_IsDirty = true;
            }
        }

        /// <summary>
        /// MultiPathIndex
        /// </summary>
        public short IsMultiPathOn
        {
            set { m_MultiPathIndex = value; }
        }
        #endregion

        #region Constructor
        public Channel(GNSS GNSSInstance, Int16 ChannelNdx)
        {
            // Indexes up to 24 map onto the 25 table slots; an index of 25 or more throws before
            // any field is set.
            if ( ChannelNdx >= 25)
            {
                throw new DLSException("GNSS.Channel The Channel Index should be less than: " + 25);
            }

            m_ChannelNdx = ChannelNdx;
            GNSSRef = GNSSInstance;
            
            //Assign default values for all the variables  
            InitializeVars();
        }


        #endregion

        protected override void InitializeVars()
        {
            m_PowerLevel = -130;
            m_SatelliteStatus = SatelliteStatusEnum.ON;
            m_SatType = SatelliteSystemTypeEnum.GPS;
            m_ChannelParams_IsDirty = false;

            // Building a Channel creates any of the 25 shared entries that do not exist yet;
            // entries already present, including committed ones, are kept.
            for (Int16 n = 0; n < 25; n++)
            {
                if (GNSSChannelData[n] == null)
                {
                    GNSSChannelData[n] = new _GNSSChannelData(n);
                }
            }
        }

        /// <summary>
        /// Commits the GNSS configuration settings onto the instrument.
        /// </summary>
        /// <returns>DLSResultEnum indicating success or failure of commit</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // The handle is fetched outside the try, so a failure here reaches the caller without
            // the DLSException wrapping below.
            GPSSimulator m_GNSSGen = (GPSSimulator)this.GNSSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
            try
            {
                //check if the m_ChannelParams_IsDirty is true then only configure the value to the simgen
                if (m_ChannelParams_IsDirty == true)
                {

                    // Only Flag, SatType, PowerLevel and SatelliteStatus are written. ChannelNdx,
                    // MultiPathIndex and VehicleId in the entry keep their constructor defaults.
                    GNSSChannelData[m_ChannelNdx].Flag = true;
                    
                    GNSSChannelData[m_ChannelNdx].SatType = m_SatType;
                    GNSSChannelData[m_ChannelNdx].PowerLevel = m_PowerLevel;

                    GNSSChannelData[m_ChannelNdx].SatelliteStatus = m_SatelliteStatus;
                    DLSMain.InstrumentAPITrace("GNSS._GNSSChannelData Commit", m_ChannelNdx, m_SatelliteStatus, m_SatType, m_PowerLevel);
                    // Cleared only after every copy has succeeded. If anything above throws, the
                    // flag stays set and the next Commit writes the entry again.
                    m_ChannelParams_IsDirty = false;

                }
                // Commit returns DLS_SUCCESS, including when nothing was dirty, or it throws;
                // DLS_ERROR never reaches the caller.
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {              
                throw new DLSException("GNSS._GNSSChannelData Commit Failed: " + e.Message, e);
            }
            return result;
        }
    }
}
