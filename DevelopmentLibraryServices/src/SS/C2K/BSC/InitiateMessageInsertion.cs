/*
 * Defines an action step that builds one CDMA message from a configured message type, protocol and
 * logical channel, fills it from three arrays of field and record settings, and inserts it on one
 * BSC of the network emulator instrument. The constructor ties the step to a BSC object and calls
 * InitializeVars, which sets default enum values and one empty entry in each array. Callers
 * replace the arrays or enums through the properties before calling Invoke. Invoke looks up the
 * instrument through the BSC's parent chain, creates the message, applies record types, occurrence
 * counts and fields in that order, then inserts it.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using System.Xml.Serialization;
namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    /// <summary>
    /// AutoDual exposes the public properties and Invoke to COM clients through a generated dual
    /// class interface, and Serializable lets the step's settings be serialized.
    /// </summary>
    [Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InitiateMessageInsertion : BaseActionStep
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized step holds no BSC; Invoke uses this
        /// reference both for the instrument lookup and for the BSC number.
        /// </summary>
        [NonSerialized]
        private BSC BSCRef = null;

        ConfigureCallProcessing.CallProcessingEventEnum m_DOCPEvent;
        ConfigureCallProcessing.CustomResponseEnum m_CustomResponse;
        /// <summary>
        /// Invoke passes m_CDMAMessageType, m_ProtocolType and m_LogicalChannelType to message
        /// creation, and m_LogicalChannelType again to the insertion.
        /// </summary>
        ConfigureCallProcessing.CDMAMessageEnum m_CDMAMessageType;
        ConfigureCallProcessing.ProtocolEnum m_ProtocolType;
        ConfigureCallProcessing.LogicalChannelEnum m_LogicalChannelType;

        /// <summary>
        /// Invoke skips entries with an empty name, so each array may hold placeholder entries.
        /// </summary>
        ConfigureCallProcessing.FieldSet[] m_FieldSets;
        ConfigureCallProcessing.RecordSet[] m_RecordSet;
        ConfigureCallProcessing.FieldSet[] m_RecordTypeSets;

        /// <summary>
        /// Each flag is set by the matching array setter and by SetDirtyBits, and Invoke clears it
        /// after its array has been applied.
        /// </summary>
        bool m_Fields_IsDirty;
        bool m_Records_IsDirty;
        bool m_RecordTypes_IsDirty;

        /// <summary>
        /// Assigning a new array sets the fields flag; changing an element of the array returned by
        /// the getter does not touch the flag.
        /// </summary>
        public ConfigureCallProcessing.FieldSet[] FieldSets
        {
            get { return m_FieldSets; }
            set { m_FieldSets = value; m_Fields_IsDirty = true; }
        }
        public ConfigureCallProcessing.RecordSet[] RecordSet
        {
            get { return m_RecordSet; }
            set { m_RecordSet = value; m_Records_IsDirty = true; }
        }
        public ConfigureCallProcessing.FieldSet[] RecordTypeSets
        {
            get { return m_RecordTypeSets; }
            set { m_RecordTypeSets = value; m_RecordTypes_IsDirty = true; }
        }

        public ConfigureCallProcessing.CallProcessingEventEnum CallProcessingEvent
        {
            get { return m_DOCPEvent; }
            set { m_DOCPEvent = value; }
        }
        public ConfigureCallProcessing.CustomResponseEnum CustomResponse
        {
            get { return m_CustomResponse; }
            set { m_CustomResponse = value; }
        }
        public ConfigureCallProcessing.CDMAMessageEnum CDMAMessageType
        {
            get { return m_CDMAMessageType; }
            set { m_CDMAMessageType = value; }
        }
        public ConfigureCallProcessing.LogicalChannelEnum LogicalChannelType
        {
            get { return m_LogicalChannelType; }
            set { m_LogicalChannelType = value; }
        }
        public ConfigureCallProcessing.ProtocolEnum ProtocolType
        {
            get { return m_ProtocolType; }
            set { m_ProtocolType = value; }
        }
        /// <summary>
        /// Stores the BSC reference before InitializeVars, so the step can be invoked straight away
        /// with the defaults.
        /// </summary>
        public InitiateMessageInsertion(BSC instance)
        {
            BSCRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_DOCPEvent = ConfigureCallProcessing.CallProcessingEventEnum.CallProcessingEvent_On_dschHandshakeCompletion;
            m_CustomResponse = ConfigureCallProcessing.CustomResponseEnum.CustomResponse_None;
            m_CDMAMessageType = ConfigureCallProcessing.CDMAMessageEnum.CDMAMessage_Registration;
            m_ProtocolType = ConfigureCallProcessing.ProtocolEnum.Protocol_IS_2000_Rev0;
            m_LogicalChannelType = ConfigureCallProcessing.LogicalChannelEnum.LogicalChannel_f_dsch;

            // Each array starts with one entry whose name is empty, e.g. FieldSet(0, "", 0).
            // Invoke skips such entries, so a step left at its defaults inserts a registration
            // message with no fields or records set.
            this.m_FieldSets = new ConfigureCallProcessing.FieldSet[1];
            this.m_FieldSets[0] = new ConfigureCallProcessing.FieldSet(0, "", 0);

            // Goes through the RecordSet setter, which also sets the records flag; the
            // SetDirtyBits call below sets all three flags in any case.
            this.RecordSet = new ConfigureCallProcessing.RecordSet[1];
            this.RecordSet[0] = new ConfigureCallProcessing.RecordSet(0, "");

            this.m_RecordTypeSets = new ConfigureCallProcessing.FieldSet[1];
            this.m_RecordTypeSets[0] = new ConfigureCallProcessing.FieldSet(0, "", 0);
            SetDirtyBits(true);
        }

        /// <summary>
        /// Sets all three flags to the same state; Invoke calls it with true after creating the
        /// message.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_Fields_IsDirty = DirtyBitState;
            m_Records_IsDirty = DirtyBitState;
            m_RecordTypes_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Builds a new message on every call and applies all three arrays to it. Returns
        /// DLS_SUCCESS or throws; DLS_ERROR is never returned.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum DLSRetVal = DLSResultEnum.DLS_ERROR;

            eAirAccess.API.eAirAccessAPI eAAInstrumentObject = null;

            try
            {
                // This Function calls the COMAPI provided by Miroria for Initialte Insertion and starting
                // the wait window functionality ie starting the process so that it expects MS to respond 
                // for specific message
                CeAirAccess eAAInstrument = null;

                // The instrument is fetched from the selected platform through the BSC to C2K to
                // DLS parent chain. If the entry is of another type, the cast throws
                // InvalidCastException rather than DLSException, so it escapes the catch below
                // unchanged.
                eAAInstrument = (CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                eAAInstrumentObject = eAAInstrument.m_eAAObj;

                // The trace shows the one-based BSC number used by the instrument, e.g. BSCIndex 0
                // is traced as BSC[1].
                DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + (BSCRef.BSCIndex + 1).ToString() + "].InsertMessage");


                Miroria.AirAccessLib30.CDMAMessage eMessage;

                ConfigureCallProcessing.FieldSet indiField;
                ConfigureCallProcessing.RecordSet indiRecord;
                ConfigureCallProcessing.FieldSet indiRecordType;

                DLSMain.InstrumentAPITrace("eAAInstrumentObject.CDMA.CreateCDMAMessage : AACDMAMessageEnum is " + m_CDMAMessageType.ToString() + ",AAProtocolEnum is " + m_ProtocolType.ToString() + ", AALogicalChannelEnum is " + m_LogicalChannelType.ToString());
                // A new message object is created from the current type, protocol and logical
                // channel, so settings from an earlier Invoke do not carry over to it.
                eMessage = eAAInstrumentObject.CDMA.CreateCDMAMessage(m_CDMAMessageType,
                                                                        m_ProtocolType,
                                                                        m_LogicalChannelType);

                // Each call builds a new message, so every array is applied to it.
                SetDirtyBits(true);

                if (m_RecordTypes_IsDirty)
                {
                    foreach (ConfigureCallProcessing.FieldSet RType in m_RecordTypeSets)
                    {
                        // Empty names mark placeholder entries and are skipped. Every other record
                        // type is written with SetField, passing NumberOfField as the value and 1
                        // for the last three arguments.
                        if (RType.NameOfField != "")
                        {
                            indiRecordType = RType;
                            DLSMain.InstrumentAPITrace("CDMAMessage.SetRecordType : RecordType.NumberOfField is " + indiRecordType.NumberOfField.ToString() + ",RecordType.NameOfField is " + indiRecordType.NameOfField);
                            eMessage.SetField(indiRecordType.NumberOfField,
                                              indiRecordType.NameOfField,
                                              1,
                                              1,
                                              1);

                        }
                    }
                    m_RecordTypes_IsDirty = false;
                }


                if (m_Records_IsDirty)
                {
                    foreach (ConfigureCallProcessing.RecordSet Record in m_RecordSet)
                    {
                        // Each named record gets its occurrence count, e.g. a record with
                        // NumberOfOccurrences 3 and name R leads to SetNumberOfOccurrences(3, R,
                        // 1, 1, 1).
                        if (Record.NameOfRecord != "")
                        {
                            indiRecord = Record;
                            DLSMain.InstrumentAPITrace("CDMAMessage.SetNumberOfOccurrences : record.NumberOfOccurrences is " + indiRecord.NumberOfOccurrences.ToString() + ",record.NameOfRecord is " + indiRecord.NameOfRecord);
                            eMessage.SetNumberOfOccurrences(indiRecord.NumberOfOccurrences,
                                                            indiRecord.NameOfRecord,
                                                            1,
                                                            1,
                                                            1);
                        }

                    }
                    m_Records_IsDirty = false;
                }

                if (m_Fields_IsDirty)
                {
                    foreach (ConfigureCallProcessing.FieldSet Field in m_FieldSets)
                    {
                        if (Field.NameOfField != "")
                        {
                            indiField = Field;
                            // Index 0 selects the five-argument SetField. Any other index uses the
                            // overload that takes the index as its third argument, e.g. index 2
                            // gives SetField(number, name, 2, 1, 1, 1).
                            if (indiField.IndexOfFeild == 0)
                            {
                                DLSMain.InstrumentAPITrace("CDMAMessage.SetField : field.NumberOfField is " + indiField.NumberOfField.ToString() + ",field.NameOfField is " + indiField.NameOfField);
                                eMessage.SetField(indiField.NumberOfField,
                                                 indiField.NameOfField,
                                                 1,
                                                 1,
                                                 1);
                            }
                            else
                            {
                                DLSMain.InstrumentAPITrace("CDMAMessage.SetField : field.NumberOfField is " + indiField.NumberOfField.ToString() + ",field.NameOfField is " + indiField.NameOfField + " ,field.IndexOfFeild is " + indiField.IndexOfFeild.ToString());
                                eMessage.SetField(indiField.NumberOfField,
                                                        indiField.NameOfField,
                                                        indiField.IndexOfFeild,
                                                        1,
                                                        1,
                                                        1);

                            }
                        }
                    }
                    m_Fields_IsDirty = false;

                }

                // The instrument's BSC collection is indexed from 1, so BSCIndex is shifted by
                // one. The message goes out on the same logical channel it was created for.
                eAAInstrumentObject.CDMA.BSC[BSCRef.BSCIndex + 1].InsertMessage(m_LogicalChannelType,
                                                                         (Miroria.AirAccessLib30.CDMAMessage)eMessage
                                                                        );
                DLSRetVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException dlsExp)
            {
                // Only DLSException is caught here. It is rethrown as a new DLSException whose
                // message is the prefix followed by the original message; other exceptions from
                // the instrument calls propagate as they are.
                throw new DLSException("Exception in CDMA.InsertMessage.Invoke()" + dlsExp.Message);
            }
            return DLSRetVal;
        }
    }
}
