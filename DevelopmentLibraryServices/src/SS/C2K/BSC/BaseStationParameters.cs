using System;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    /// <summary>
    /// Configures the operating parameters for the base station.
    /// </summary>
    ///  <example>
    /// 	<code>c2k1.BSC[0].ConfigureBaseStationParameters.CDMAChannel = 642;</code>
    ///     <code>c2k1.BSC[0].ConfigureBaseStationParameters.BandClass = C2K.CDMABandClassEnum.AABandClass0_USCellular;</code>
    /// </example>
    /// 
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public partial class BaseStationParameters : BaseConfigurationStep
    {
        //default CDMA channel for the 0 and 1 BSC, indexes 0 and 1.
        public static readonly int[] CDMA_CHANNEL_DEFAULTS = new int[] { 758, 283 };

        /// <summary>
        /// The upper bound of MaxRFPower, matching the documented range of -300 to -35.
        /// </summary>
        public const int MAX_CDMA_POWER_LEVEL = -35;

        private int m_CDMAChannel;
        private C2K.CDMABandClassEnum m_BandClass;
        private int m_MaxRFPower;
        /// <summary>
        /// A single dirty flag covers channel, band class and power, so changing any of them sends
        /// all three again on Commit.
        /// </summary>
        private bool m_MaxRFPower_IsDirty;

        /// <summary>
        /// The channel number - 758 is default for BSC 0, 283 for BSC index 1.
        /// </summary>
        public int CDMAChannel
        {
            get
            {
                return m_CDMAChannel;
            }
            set
            {
                m_CDMAChannel = value;
                m_MaxRFPower_IsDirty = true;
            }
        }
        /// <summary>
        /// Selects the mode of operation for the BTS base station.
        /// </summary>
        public C2K.CDMABandClassEnum BandClass
        {
            get
            {
                return m_BandClass;
            }
            set
            {
                m_BandClass = value;
                m_MaxRFPower_IsDirty = true;
            }
        }
        /// <summary>
        /// The maximum RF output power. The default is -50. Valid Values are ( -300 &lt;= n &lt;= -35).
        /// </summary>
        public int MaxRFPower
        {
            get
            {
                return m_MaxRFPower;
            }
            set
            {
                m_MaxRFPower = value;
                m_MaxRFPower_IsDirty = true;
            }
        }

        [NonSerialized]
        internal BSC BSCRef = null;

        public BaseStationParameters(BSC instance)
        {
            BSCRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_BandClass = C2K.CDMABandClassEnum.AABandClass0_USCellular;
            // Only BSC indexes 0 and 1 have a default channel; any higher index starts on channel
            // 0.
            if (BSCRef.BSCIndex <= (CDMA_CHANNEL_DEFAULTS.Length - 1))
                m_CDMAChannel = CDMA_CHANNEL_DEFAULTS[BSCRef.BSCIndex];
            else
                m_CDMAChannel = 0;
            m_MaxRFPower = -50;

            // Marked dirty from the start so the first Commit always writes the defaults to the
            // instrument.
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_MaxRFPower_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            DLSMain objDLSRef = BSCRef.C2KRef.DLSRef;
            try
            {
                if (m_MaxRFPower_IsDirty)
                {
                    // The 8100 B-series platform uses the eAirAccess path, and every other
                    // platform uses the AirAccess path.
                    if (objDLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        eAA_ConfigRFPower();
                    }
                    else
                    {
                        AA_ConfigRFPower();
                    }
                    m_MaxRFPower_IsDirty = false;
                }
                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception while Configuring CDMA BSC " + ex);
            }

            return Result;
        }


        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public  DLSResultEnum Commit(int MaxRFPower, int CDMAChannel, C2K.CDMABandClassEnum BandClass)
        {
            // Set through the properties so that the dirty flag is raised before Commit.
            this.MaxRFPower = MaxRFPower;
            this.CDMAChannel = CDMAChannel;
            this.BandClass = BandClass;
            return this.Commit();
        }
    }

    /// <summary>
    /// Test Execution step to configure the Base Station Parameters from a test case
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureBaseStationParameters : BaseStationParameters
    {
        public ConfigureBaseStationParameters(BSC instance)
            : base(instance)
        {

        }
    }
}
