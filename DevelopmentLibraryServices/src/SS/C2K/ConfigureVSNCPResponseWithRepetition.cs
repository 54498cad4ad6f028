using System;
using System.Runtime.InteropServices;
using Miroria.AirAccessLib30;
using System.ComponentModel;

using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// <para>
    /// Provides the link between a parent object and the object that contains this step.
    /// </para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class ConfigureVSNCPResponseWithRepetition : BaseConfigurationStep
    {

        /// <summary>
        /// Capacity of the forbidden APN list. InitializeVars allocates exactly this many slots,
        /// and the non-B-series Commit sends the array's full length as the count. With an
        /// untouched list that count is 15, with every entry null.
        /// </summary>
        private const uint MAX_NUM_APN_LIST = 15;
        [NonSerialized()]
        internal C2K C2KRef = null;
        private AAVSNCPResponseEnum m_Response;
        private int m_ResponseCode;
        private int m_RepeatTimes;
        private string[] m_VsncpAPNList = null;
        private Boolean m_CfgVSNCPResponse_IsDirty;

        /// <summary>
        /// <para>
        /// User only support error code =7 with repetition.   
        /// Other error code can¡¯t support repetition.
        /// Repetition value is 1~255, 255 means infinite.
        /// </para>
        /// <para>
        /// Value  		Response
        /// 1			Ignore message
        /// 2			Detach
        /// 3			Deactivate
        /// 4			Ignore and Detach
        /// 5			Generate Authentication
        /// 6			Ignore, Detach, and Generate Authentication
        /// 7			Send VSNCP with Failure
        /// 8			Send VSNCP with Error
        /// </para>
        /// </summary>
        [Description("Get/Set Response: User only support error code =7 with repetition. Other error code can¡¯t support repetition. Repetition value is 1~255, 255 means infinite.")]
        public AAVSNCPResponseEnum Response
        {
            get { return m_Response; }
            set
            {
                m_Response = value;
                m_CfgVSNCPResponse_IsDirty = true;
            }
        }

        /// <summary>
        /// <para>
        /// User only support error code =7 with repetition.   
        /// Other error code can¡¯t support repetition.
        /// Repetition value is 1~255, 255 means infinite.
        /// </para>
        /// <para>
        /// Value  		Response
        /// 1			Ignore message
        /// 2			Detach
        /// 3			Deactivate
        /// 4			Ignore and Detach
        /// 5			Generate Authentication
        /// 6			Ignore, Detach, and Generate Authentication
        /// 7			Send VSNCP with Failure
        /// 8			Send VSNCP with Error
        /// </para>
        /// </summary>
        [Description("Get/Set ResponseCode: User only support error code =7 with repetition. Other error code can¡¯t support repetition. Repetition value is 1~255, 255 means infinite.")]
        public int ResponseCode
        {
            get { return m_ResponseCode; }
            set
            {
                m_ResponseCode = value;
                m_CfgVSNCPResponse_IsDirty = true;
            }
        }
        /// <summary>
        /// <para>
        /// User only support error code =7 with repetition.   
        /// Other error code can¡¯t support repetition.
        /// Repetition value is 1~255, 255 means infinite.
        /// </para>
        /// </summary>
        [Description("Get/Set RepeatTimes: User only support error code =7 with repetition. Other error code can¡¯t support repetition. Repetition value is 1~255, 255 means infinite.")]
        public int RepeatTimes
        {
            get { return m_RepeatTimes; }
            set
            {
                m_RepeatTimes = value;
                m_CfgVSNCPResponse_IsDirty = true;
            }
        }

        [Description("Mention OPERATORIMS,OPERATORINTERNET, etc . in the list(case sensitive)."), Category("Configuration Of VSNCP Forbidden APN List")]
        public string[] VsncpForbiddenAPNList
        {
            get { return m_VsncpAPNList; }
            set
            {
                m_VsncpAPNList = value;
                // This setter goes through SetDirtyBits, while the other setters write the flag
                // directly. Either way, the next Commit resends the response settings together
                // with the list.
                SetDirtyBits(true);
            }
        }

        /// <summary>
        /// This method is used to initialize the Response code and Repeat times
        /// </summary>
        public ConfigureVSNCPResponseWithRepetition(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        ~ConfigureVSNCPResponseWithRepetition()
        {
            m_VsncpAPNList = null;
        }
        /// <summary>
        /// <para>
        /// Initialize Step Properties to their default values
        /// </para>
        /// </summary>
        protected override void InitializeVars()
        {
            m_ResponseCode = 0;
            m_RepeatTimes = 0;
            // Creates a fresh array of MAX_NUM_APN_LIST null entries. Replacing it through
            // VsncpForbiddenAPNList changes the count sent on the next Commit.
            m_VsncpAPNList = new string[MAX_NUM_APN_LIST];
            // Starts dirty, so the first Commit always pushes the defaults to the instrument.
            SetDirtyBits(true);
        }

        /// <summary>
        /// <para>
        /// Set all the dirty bits for this object and child objects to the selected state.
        /// </para>
        /// </summary>
        /// <param name="DirtyBitState">If true (default), set dirty bits to true. If false, reset dirty bits to false.</param>
        /// <para>
        /// Each time you set a property in a step, the system sets a "dirty bit" so it knows that the step has new properties. 
        /// Calling Commit causes the new step properties to be used, and the dirty bit is reset. 
        /// If you call Commit and no dirty bit is set, the step properties used are those from the last Commit.
        /// </para>
        /// <para>
        /// By clearing the dirty bit, you can avoid having the instrument recalculate properties it has already recorded. 
        /// This is useful when you change some properties of a step but do not want to force a recompute of all properties. 
        /// </para>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_CfgVSNCPResponse_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// <para>
        /// Commits the simulation engine properties for this object to the instrument, using 
        /// the control mode you specified for the library.
        /// </para>
        /// <para>
        /// In OPERATION_MODE, default parameters will be set automatically according to the test description. 
        /// This is the recommended mode of operation for users who are not fully familiar with the instrumentation.
        /// </para>
        /// <para>
        /// In VALIDATION_MODE, the user has access to instrument controls and can set parameters directly into the instrument. 
        /// Default values will not be set automatically. This mode is meant for advanced users who want full control over 
        /// the instrument parameters.
        /// </para>
        /// </summary>
        /// <returns>DLS_ERROR if the control mode is not set or if you used an illegal index.<br />
        /// DLS_SUCCESS if the operation succeeds.</returns>
        /// <remarks>
        /// Also confirms that a valid set has been defined.
        /// </remarks>
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR when nothing is dirty. A Commit with no property changes since the
            // last one sends nothing and reports DLS_ERROR.
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            
            try
            {
                
                DLSMain.InstrumentAPITrace("Get::eAA ConfigureVSNCPResponseWithRepetition");
                DLSMain DLSRef = C2KRef.DLSRef;
                
                // The SR3452 handle is fetched on every call, even when nothing is dirty or the
                // platform is B-series. A failure here is wrapped by the outer catch.
                object eAAObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                if (m_CfgVSNCPResponse_IsDirty)
                {
                    // B-series platforms talk to the E2010 emulator through its wrapper. All other
                    // platforms use the SR3452 handle obtained above.
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        SetVSNCPResponseAccessWrapper();
                    }
                    else
                    {
                        ((IAirAccessAPI)eAAObj).HSGW.ConfigureVSNCPResponseWithRepetition(m_Response, ResponseCode, RepeatTimes);
                        DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: Response is " + m_Response);
                        DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: ResponseCode is " + ResponseCode);
                        DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: RepeatTimes is " + RepeatTimes);
                      
                        try
                        {
                            DLSMain.InstrumentAPITrace("SHP :ConfigureVSNCPForbiddenAPNList 1 ");
                            DLSMain.InstrumentAPITrace("m_VsncpAPNList.GetLength(0) " + m_VsncpAPNList.GetLength(0));
                            ((IAirAccessAPI)eAAObj).PGW.ConfigureVSNCPForbiddenAPNList(m_VsncpAPNList.GetLength(0), ref m_VsncpAPNList);
                            DLSMain.InstrumentAPITrace("SHP :ConfigureVSNCPForbiddenAPNList 2 ");
                            RetVal = DLSResultEnum.DLS_SUCCESS;
                        }
                        catch (Exception excep)
                        {
                            // Only the message is kept here. The outer catch then wraps this
                            // DLSException again, with the original as its inner exception.
                            DLSMain.InstrumentAPITrace("Exception: ", excep.Message);
                            throw new DLSException("Exception: " + excep.Message);
                        }
                    }
                   
                    // Reached only when both instrument calls returned without throwing, on either
                    // platform branch.
                    RetVal = DLSResultEnum.DLS_SUCCESS;
                    m_CfgVSNCPResponse_IsDirty = false;
                }
            }
            catch (Exception excep)
            {
                // Every failure leaves Commit as an exception; DLS_ERROR is never returned for a
                // failed call.
                throw new DLSException("Exception in ConfigurePDSNParameters.Commit" , excep);
            }
            return RetVal;
        }
        private void SetVSNCPResponseAccessWrapper()
        {
                // The E2010 wrapper is cast without a null check, so a platform lacking that
                // instrument fails here.
                eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                eAAObj.CoreNetwork.HSGW.ConfigureVSNCPResponseWithRepetition(m_Response, ResponseCode, RepeatTimes);
                DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: Response is " + m_Response);
                DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: ResponseCode is " + ResponseCode);
                DLSMain.InstrumentAPITrace("ConfigureVSNCPResponseWithRepetition: RepeatTimes is " + RepeatTimes);
                try
                {
                    DLSMain.InstrumentAPITrace("SHP :ConfigureVSNCPForbiddenAPNList 1 ");
                    // Unlike the SR3452 path, this call takes only the array, with no separate
                    // count. Null slots are passed as they are.
                    eAAObj.CDMA.ConfigureVSNCPForbiddenAPNList(ref m_VsncpAPNList);
                    DLSMain.InstrumentAPITrace("SHP :ConfigureVSNCPForbiddenAPNList 2 ");
                }
                catch (Exception excep)
                {
                    DLSMain.InstrumentAPITrace("Exception: ", excep.Message);
                    throw new DLSException("Exception: " + excep.Message);
                }
           
        }

        /// <summary>
        /// <para>
        /// Allows you to perform set and commit in one function call.
        /// </para>
        /// </summary>
        /// <returns>DLS_ERROR if the control mode is not set, if you used an illegal index, or if you are setting a vsncp response code of 8.<br />
        /// DLS_SUCCESS if the operation succeeds.</returns>
        /// <param name="iResponse">Pass a response code for Vsncp Response</param>
        /// <param name="iResponseCode">Pass a response code for Vsncp Response (1-15)</param>
        /// <param name="iRepeatTimes">Pass the number of times to repeat the error code (1 or 255)</param>
        ///  <remarks>
        /// Also confirms that a valid set has been defined.
        /// </remarks>
        public DLSResultEnum Commit(AAVSNCPResponseEnum iResponse, int iResponseCode, int iRepeatTimes)
        {
            // Each setter marks the step dirty, so this overload always sends all values, even
            // when they are unchanged.
            this.Response = iResponse;
            this.ResponseCode = iResponseCode;
            this.RepeatTimes = iRepeatTimes;
            // Assigns the list to itself; the forbidden APN list sent is whatever was set
            // beforehand.
            this.m_VsncpAPNList = this.VsncpForbiddenAPNList;

            return this.Commit();
        }
    }
}
