using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Defines configuration API for System Information Block Type 2 message transmitted by an LTE eNodeB. 
    /// eAA ver :4.1.12.20
    /// </summary>
    /// <example>
    /// Example of retrieving an instance of this object:
    /// <code language="python">
    /// # retrieve eNodeB Cell 1 object
    /// cell1 = LTE.eNodeB[1]
    /// # configure a particular field in System Information Block Type 2 using this type
    /// cell1.RRC.SIB2.Value = "-55"</code>
    /// </example>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureSIB2 : BaseConfigurationStep
    {

        private const int MAX_SIB2FIELD_COUNT = 39;

        public enum SIB2FieldEnum
        {
            SIB2Field_ReferenceSignalPower,
            SIB2Field_ulBandwidth,
            SIB2Field_AdditionalSpectrumEmission,
            SIB2Field_PRACH_FreqOffset,
            SIB2Field_deltaPUCCH_Shift,
            SIB2Field_nRB_CQI,
            SIB2Field_enable64QAM,
            SIB2Field_preambleInitialReceivedTargetPower,
            SIB2Field_powerRampingStep,
            SIB2Field_macContentionResolutionTimer,
            SIB2Field_p0NominalPUSCH,
            SIB2Field_p0NominalPUCCH,
            SIB2Field_AcBarringInfoEnabled,
            SIB2Field_AcBarringInfo,
            SIB2Field_srsConfigureChoice,
            SIB2Field_SrsBandwidth,
            SIB2Field_srsSubframeConfig,
            SIB2Field_ackNackSRSSimuTransmission,
            SIB2Field_defaultPagingCycle,
            SIB2Field_numberPagePerDRX,
            SIB2Field_nCS_AN,
            SIB2Field_cyclicShift,
            SIB2Field_T300,
            SIB2Field_TimeAlignmentTimerCommon,
            SIB2Field_ul_bandwidth_included,
            SIB2Field_groupHoppingEnabled,
            SIB2Field_PRACH_zeroCorrelationZoneConfig,
            SIB2Field_PUSCH_HoppingOffset,
            SIB2Field_AcBarringInfoForEmergency,
            SIB2Field_AcBarringInfoForMOSignallingIncluded,
            SIB2Field_AcBarringInfoForMODataIncluded,
            SIB2Field_AcBarring_Factor_for_MO_Signalling,
            SIB2Field_AcBarring_Factor_for_MO_Data,
            SIB2Field_AcBarring_Time_for_MO_Signalling,
            SIB2Field_AcBarring_Time_for_MO_Data,
            SIB2Field_AcBarring_For_Special_AC_MO_Signalling,
            SIB2Field_AcBarring_For_Special_AC_MO_Data,
            SIB2Field_PreambleTransMax,
            SIB2Field_AcBarringInfo_For_MMTEL_Voice_R9_Included,
            SIB2Field_AcBarring_Factor_of_MMETEL_Voice_R9,
            SIB2Field_AcBarring_Time_of_MMETEL_Voice_R9,
            SIB2Field_AcBarring_For_Special_AC_of_MMETEL_Voice_R9,
            SIB2Field_PRACH_RootSequenceIndex = 100,
            SIB2Field_ul_carrierFreq_included = 101,
            SIB2Field_AcBarringInfo_For_MMTEL_Video_R9_Included = 102,
            SIB2Field_AcBarring_Factor_of_MMETEL_Video_R9 = 103,
            SIB2Field_AcBarring_Time_of_MMETEL_Video_R9 = 104,
            SIB2Field_AcBarring_For_Special_AC_of_MMETEL_Video_R9 = 105,

        }

        public enum ac_BarringFactorEnum
        {
            p00,
            p05,
            p10,
            p15,
            p20,
            p25,
            p30,
            p40,
            p50,
            p60,
            p70,
            p75,
            p80,
            p85,
            p90,
            p95
        }

        public enum ac_BarringTime
        {
            s4,
            s8,
            s16,
            s32,
            s64,
            s128,
            s256,
            s512
        }

        [Serializable]
        public class SIB2PagingCycle
        {
            public bool bDirtyFlag;
            public string sPagingCycle;
            public string sPagingnB;

            public SIB2PagingCycle(bool iDirtyFlag, string iPagingCycle, string iPagingnB)
            {
                this.bDirtyFlag = iDirtyFlag;
                this.sPagingCycle = iPagingCycle;
                this.sPagingnB = iPagingnB;
            }
        }

        [Serializable]
        public class SIB2FieldSet
        {
            SIB2FieldEnum m_SIBField;
            string m_FieldValue;
            int m_Occurrence;

            public SIB2FieldSet()
            {
                m_FieldValue = "22";
                m_SIBField = SIB2FieldEnum.SIB2Field_ReferenceSignalPower;
                m_Occurrence = 0;
            }

            /// <summary>
            /// SIB 2 Field as enum
            /// </summary>            
            public SIB2FieldEnum SIBField
            {
                get { return this.m_SIBField; }
                set { this.m_SIBField = value; }
            }

            /// <summary>
            /// SIB 2 Field Value as string
            /// </summary>            
            public string FieldValue
            {
                get { return this.m_FieldValue; }
                set { this.m_FieldValue = value; }
            }

            /// <summary>
            /// Occurrence number
            /// The field to get "changed" values on SIB2.
            /// Default: 1 -the first occurrence of the given field on the SIB2.
            /// -1 All the occurrences of the given field  on the SIB2.
            /// 2 -147, 3- 198 and so on are the subsequent occurrences.
            /// 0 is not applicable.
            /// </summary>  
            public int Occurrence
            {
                get { return this.m_Occurrence; }
                set { this.m_Occurrence = value; }
            }

            /// <summary>
            /// Pass a struct with all the parameters configured
            /// </summary>
            /// <param name="SIBField"></param>
            /// <param name="Value"></param>
            /// <param name="Occurrence"></param>
            public SIB2FieldSet(SIB2FieldEnum SIBField, string Value, int Occurrence = 1)
            {
                this.SIBField = SIBField;
                this.FieldValue = Value;
                this.Occurrence = Occurrence;
            }
        }


        /// <summary>
        /// Defines a custom SIB2 type, which sends custom set values to EmulatorEngine.
        /// If switched ON, will construct a custom bitstream ONLY with value you configure using SIB2FieldSet.
        /// If switched OFF, will construct a bitstream with one or many fields set by you.
        /// </summary>
        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return this.m_SwitchOnArraySettings; }
            set { this.m_SwitchOnArraySettings = value; }
        }

        /// <summary>
        /// Which occurrence of the SIB2 Field.
        /// The field to get "changed" values on SIB2.
        /// Default: 1 -the first occurrence of the given field on the SIB2.
        /// -1 All the occurrences of the given field  on the SIB2.
        /// 2 -147, 3- 198 and so on are the subsequent occurrences.
        /// 0 is not applicable.
        /// </summary>   
        [Browsable(false)]
        public short Occurrence
        {
            get { return this.m_Occurrence; }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                this.m_Occurrence = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Field in SIB 2
        /// </summary>        
        [Browsable(false)]
        public SIB2FieldEnum SIBField
        {
            get { return this.m_SIBField; }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                this.m_SIBField = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Field Value as string
        /// </summary>        
        [Browsable(false)]
        public string Value
        {
            get
            {
                string fieldValue = null;
                try
                {
                    eAirAccess.API.eAirAccessAPI eAAObj = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    //Assert that eAP's is the HW of Choice 
                    if (null != eAAObj)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].GetSIBFieldAsString", m_SIBField);
                        fieldValue = eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].GetSIBFieldAsString((int)m_SIBField, m_Occurrence == 0 ? (short)1 : m_Occurrence);
                    }
                    else
                        //Might or might not be available using PT, return the user set/stored value till now.
                        return m_FieldValue;
                }
                catch (Exception e)
                {
                    throw new Exception("Could not get SIB2 value" + e.Message);
                }
                return fieldValue;
            }
            set
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                this.m_FieldValue = value;
                m_SIBField_IsDirty = true;
            }
        }

        /// <summary>
        /// Sets an array of SIB2Fields to be sent as a custom SIB2 message.
        /// </summary>
        public SIB2FieldSet[] SIB2FieldSets
        {
            get { return this.m_SIB2FieldSets; }
            set
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_SIB2FIELD_COUNT);
                this.m_SIB2FieldSets = value;
                m_SIBFieldSets_IsDirty = true;
            }
        }

        //Parent Reference:
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;

        #region Private Members
        private ConfigureSIB2.SIB2FieldEnum m_SIBField;
        private string m_FieldValue;
        private bool m_SwitchOnArraySettings;
        private ConfigureSIB2.SIB2FieldSet[] m_SIB2FieldSets;
        private short m_Occurrence;
        private bool bCommitArraySettings = false;
        private bool m_SIBField_IsDirty, m_SIBFieldSets_IsDirty;
        private SIB2PagingCycle m_SIB2PagingCycle;
        #endregion //Private Members

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureSIB2(eNodeB instance)
        {
            this.eNodeBRef = instance;
            InitializeVars();
        }

        public override void Copy(XmlNode val)
        {
            object b = this;
            ArrayList al = new ArrayList();
            InitializeVars();

            //Used to cleanup the empty nodes which are
            //created while using LTE custom sequencing tool
            eNodeBRef.CleanupEmptyNodes(ref val, ref al);

            BaseStep.AssignValue(ref b, val);

            if (eNodeBRef.CheckForFieldSets(val) == true)
            {
                int counter = 0;
                SIB2FieldEnum[] rgSIB2FieldEnum = (SIB2FieldEnum[])Enum.GetValues(typeof(SIB2FieldEnum));
                //Parse for this step could one of CF assert the parameters.
                //In case of custom sequencing parameters will be added to collection, and hence below code assert that.
                foreach (SIB2FieldSet setAtIndex in m_SIB2FieldSets)
                {
                    if (setAtIndex.Occurrence == 0 && setAtIndex.SIBField == SIB2FieldEnum.SIB2Field_ReferenceSignalPower)
                    {
                        setAtIndex.SIBField = rgSIB2FieldEnum[(int)al[counter]];
                        setAtIndex.Occurrence = 1;
                        counter++;
                    }
                }
            }
            else
            {
                //The parsed value from the ST does not make 
                //any sense for these members as these members are not used 
                //for this step.
                if (m_SIBField_IsDirty == true && m_SIBFieldSets_IsDirty == true)
                {
                    //We should be here for custom sequence case
                    //we don't want SIBField_IsDirty here as m_SIB2FieldSets has 
                    //same value of m_SIBField already set from ST.
                    m_SIBField_IsDirty = false;
                }
                else if (m_SIBField_IsDirty == true && m_SIBFieldSets_IsDirty == false)
                {
                    //We should be here for custom sequence case
                    //Single SIB value is sent so m_SIBFields should be in sync 
                    //with user's config (from ST).
                    m_SIB2FieldSets[0].SIBField = m_SIBField;
                    m_SIB2FieldSets[0].FieldValue = m_FieldValue;
                    m_SIB2FieldSets[0].Occurrence = m_Occurrence;
                }
            }
        }

        /// <summary>
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <returns>S/F indicating the status of the operation</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum eRes = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                C8100_BSeries cs8100 = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;

                string[] cmdArr = new string[1];
                string strCmdResp = null;

                if (m_SIBField_IsDirty == true)
                {
                    m_SIBField_IsDirty = false;

                    // Check if Occurrence is 0
                    // If 0 then assert it to 1.
                    if (m_Occurrence == 0)
                    {
                        DLSLogging.Trace("Asserting Occurrence field to 1 (0 is invalid)");
                        m_Occurrence = 1;
                    }

                    // Send over GPIB only if PT is not available.
                    if (cs8100.IsProtocolTesterAvailable == false)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                        if (m_SIBField != SIB2FieldEnum.SIB2Field_PRACH_RootSequenceIndex)
                        {
                            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetSIBFieldAsString((int)m_SIBField, m_Occurrence, m_FieldValue);
                        }
                        else
                        {
                            throw new Exception("Now CS8 IT can not support the SIB2Field_PRACH_RootSequenceIndex");
                        }

                    }
                    else
                    {
                        //Support for write SIB2 param use PT interface
                        strCmdResp = null;
                        DLSMain.InstrumentAPITrace("Over PT Interface: eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].SetSIBFieldAsString", m_SIBField, m_Occurrence, m_FieldValue);
                        if (null == cs8100.PTObject)
                        {
                            throw new Exception("PT object is null.");
                        }
                        switch (m_SIBField)
                        {
                            case SIB2FieldEnum.SIB2Field_defaultPagingCycle:
                                m_SIB2PagingCycle.bDirtyFlag = true;
                                m_SIB2PagingCycle.sPagingCycle = m_FieldValue;
                                break;
                            case SIB2FieldEnum.SIB2Field_numberPagePerDRX:
                                m_SIB2PagingCycle.bDirtyFlag = true;
                                m_SIB2PagingCycle.sPagingnB = m_FieldValue;
                                break;
                            case SIB2FieldEnum.SIB2Field_PRACH_RootSequenceIndex:
                                //command: cell1:SetRootSequenceIndexInSIB2: Index [700]
                                cmdArr[0] = "cell" + (eNodeBRef.eNodeBIndex + 1).ToString() + ": SetRootSequenceIndexInSIB2" + ": Index " + m_FieldValue;
                                DLSMain.InstrumentAPITrace("PTObj.SetRootSequenceIndexInSIB2 Cmd:" + cmdArr[0]);
                                strCmdResp = cs8100.PTObject.SendSCPICmdToPT(cmdArr[0]);
                                break;
                            case SIB2FieldEnum.SIB2Field_ReferenceSignalPower:
                                //command: cell1:SetRefenceSignalPowerInSIB2: Power [20]
                                cmdArr[0] = "cell" + (eNodeBRef.eNodeBIndex + 1).ToString() + ":SetRefenceSignalPowerInSIB2" + ": Power " + m_FieldValue;
                                DLSMain.InstrumentAPITrace("PTObj.SIB2Field_ReferenceSignalPower Cmd:" + cmdArr[0]);
                                strCmdResp = cs8100.PTObject.SendSCPICmdToPT(cmdArr[0]);
                                break;
                            default: break;
                        }

                        string SIB2_strRespValue = null;
                        string SIB2_strRespDescription = null;

                        // Parse the Response for Description.
                        LTEDefinition.GetResultAndDescriptionFromPTSCPICmdResp(strCmdResp, out SIB2_strRespValue, out SIB2_strRespDescription);

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObject.SetTTIBundling Cmd Resp resVal:" + SIB2_strRespValue +
                                                                      "resDespription: " + SIB2_strRespDescription);

                        // Response Value = 0 means Command is sent successfully.
                        // Here, resVal means Result Value.
                        if (SIB2_strRespValue == "0")
                        {
                            DLSLogging.Trace("SetTTIBundling Command sent successfully!");
                        }
                        else
                        {
                            throw new Exception("SetTTIBundling Command HL API's return value:" + SIB2_strRespValue +
                                                        ",Descrpition:" + SIB2_strRespDescription);
                        }
                    }
                }

                if (m_SIBFieldSets_IsDirty == true && m_SwitchOnArraySettings == true)
                {
                    strCmdResp = null;
                    m_SIBFieldSets_IsDirty = false;
                    bCommitArraySettings = true;
                    foreach (SIB2FieldSet set in m_SIB2FieldSets)
                    {
                        eRes = this.Commit(set.SIBField, (short)set.Occurrence, set.FieldValue);
                    }
                    //SIB2 : Paging
                    if ((true == m_SIB2PagingCycle.bDirtyFlag) && (cs8100.IsProtocolTesterAvailable == true))
                    {
                        cmdArr[0] = "cell" + (eNodeBRef.eNodeBIndex + 1).ToString() + ":SetPagingCycle:" + "PagingCycle " + m_SIB2PagingCycle.sPagingCycle + "; PagingnB"+ m_SIB2PagingCycle.sPagingnB;
                        strCmdResp = cs8100.PTObject.SendSCPICmdToPT(cmdArr[0]);
                        DLSMain.InstrumentAPITrace("PTObj.PagingCycle Cmd:" + cmdArr[0]);
                        m_SIB2PagingCycle.bDirtyFlag = false;
                        m_SIB2PagingCycle.sPagingCycle = "rf32";
                        m_SIB2PagingCycle.sPagingnB = "oneT"; 
                    }
                    bCommitArraySettings = false;
                }

                eRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.SIB2.Commit, " + e.Message);
                throw new Exception(e.Message);
            }

            return eRes;
        }

        public DLSResultEnum Commit(SIB2FieldEnum SIB2Field, short Occurrence, string Value)
        {
            this.SIBField = SIB2Field;
            this.Value = Value;
            this.Occurrence = Occurrence;
            return Commit();
        }

        public DLSResultEnum Commit(SIB2FieldSet[] SIB2FieldSets)
        {
            this.SIB2FieldSets = SIB2FieldSets;
            return Commit();
        }
        #endregion //Public Methods

        #region Private Methods
        /// <summary>
        /// Initialize Local vars
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_SIBField_IsDirty = false;
            this.m_SIBFieldSets_IsDirty = false;
            this.m_SIBField = SIB2FieldEnum.SIB2Field_ReferenceSignalPower;
            this.m_FieldValue = "22";
            this.m_SwitchOnArraySettings = true;
            this.m_Occurrence = 1;
            this.m_SIB2FieldSets = new SIB2FieldSet[1];
            this.m_SIB2FieldSets[0] = new SIB2FieldSet();
            this.m_SIB2FieldSets[0].SIBField = SIB2FieldEnum.SIB2Field_ReferenceSignalPower;
            this.m_SIB2FieldSets[0].FieldValue = "22";
            this.m_SIB2PagingCycle = new SIB2PagingCycle(false, "rf32", "oneT");
        }
        #endregion //Private Methods
    }
}
