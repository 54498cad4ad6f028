using System;
using DevelopmentLibraryServices.Instruments;
using eAirAccessInterfaces;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// Generates a EAP-AKA failure error condition that can be used to test the CDMA mobile's verification by the BiSM2/PDSN
    /// 
    /// If enable, whenever there's a request from the MS that prompts for an authentication challenge,
    /// the simulator will immediately respond with a fixed AAA reject with ‘MAN. This is to simulate a network response during an error condition.
    ///    
    /// Syntax: 
    /// 
    /// c2k1.AllBasicData.SimulateEAPAKAGeneralFailure = ISimulateEAPAKAGeneralFailure
    /// 
    /// 
    /// 
    ///  //Configuration of the generation of EAP_AKA general failure messages.
    /// 
    ///  error condition.  TRUE -> open this error scenario. FALSE-> disclose this error senario.
    /// ScenarioEnable: bool Enable/Disable this error test scenario.
    /// 
    /// 
    /// ErrorCode: int EAP-AKA general error code 16384(AAA Authentication Rejected) or 0(No error). Others are not supported by LandSlides.
    /// 
    /// 
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureSimulateEAPAKAGeneralFailure : BaseConfigurationStep
    {
        /// <summary>
        /// Only 0 and 16384 are described as supported. The setter stores any value without
        /// checking it.
        /// </summary>
        private int m_ErrorCode;
        private bool m_ScenarioEnable;
        private bool m_SimEAPAKAGeneralFail_IsDirty;

        /// <summary>
        /// EAP-AKA general error code. Valid values are 16384(AAA Authentication Rejected) or 0(No error).
        /// </summary>
        [System.ComponentModel.Description("ErrorCode:  only two valid values  0 or 16384. Other error code is not supported by LandSlides.")]
        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set
            {
                m_ErrorCode = value;
                m_SimEAPAKAGeneralFail_IsDirty = true;
            }
        }

        /// <summary>
        /// Enable or Disable this error test scenario.
        /// </summary>
        [System.ComponentModel.Description("ScenarioEnable: TRUE-> open this error scenario.  FALSE->disclose this error scenario.")]
        public bool ScenarioEnable
        {
            get { return m_ScenarioEnable; }
            set
            {
                m_ScenarioEnable = value;
                m_SimEAPAKAGeneralFail_IsDirty = true;
            }
        }

        [System.NonSerialized]
        internal C2K C2KRef = null;

        public ConfigureSimulateEAPAKAGeneralFailure(C2K instance)
        {
            C2KRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_ErrorCode = 0;
            m_ScenarioEnable = false;
            SetDirtyBits(true);
        }



        /// <summary>
        /// Sets the value to specify whether the state of Dirty Bits
        /// </summary>
        /// <param name="DirtyBitState"> 
        /// DirtyBitState - Value to set 
        /// </param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SimEAPAKAGeneralFail_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain.InstrumentAPITrace("Get::eAA SimulateEAPAKAGeneralFailure");

                if (m_SimEAPAKAGeneralFail_IsDirty)
                {
                    // Cleared before the instrument call, so if the call throws, the next Commit
                    // will not try again unless a property is set.
                    m_SimEAPAKAGeneralFail_IsDirty = false;
                    if (C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        eAAObj.CoreNetwork.AAA.SimulateEAPAKAGeneralFailure(ScenarioEnable, ErrorCode);
                    }
                    else
                    {
                        object Instrument = (C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR));
                        ((Miroria.AirAccessLib30.IAirAccessAPI)Instrument).AAAuth.SimulateEAPAKAGeneralFailure(ScenarioEnable, ErrorCode);
                    }
                    DLSMain.InstrumentAPITrace("SimulateEAPAKAGeneralFailure: ErrorCode is " + ErrorCode);
                    DLSMain.InstrumentAPITrace("SimulateEAPAKAGeneralFailure: ScenarioEnable is " + ScenarioEnable);
                    // When nothing has changed, Commit does no work and returns DLS_ERROR, not
                    // success.
                    Result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Exception in SimulateEAPAKAGeneralFailure.Commit", ex);
            }

            return Result;
        }

        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public DLSResultEnum Commit(bool iScenarioEnable, int iErrorCode)
        {
            // Set through the properties so that the dirty flag is raised and Commit always sends
            // the values.
            ErrorCode = iErrorCode;
            ScenarioEnable = iScenarioEnable;
            return this.Commit();
        }
    }

}
