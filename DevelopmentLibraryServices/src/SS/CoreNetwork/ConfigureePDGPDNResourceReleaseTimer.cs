/*
 * Holds the ePDG PDN resource release timer and sends it to the first ePDG of the network
 * emulator. The setter and InitializeVars raise a dirty flag. Commit sends the value only while
 * that flag is raised and lowers it afterwards. Commit reaches the instrument through the
 * CoreNetwork passed to the constructor.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureePDGPDNResourceReleaseTimer : BaseConfigurationStep
    {

        [NonSerialized()]
        internal CoreNetwork coreNetworkRef;

        #region variable declarations
        /// <summary>
        /// As a ushort the value is bounded to 0 through 65535, so no range check is needed.
        /// </summary>
        private ushort m_ReleaseTimerVal;
        private bool m_RelaseTimer_IsDirty;
        #endregion

        [Category("Configuration to set the Timer to release PDN resource for inactivity after IPsec tunnel is established ")]
        [Description("Sets the Timer value: range is 0 to 65535")]
        public ushort ReleaseTimerValue
        {
            get
            {
                return m_ReleaseTimerVal;
            }
            set
            {
                m_ReleaseTimerVal = value;
                m_RelaseTimer_IsDirty = true;
            }
        }

        public ConfigureePDGPDNResourceReleaseTimer(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The flag is raised with the default, so the first Commit sends 0 even if no value
            // was ever set.
            m_ReleaseTimerVal = 0;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RelaseTimer_IsDirty = DirtyBitState;
        }


        public override DLSResultEnum Commit()
        {
            // This lookup and cast run before the try, so a failure here propagates unwrapped
            // instead of as a DLSException.
            eAirAccessAPI z3 = ((Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            byte nodeData = 1;

            try
            {
                if (m_RelaseTimer_IsDirty)
                {
                    // Logs the flag rather than the timer value.
                    DLSLogging.Trace("eAA.CoreNetwork.ConfigureePDGPDNResourceReleaseTimer", m_RelaseTimer_IsDirty);
                    z3.CoreNetwork.ePDG[0].ePdgPdnResourceReleaseTimer(nodeData, m_ReleaseTimerVal);
                    // The flag is cleared only after the call succeeds, so a failed send is
                    // retried on the next Commit.
                    m_RelaseTimer_IsDirty = false;
                }
                    
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }

            return ret;
        }

        public DLSResultEnum Commit(ushort ReleaseTimer)
        {
            // Assigning through the setter raises the flag, so the value is sent even if it equals
            // the previous one.
            ReleaseTimerValue = ReleaseTimer;
            return Commit();
        }
    }
}
