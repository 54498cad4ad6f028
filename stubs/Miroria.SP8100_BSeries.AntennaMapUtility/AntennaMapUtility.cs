// Stand-in for the 8100-B Series antenna mapping utility (the Antenna Mapping Wizard's library):
// from the UE's antenna mapping data it picks the TCU path configuration of the bench.
// Here the mapping data names the configuration (one of eTCUAntennaMapping); data that names
// none matches none.
using System;

namespace Miroria.SP8100_BSeries.AntennaMapUtility
{
    public class UEAntennaConfig
    {
        /// <summary>
        /// The TCU path configurations, numbered as the platform's TCU paths.
        /// </summary>
        public enum eTCUAntennaMapping
        {
            NONE = -1,
            STANDALONE_MODE = 0,
            SR8078_LTE_DEDICATED_MODE,
            SR8078_LTE_COMBINED_MODE,
            SR8068_B500C_LTE_WITHOUT_FILTER,
            SR8078_SVDO_CONFIG_1,
            SR8078_SVDO_CONFIG_2,
            SR8078_SVDO_CONFIG_3,
            SR8078_SVDO_CONFIG_4,
            SR8078_SVDO_CONFIG_5,
            SR8078_SVDO_CONFIG_6,
            SR8078_SVDO_CONFIG_7,
            SR8078_SVDO_CONFIG_8,
            SR8078_CA_DT_CONFIG
        }
    }

    public class DLSSeqFileHelper
    {
        /// <summary>
        /// Sets config to the TCU configuration the mapping data names; false when it names none.
        /// </summary>
        public bool SeqFileHelper(bool E2010S_NE_Enabled, bool E2010S_CE_Enabled, bool SR8078_Enabled,
                                  bool SR3452_1_Enabled, bool SR3452_2_Enabled, bool SR3462_Enabled,
                                  bool SR3420_Enabled, bool SR5500_1_Enabled, bool SR5500_2_Enabled,
                                  bool bDuplex_Mode, string AntennaMappingData, ref UEAntennaConfig.eTCUAntennaMapping config)
        {
            UEAntennaConfig.eTCUAntennaMapping found;
            if (AntennaMappingData == null || !Enum.TryParse(AntennaMappingData.Trim(), true, out found) || found == UEAntennaConfig.eTCUAntennaMapping.NONE)
                return false;
            config = found;
            return true;
        }
    }
}
