using System.Text;
using System.Collections.Generic;


namespace AccessPointController
{
    #region ##   ENUMERATED TYPES

    //######################################################################################################################
    //###   DATA RATES
    //######################################################################################################################
    // DataRateType is declared once, in AccessPoint.cs {Mandatory, Supported, Disabled}, the members
    // APController and ConfigAP use; this file's second copy {NotSupported, Supported, Basic} is left out.


    #endregion


    #region ## CLASSES

    //######################################################################################################################
    //###   RECORD STRUCTURE
    //######################################################################################################################
    public class AP_CommandExchage
    {
        /// <summary>
        /// Command starts as an empty string rather than null. The builder and the response list
        /// are created per instance, so each exchange has its own buffer and list.
        /// </summary>
        public string Command = "";
        public System.Text.StringBuilder sb = new StringBuilder();
        public List<string> Response = new List<string>();
    }


    //######################################################################################################################
    //###   RECORD STRUCTURE TO HOLD THE ENABLED & DISABLED MCS INDEXES
    //######################################################################################################################
    public class AP_802_11n_MCS
    {
        /// <summary>
        /// All sixteen flags start true, so a new instance has every MCS index from 0 to 15 enabled
        /// until a caller clears some of them.
        /// </summary>
        public bool MCS_0 = true;
        public bool MCS_1 = true;
        public bool MCS_2 = true;
        public bool MCS_3 = true;
        public bool MCS_4 = true;
        public bool MCS_5 = true;
        public bool MCS_6 = true;
        public bool MCS_7 = true;
        public bool MCS_8 = true;
        public bool MCS_9 = true;
        public bool MCS_10 = true;
        public bool MCS_11 = true;
        public bool MCS_12 = true;
        public bool MCS_13 = true;
        public bool MCS_14 = true;
        public bool MCS_15 = true;
    }


    //######################################################################################################################
    //###   RECORD STRUCTURE TO HOLD THE ENABLED & DISABLED RATES
    //###   HAS BASIC IN THE NAME DUE TO SMARTBITS AP CONFIGURTION NOMENCLATURE
    //######################################################################################################################
    public class AP_802_11_DATA_RATES
    {
        /// <summary>
        /// Every rate starts as Supported and none as Mandatory. Any mandatory rate has to be set
        /// explicitly by the caller. Fields run in ascending rate order from 1.0 to 54.0.
        /// </summary>
        public DataRateType DATA_RATE_1_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_2_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_5_5 = DataRateType.Supported;
        public DataRateType DATA_RATE_6_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_9_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_11_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_12_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_18_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_24_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_36_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_48_0 = DataRateType.Supported;
        public DataRateType DATA_RATE_54_0 = DataRateType.Supported;
    }

    #endregion
}
