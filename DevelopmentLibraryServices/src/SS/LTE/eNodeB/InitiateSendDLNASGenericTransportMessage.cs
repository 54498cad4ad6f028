using System;
using System.Configuration;
using eAirAccess;
using eAirAccess.API;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    #region Initiate Send Dl NAS Generic Transport Msg Step

    #region Instance
    /// <summary>
    /// This API Initiates the transfer of Dl NAS Generic  message on a given
    /// system frame and subframe number, 
    /// InitiateSendDLNASGenericTransportMessage.Invoke
    /// InitiateSendDLNASGenericTransportMessage.Invoke(int SystemFrameNo, int SubFrameNo, ContainerTypeEnum ContainerType, string MsgContainer, string AdditionalInfo)
    /// 
    /// This is the acontrol type API.
    /// 
    /// The InitiateSendDLNASGenericTransportMessage can be in 2 possible states
    /// 1) Ready for Configuration
    /// 2) Ready for Execution
    /// 
    /// 
    /// InitiateSendDLNASGenericTransportMessage Invoke()
    /// The control when invoked is initiated immediately
    /// When invoked the API gets into Ready for Execution State
    /// 
    /// </summary>
    [LTEDefinition.AccessibleAPI(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [ComVisible(true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Always)]
    public class InitiateSendDLNASGenericTransportMessage : BaseActionStep
    {
        /// <summary>
        /// Not serialized, so after deserialization this is null and Invoke would fail when it
        /// reads the emulator.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        // This constructor is used to create Non DLL based instance of this class.
        public InitiateSendDLNASGenericTransportMessage(eNodeB instance)
        {
            eNodeBRef = instance;
            // All dirty flags start false, so Invoke sends nothing until all five properties have
            // been set.
            InitializeVars();
        }
        #endregion Instance

        #region Step Parameter

        /// <summary>
        /// Specifies TX Container Values to send a message on eNodeB.
        /// </summary>
        public enum ContainerTypeEnum
        {
            /// <summary>
            /// The value is cast to int and sent to the emulator as is. NONE is rejected by Invoke.
            /// </summary>
            NONE = 0,
            LPP = 1,
            LS = 2
        }
        #endregion Step Parameter

        #region Set Attribute Variables

        /// <summary>
        /// Specifies system frame number on which DL NAS message needs to be initiated.
        /// -1 for do not care
        /// </summary>
        private int m_SystemFrameNo;

        /// <summary>
        /// Specifies sub frame number on which DL NAS message needs to be initiated.
        /// </summary>
        private int m_SubFrameNo;
        /// <summary>
        /// Specifies Container Type value.
        /// </summary>
        private ContainerTypeEnum m_ContainerType;

        /// <summary>
        /// Specifies Raw Msg Container transport message.
        /// </summary>
        private string m_MsgContainer;

        /// <summary>
        /// Specifies invalid field bits on which DL NAS message needs to be initiated.
        /// </summary>
        private string m_AdditionalInfo;

        /// <summary>
        /// Invoke sends the message only when all five of these flags are set. The flags prove the
        /// caller set each value for this send, not that the values differ from the defaults.
        /// </summary>
        private bool m_SystemFrameNo_IsDirty;
        private bool m_SubFrameNo_IsDirty;
        private bool m_ContainerType_IsDirty;
        private bool m_MsgContainer_IsDirty;
        private bool m_AdditionalInfo_IsDirty;

        #endregion Set Attribute Variables

        #region Auto Generated Properties
        /// <summary>
        /// Specifies system frame number on which DL NAS message needs to be initiated.
        /// -1 for do not care
        /// </summary>
        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_SystemFrameNo)]
        public int SystemFrameNo
        {
            get { return m_SystemFrameNo; }
            set
            {
                m_SystemFrameNo = value;
                m_SystemFrameNo_IsDirty = true;
            }
        }

        /// <summary>
        /// Specifies sub frame number on which DL NAS message needs to be initiated.
        /// </summary>
        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_SubFrameNo)]
        public int SubFrameNo
        {
            get { return m_SubFrameNo; }
            set
            {
                m_SubFrameNo = value;
                m_SubFrameNo_IsDirty = true;
            }
        }

        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_ContainerType)]
        public ContainerTypeEnum ContainerType
        {
            get { return m_ContainerType; }
            set
            {
                m_ContainerType = value;
                m_ContainerType_IsDirty = true;
            }
        }

        /// <summary>
        /// Specifies Raw Msg Container transport message.
        /// </summary>
        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_MsgContainer)]
        public string MsgContainer
        {
            get { return m_MsgContainer; }
            set
            {
                m_MsgContainer = value;
                m_MsgContainer_IsDirty = true;
            }
        }

        /// <summary>
        /// Specifies invalid field bits on which DL NAS message needs to be initiated.
        /// </summary>
        [LTEDefinition.AccessibleProperty(LTEDefinition.APALClassNameEnum.ssLTEeNodeBInitiateSendDLNASGenericTransportMessage_AdditionalInfo)]
        public string AdditionalInfo
        {
            get { return m_AdditionalInfo; }
            set
            {
                m_AdditionalInfo = value;
                m_AdditionalInfo_IsDirty = true;
            }
        }

        #endregion Auto Generated Properties

        #region Auto Generated Methods
        protected override void InitializeVars()
        {
            // A zero frame and subframe are valid defaults, but the dirty flags still require them
            // to be set explicitly.
            m_SystemFrameNo = 0;
            m_SubFrameNo = 0;
            m_ContainerType = ContainerTypeEnum.NONE;
            // Empty strings are only defaults; Invoke does not check the message or additional
            // info for content.
            m_MsgContainer = "";
            m_AdditionalInfo = "";

            SetDirtyBits(false);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
              m_SystemFrameNo_IsDirty = DirtyBitState;
              m_SubFrameNo_IsDirty = DirtyBitState;
              m_ContainerType_IsDirty = DirtyBitState;
              m_MsgContainer_IsDirty = DirtyBitState;
              m_AdditionalInfo_IsDirty = DirtyBitState;
        }
    
        #endregion Auto Generated Methods

        #region Step APIs
        /// <summary>
        /// This API is mandatory and is used to Set the attributes
        /// to the corresponding Instrument APIs
        /// </summary>
        /// <returns>Error if the seting fails else success</returns> 
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke)]
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;

            try
            {
                    CeAirAccess eAALTEEmulator = (CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eAA_LTEEmulatorObj = eAALTEEmulator.m_eAAObj;

                    // Traced before the dirty check, so the log shows an attempt even when nothing
                    // is sent.
                    DLSMain.InstrumentAPITrace("eAA.LTE.InitiateSendDLNASGenericTransportMessage", 
                      m_SystemFrameNo, m_SubFrameNo, m_ContainerType, m_MsgContainer, m_AdditionalInfo);
                    // If any property was not set since the last send, nothing is sent and
                    // DLS_ERROR is returned with no separate trace.
                    if (m_SystemFrameNo_IsDirty == true &&
                        m_SubFrameNo_IsDirty == true &&
                        m_ContainerType_IsDirty == true &&
                        m_MsgContainer_IsDirty == true &&
                        m_AdditionalInfo_IsDirty == true)
                    {
                      // Flags are cleared before the range checks, so after a rejected call all
                      // five properties must be set again before Invoke will try to send.
                      m_SystemFrameNo_IsDirty = false; //reset dirty bits
                      m_SubFrameNo_IsDirty = false;    //reset dirty bits
                      m_ContainerType_IsDirty = false;    //reset dirty bits
                      m_MsgContainer_IsDirty = false;    //reset dirty bits
                      m_AdditionalInfo_IsDirty = false;    //reset dirty bits

                      // Valid range is -1 to 1023. The value -1 means any frame, and 1023 is the
                      // highest 10-bit system frame number.
                      if (m_SystemFrameNo < (-1) || m_SystemFrameNo > 1023)
                      {
                          DLSMain.InstrumentAPITrace("eAA.LTE.InitiateSendDLNASGenericTransportMessage Invoke() SystemFrameNo out of range");
                          return DLSResultEnum.DLS_ERROR;
                      }

                      // A frame has ten subframes, numbered 0 to 9.
                      if (m_SubFrameNo < 0 || m_SubFrameNo > 9)
                      {
                          DLSMain.InstrumentAPITrace("eAA.LTE.InitiateSendDLNASGenericTransportMessage Invoke() SubFrameNo out of range");
                          return DLSResultEnum.DLS_ERROR;
                      }

                      if (m_ContainerType == ContainerTypeEnum.NONE)
                      {
                          DLSMain.InstrumentAPITrace("eAA.LTE.InitiateSendDLNASGenericTransportMessage Invoke() ContainerType is invalid");
                          return DLSResultEnum.DLS_ERROR;
                      }

                      DLSMain.InstrumentAPITrace("Sending DlNasGenericTransport Msg on SFN");
                      eAA_LTEEmulatorObj.LTE.SendDlNasGenericTransportMsgOnSFN(m_SystemFrameNo, m_SubFrameNo,(int)m_ContainerType, m_MsgContainer, m_AdditionalInfo);

                     retResult = DLSResultEnum.DLS_SUCCESS;
                    }
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("InitiateSendDLNASGenericTransportMessage catch an exception" + e.ToString());
                // Failures from the platform lookup, the cast or the emulator call reach the
                // caller as a DLSException.
                throw new DLSException(e);
            }

            return retResult;
        }
       
        /// <summary>
        /// This API has additional parameters as arguments.
        /// InitiateSendDLNASGenericTransportMessage.Invoke(SystemFrameNo, SubFrameNo, ContainerType,MsgContainer, AdditionalInfo)
        /// </summary>
        /// <param name="SystemFrameNo">Specifies system frame number on which DL NAS message needs to be initiated.
        /// -1 for do not care</param>
        /// <param name="SubFrameNo"> Specifies sub frame number on which DL NAS message needs to be initiated.</param>
        /// <param name="ContainerType"> Specifies Container Type value.</param>
        /// <param name="MsgContainer"> Specifies Raw Msg Container transport message.</param>
        /// <param name="AdditionalInfo">Specifies invalid field bits on which DL NAS message needs to be initiated.</param>
        /// <returns>Error if the seting fails else success</returns> 
        [LTEDefinition.APAttribute(LTEDefinition.AttributeEnum.Invoke)]
        public DLSResultEnum Invoke(int SystemFrameNo, int SubFrameNo, ContainerTypeEnum ContainerType, string MsgContainer, string AdditionalInfo)
        {
            // Setting all five values through the properties marks every flag dirty, so the check
            // in Invoke passes.
            this.SystemFrameNo = SystemFrameNo;
            this.SubFrameNo = SubFrameNo;
            this.ContainerType = ContainerType;
            this.MsgContainer = MsgContainer;
            this.AdditionalInfo = AdditionalInfo;
            return Invoke();
        }
     
        #endregion Intermediate Functions
    }
    #endregion Initiate Send Dl NAS Generic Transport Msg Step
}
