/*
 * Holds one flag that says whether the core network's first MME runs in an SRVCC scenario, and
 * pushes it to the E2010 network emulator through eAirAccess. Setting the property marks the value
 * dirty. Commit writes it to MME[0] only while it is dirty and then clears the mark, so repeated
 * commits with no change make no instrument call.
 */
using System;
using System.Windows.Forms;



using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Instruments;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureRunningInSRVCCScenario : BaseConfigurationStep
    {
        #region Class Variables
        bool m_RunningInSRVCCScenario;
        /// <summary>
        /// True while m_RunningInSRVCCScenario has not yet been written to the instrument. It
        /// starts true, so the first Commit always sends the value, even if the property was never
        /// set.
        /// </summary>
        bool m_RunningInSRVCCScenario_IsDirty;

        [NonSerialized]
        internal LTE LTERef;
        #endregion

        #region Class Properties

        public bool RunningInSRVCCScenario
        {
            get
            {
                return this.m_RunningInSRVCCScenario;
            }
            set
            {
                this.m_RunningInSRVCCScenario = value;
                // Any assignment marks the value dirty, even when it is unchanged, so the next
                // Commit sends it again.
                this.m_RunningInSRVCCScenario_IsDirty = true;
            }
        }
        #endregion

        #region Class Constructors
        /// <summary>
        /// Default class constructor 
        /// </summary>		
        public ConfigureRunningInSRVCCScenario(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        #endregion

        #region Class Methods

        protected override void InitializeVars()
        {
            this.m_RunningInSRVCCScenario_IsDirty = true;
            this.m_RunningInSRVCCScenario = false;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            try
            {
                // The instrument is looked up before the dirty check. A missing emulator entry or
                // a wrong instrument type therefore throws, wrapped in DLSException, even when
                // there is nothing to write.
                eAirAccess.API.eAirAccessAPI objeAiA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (this.m_RunningInSRVCCScenario_IsDirty == true)
                {
                    DLSLogging.Trace("set::eAA.CoreNetwork.MME[0].RunningInSRVCCScenario",
                                        this.RunningInSRVCCScenario);
                    objeAiA.CoreNetwork.MME[0].RunningInSRVCCScenario = this.m_RunningInSRVCCScenario;
                    // The flag is cleared only after the write succeeds. If the write throws, it
                    // stays set and the next Commit tries again.
                    this.m_RunningInSRVCCScenario_IsDirty = false;
                }
                DlsEnumRet = DLSResultEnum.DLS_SUCCESS;
                return DlsEnumRet;
            }
            #region "catch"
            catch (Exception Excp)
            {
                throw new DLSException(Excp);
            }
            #endregion
        }

        public DLSResultEnum Commit(System.Boolean RunningInSRVCCScenario)
        {
            // Assigning through the property marks the value dirty, so the Commit below always
            // sends it.
            this.RunningInSRVCCScenario = RunningInSRVCCScenario;
            return this.Commit();
        }

        #endregion

    }
}
