/*
 * Defines enums that name LTE/CDMA test settings, namely duplex options, cell numbers, an
 * initialize mode, combinable technology flags and air-access network layouts, alongside a
 * workspace string property. The nested _Response class holds a single parse method that returns a
 * fixed result and does no work.
 */
using System;
using DevelopmentLibraryServices;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.Instruments
{
    public class LTEProtocolTester
    {
        #region Enums declaration & definitions

        public enum CDMADuplexOptionsEnum
        {
            DUPLEX                      = 0,
            NON_DUPLEX                  = 1,
        }

        public enum CellID
        {
            Cell_0                      = 0,
            Cell_1                      = 1,
            Cell_2                      = 2,
            Cell_3                      = 3,
        }

        public enum InitializeMode
        {
            RealMode                    = 0,
            DebugMode                   = 1
        }
        public enum LTEDuplexOptionsEnum
        {
            DUPLEX                      = 0,
            NON_DUPLEX                  = 1,

        }

        /// <summary>
        /// Each member is a distinct single bit, so values can be OR-combined and tested with
        /// masks; for example TECHNOLOGY_LTE | TECHNOLOGY_CDMA_1X gives 0x00000003.
        /// </summary>
        [Flags]
        public enum TechnologyModeEnum
        {
            TECHNOLOGY_LTE              = 0x00000001,
            TECHNOLOGY_CDMA_1X          = 0x00000002,
            TECHNOLOGY_CDMA_EVDO        = 0x00000004,
            TECHNOLOGY_UMTS_WCDMA       = 0x00000008,
            TECHNOLOGY_UMTS_GSM         = 0x00000010,
        }

        /// <summary>
        /// Internal, so it is visible only inside this assembly, and unlike the other enums it is
        /// not part of the public surface.
        /// </summary>
        internal enum eAirAccessNetworkConfigurationEnum
        {
           NetworkConfig_1eNB               = 0,
           NetworkConfig_1eNB_1BSC_1eAN     = 1,
           NetworkConfig_1eNB_2BSC          = 2,
           NetworkConfig_1eNB_2BSC_1UTRAN   = 3,
           NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN    = 4,
           NetworkConfig_1eNB_2BSC_1GERAN           = 5,
           NetworkConfig_1eNB_1BSC_1eAN_1UTRAN      = 6,
           NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN   = 7,
           NetworkConfig_1eNB_1BSC_1eAN_1GERAN          = 8,
           NetworkConfig_1eNB_1UTRAN                    = 9,
           NetworkConfig_1eNB_1UTRAN_1GERAN             = 10,
           NetworkConfig_1eNB_1GERAN                    = 11,
           NetworkConfig_1eNB_1BSC                      = 12,
           NetworkConfig_1eNB_1BSC_1UTRAN               = 13,
           NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN        = 14,
           NetworkConfig_1eNB_1BSC_1GERAN               = 15,
        }

        #endregion    

        #region Instances declaration & definitions

        /// <summary>
        /// Starts as an empty string rather than null, so WorkSpace reads back "" until something
        /// assigns it.
        /// </summary>
        private string m_strWorkSpace = "";

        public string WorkSpace
        {
            get 
            { 
                return m_strWorkSpace; 
            }
            set
            {
                m_strWorkSpace = value;
            }
        }
 
        #endregion

        //this is dummy response parsing class implemented so that VS will bring the enumeration when the function is invoked
        public class _Response
        {
            /// <summary>
            /// Ignores its argument and returns false for every input, including null.
            /// </summary>
            public bool ParseStartCallProcResponse(string str)
            {
                return false;
            }
        }

    }
}
