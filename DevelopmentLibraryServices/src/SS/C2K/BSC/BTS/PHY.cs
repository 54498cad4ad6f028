namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    using System;
    using System.Collections.Generic;
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.SS;

    using Miroria.AirAccessLib30;
    using System.Runtime.InteropServices;
    using BSCBTS = DevelopmentLibraryServices.SS.C2K.BSC;
    using BSCBTS_BTS = DevelopmentLibraryServices.SS.C2K.BSC.BTS;

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PHY : BaseConfigurationStep
    {

        /// <summary>
        /// BTS.PHY - Configure Channel List
        /// </summary>
        private Channels m_Channel;
        /// <summary>
        /// BTS.PHY - Configure Power Level
        /// </summary>
        private PowerLevel m_PowerLevel;
        /// <summary>
        /// BTS.PHY - Configure Cell State
        /// </summary>
        private EnableCell m_EnableCell;
        /// <summary>
        /// BTS.PHY.PICH - Pich Power Level
        /// </summary>
        private PICHPowerLevel m_PICHPower;

        #region properties
        /// <summary>
        /// BTS.PHY.Channels
        /// </summary>
        public Channels Channels
        {
            get
            {
                return m_Channel;
            }
        }
        /// <summary>
        /// BTS.PHY.PowerLevel
        /// </summary>
        public PowerLevel PowerLevel
        {
            get
            {
                return m_PowerLevel;
            }
        }
        /// <summary>
        /// BTS.PHY.EnableCell
        /// </summary>
        public EnableCell EnableCell
        {
            get
            {
                return m_EnableCell;
            }
        }

        /// <summary>
        /// BTS.PHY.Channels - Set Channel List
        /// </summary>
        public ConfigureChannels ConfigureChannels
        {
            get
            {
                return configureChannels;
            }
        }
        /// <summary>
        /// BTS.PHY.PowerLevel - Configure Cell Power Level
        /// </summary>
        public ConfigurePowerLevel ConfigurePowerLevel
        {
            get
            {
                return configurePowerLevel;
            }
        }
        /// <summary>
        /// BTS.PHY.EnableCell - Enable Cell State
        /// </summary>
        public ConfigureCell ConfigureCell
        {
            get
            {
                return configureCell;
            }
        }
        /// <summary>
        /// Pich Power Level
        /// </summary>
        public PICHPowerLevel PichPowerLevel
        {
            get
            {
                return pichPowerLevel;
            }
        }
        #endregion
        /// <summary>
        /// This attribute applies to BTSRef below. The blank line does not detach it.
        /// </summary>
        [NonSerialized()]
        
        private BTS BTSRef = null;

        /// <summary>
        /// Configure Channel
        /// </summary>
        private ConfigureChannels configureChannels = null;
        /// <summary>
        /// Configure Power Level
        /// </summary>
        private ConfigurePowerLevel configurePowerLevel = null;
        /// <summary>
        /// Configure Cell State
        /// </summary>
        private ConfigureCell configureCell = null;
        /// <summary>
        /// Pich Power Level
        /// </summary>
        private PICHPowerLevel pichPowerLevel = null;

        /// <summary>
        /// Initializes the constructor
        /// </summary>
        /// <param name="instance"></param>
        public PHY(BTS instance)
        {
            BTSRef = instance;
            // All four step objects are built on the same BTS instance.
            configureChannels = new ConfigureChannels(instance);
            configurePowerLevel = new ConfigurePowerLevel(instance);
            configureCell = new ConfigureCell(instance);
            pichPowerLevel = new PICHPowerLevel(instance);
            // The m_ fields hold the same objects as the Configure fields, so Channels and
            // ConfigureChannels return one instance.
            m_Channel = configureChannels;
            m_PowerLevel = configurePowerLevel;
            m_EnableCell = configureCell;
            m_PICHPower = pichPowerLevel;
            InitializeVars();
        }
        /// <summary>
        /// Convenient function to commit the entire contents of this class
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // Adds nothing to the base Commit. The child steps are not committed from here.
            return base.Commit();
        }
        /// <summary>
        /// Initializes all the variables to default
        /// </summary>
        protected override void InitializeVars()
        {

        }
    }

}
