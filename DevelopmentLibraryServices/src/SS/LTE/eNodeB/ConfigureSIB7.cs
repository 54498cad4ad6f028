using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class contains methods to set/get the value of an eNB SIB7 field.
    /// e.g: For configuring static SIB7 using master configuration:
    /// DLSRef.LTE.eNodeB[1].RRC.ConfigureSIB7.SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
    /// DLSRef.LTE.eNodeB[1].RRC.ConfigureSIB7.Value = "3";
    ///		 
    /// e.g: For configuring static SIB7 (single fields) using custom configuration:
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.Value(SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN).Value = "3";
    /// 
    /// e.g: For configuring static SIB7 (one or more fields) using custom configuration:
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets = new DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSet[2] 
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[0].SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_t_ReselectionGERAN;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[0].FieldValue = "1";
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[0].Occurrence = 1;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[1].SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_CarrierFreqsInfoGERAN_Num;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[1].FieldValue = "2";
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.SIB7FieldSets[1].Occurrence = 1;
    /// 
    /// e.g: For configuring dynamic SIB7 fields using custom configuration:
    /// DLSRef.LTE.eNodeB[eNodeBIndex].RRC.ConfigureSIB7.Value(SIBField = SIB7.SIB7FieldEnum.eAASIB7Field_CarrierFreqsInfoGERAN_carrierFreqs_startingARFCN, Occurrence = 1).Value = ((UInt16)i).ToString();
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureSIB7 : SIB7
    {
        /// <summary>
        /// Initialize a new instance of the ConfigureSIB7 class
        /// </summary>
        public ConfigureSIB7(eNodeB instance) : base(instance)
        {
            // The base constructor has already stored the same reference, so this line only sets
            // it again.
            eNodeBRef = instance;
        }
    }
}
