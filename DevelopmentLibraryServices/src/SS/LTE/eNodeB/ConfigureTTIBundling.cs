/*
 * Turns TTI bundling on or off for one eNodeB. It goes through the network emulator's API or, when
 * the platform has a protocol tester, sends a text command to that tester. Setting Enable marks
 * the value dirty. On the emulator path, Commit writes the value only when it is dirty and then
 * clears the flag, while the protocol tester path sends the current value on every call.
 * Commit(bool) sets Enable before committing, so its value always reaches the hardware.
 */
using System;
using System.Windows.Forms;

using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    public class ConfigureTTIBundling : BaseConfigurationStep
    {
        #region Constants and enumerations

        #endregion
        #region Member Variables

        bool m_Enable;
        /// <summary>
        /// True after Enable is assigned, even with an unchanged value, until the emulator path of
        /// Commit consumes it.
        /// </summary>
        bool m_Enable_IsDirty;

        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion

        #region Properties
        /// <summary>
        /// This to configrue dedicated TTI bundling.
        /// </summary>
        public bool Enable { get { return m_Enable; } set { m_Enable_IsDirty = true; m_Enable = value; } }

        #endregion

        public ConfigureTTIBundling(eNodeB instance)
		{
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initialize all the variables to their default value
        /// </summary>
        protected override void InitializeVars()
        {
            m_Enable = false;
            m_Enable_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            string sSCPICmd;
            string sErrorNum;
            string sResultDescpt;

            // The cast runs outside the try, so a platform of another type throws an
            // InvalidCastException that is not wrapped in DLSException.
            DevelopmentLibraryServices.Platforms.C8100_BSeries selectedPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
            try
            {
                if (!selectedPlatform.IsProtocolTesterAvailable)
                {
                    eAirAccess.API.eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    if (m_Enable_IsDirty)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure TTI Bundling enable = " + m_Enable);
                        // Cleared before the emulator call, so the value is not resent on a later
                        // Commit unless Enable is set again.
                        m_Enable_IsDirty = false;

                        // Emulator eNodeBs are addressed by the zero-based eNodeBIndex as it
                        // stands.
                        var eNodeBObj = m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex];
                        eNodeBObj.TTIBundlingEnabled = m_Enable;
                    }
                }
                else  //C8040
                {
                    if (null == selectedPlatform.PTObject)
                    {
                        throw new Exception("PT object is null.");
                    }

                    string sEnable = (m_Enable == true ? "1" : "0");
                    // Cells are named from 1 here, so eNodeBIndex 0 with Enable true gives
                    // "cell1:SetTTIBundling:Enable1".
                    sSCPICmd = "cell" + (eNodeBRef.eNodeBIndex + 1) + ":SetTTIBundling:Enable" + sEnable;
                    
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObject.SetTTIBundling Cmd:" + sSCPICmd);
                    string pt_response = selectedPlatform.PTObject.SendSCPICmdToPT(sSCPICmd);
                    sErrorNum = null;
                    sResultDescpt = null;
                    LTEDefinition.GetResultAndDescriptionFromPTSCPICmdResp(pt_response, out sErrorNum, out sResultDescpt);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObject.SetTTIBundling Cmd Resp resVal:" + sErrorNum + "resDespription: " + sResultDescpt);
                    // Only an error number of exactly "0" counts as success; any other value,
                    // including null, throws.
                    if(sErrorNum == "0")
                    {
                        DLSLogging.Trace("SetTTIBundling Command sent successfully!");
                    }
                    else
                    {
                        throw new Exception("SetTTIBundling Command HL API's return value:" + sErrorNum + ",Descrpition:" + sResultDescpt);
                    }
                }
            }
            catch (Exception ex)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, ex.ToString());
                // Every failure, including an error reply from the tester, is logged and then
                // rethrown as a DLSException with the full exception text.
                throw new DLSException(ex.ToString());
            }
            retVal = DLSResultEnum.DLS_SUCCESS;
			return retVal;
		}

        public DLSResultEnum Commit(bool bEnable)
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;

            // Going through the property marks the value dirty, so the emulator path applies it
            // even when it equals the current setting.
            Enable = bEnable;

            retVal = Commit();

            return retVal;
        }


    }
}
