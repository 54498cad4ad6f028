/*
 * Stages a protocol choice for the network emulator's first eNodeB and, on Commit, turns it into a
 * delay between downlink packets sent through the eAirAccess API. Setting Protocol marks the
 * object dirty. Commit does nothing for a clean object. Otherwise it maps UDP to 40 and TCP to 60,
 * sends that value to eNodeB[0] and clears the flag. Commit reaches the instrument through LTERef,
 * so the object must come from the LTE-taking constructor before a dirty Commit can succeed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePerformanceOptimizationTarget : BaseConfigurationStep
    {
        /// <summary>
        /// This reference is to the LTE DLS Layer
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;
        /// <summary>Enumeration representing the Protocol/Service Type</summary>
        public enum ProtocolType
        {
            UDP = 0,
            TCP = 1,
        }
        /// <summary>UDP / TCP</summary>
        [Browsable(true)]
        [DescriptionAttribute("Configure protocol type for Performance Optimization")]
        public ProtocolType Protocol
        {
            get { return m_Protocol; }
            set
            {
                m_Protocol = value;
                m_protocol_IsDirty = true;
            }
        }

        /// <summary> Delay between DL Packet </summary>
        private short m_S1UDLPacketsDelay = 45;

        /// <summary>Protocol Type</summary>
        private ProtocolType m_Protocol = ProtocolType.UDP;

        /// <summary>
        /// Set by every Protocol assignment, even one that repeats the current value, and cleared
        /// by InitializeVars or a successful Commit.
        /// </summary>
        private bool m_protocol_IsDirty = false;
        private bool m_S1UDLPacketsDelay_IsDirty = false;

        public ConfigurePerformanceOptimizationTarget(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Leaves LTERef null, so a Commit with a dirty Protocol fails on the instrument lookup and
        /// surfaces as a DLSException.
        /// </summary>
        public ConfigurePerformanceOptimizationTarget()
        {
            //Call InitializeVars() with default values supplied
            InitializeVars();
        }
        /// <summary>
        /// A fresh object is clean, so Commit sends nothing until Protocol is assigned, even if it
        /// is assigned UDP again.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Protocol = ProtocolType.UDP;
            m_protocol_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                if (this.m_protocol_IsDirty)
                {
                    //get hardware handle
                    CeAirAccess handle = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    //get handle to eAA API
                    eAirAccess.API.eAirAccessAPI api = handle.m_eAAObj;

                    DLSLogging.InstrumentTrace("set::eAA.LTE.eNodeB[0].ConfigurePerformanceOptimizationTarget:", this.m_Protocol);
                    // Any value other than UDP takes the else branch: UDP sends 40, TCP sends 60.
                    if (this.m_Protocol == ProtocolType.UDP)
                    {
                          m_S1UDLPacketsDelay = 40;
                    }
                     else
                    {
                          m_S1UDLPacketsDelay = 60;
                    }
                    api.LTE.eNodeB[0].SetDelayBetweenDlPackets(m_S1UDLPacketsDelay);
                    // Cleared only after the hardware call, so a failed call is resent by the
                    // next Commit.
                    m_protocol_IsDirty = false;
                }
            }
            catch (Exception e)
            {
                // Every failure, including the instrument cast or a missing platform reference, is
                // rethrown as a DLSException wrapping the original.
                throw new DLSException(e);
            }
            // Reached also when nothing was dirty, so DLS_SUCCESS does not mean a hardware call
            // was made.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;

        }


    }
}
