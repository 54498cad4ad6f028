/*
 * Sends a per-Tracking-Area-Code network feature setup, with EMC_BS and VOPS flags for each TAC,
 * to MME 0 of the E2010 network emulator. Setting either public property marks the step dirty.
 * Commit then enables or disables the per-TAC feature. When the feature is enabled, Commit copies
 * each CNetworkFeaturePerTAC entry into the instrument API's own config type and sends the list. A
 * new step is dirty, so its first Commit sends the defaults: feature off and one entry for TAC 1.
 */
using DevelopmentLibraryServices;
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using eAirAccess;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// This step is used to configure E-UTRAN network features; 
    /// Enable EMC_BS and VOPS per Tracking Area Code(TAC).
    /// </summary>
    [Serializable]
    public class ConfigureEPSNetworkFeaturePerTACEnabled : BaseConfigurationStep
    {
        /// <summary>
        /// This class is used to set the attribute of Network Feature Per TAC.
        /// </summary>
        public class CNetworkFeaturePerTAC
        {
            private bool m_bEMC_BSEnabled = false;
            /// <summary>
            /// Default 1, so a new entry describes TAC 1 with both features off.
            /// </summary>
            private int m_nTrackingAreaCode = 1;
            private bool m_bVOPSEnabled = false;

            public bool EMC_BSEnabled
            {
                get { return m_bEMC_BSEnabled; }
                set { m_bEMC_BSEnabled = value; }
            }

            public int TrackingAreaCode
            {
                get {return m_nTrackingAreaCode;}
                set {m_nTrackingAreaCode = value;}
            }

            public bool VOPSEnabled
            {
                get {return m_bVOPSEnabled;}
                set {m_bVOPSEnabled = value;}
            }
           
            public CNetworkFeaturePerTAC()
            {
            }
        }

        [NonSerialized]
        internal NAS NASRef = null;
        /// <summary>
        /// Internal, so other classes in the assembly can change it directly without raising the
        /// dirty flag.
        /// </summary>
        internal bool m_bNetworkFeatureSupportedPerTAC = false;
        /// <summary>
        /// Single flag shared by both properties; Commit sends nothing unless it is set.
        /// </summary>
        internal bool m_bNetworkFeatureSupportedPerTAC_IsDirty = false;
       
        /// <summary>
        /// Enable flag for NetworkFeatureSupportedPerTAC
        /// True includes TAC information and False removes TAC information 
        /// </summary>
        [Category("NetworkFeatureSupportedPerTAC"), Description("Enable flag for NetworkFeatureSupportedPerTAC True includes TAC information and False removes TAC information ")]
        public bool NetworkFeatureSupportedPerTAC
        {
            get { return m_bNetworkFeatureSupportedPerTAC; }
            set
            {
                m_bNetworkFeatureSupportedPerTAC = value;
                m_bNetworkFeatureSupportedPerTAC_IsDirty = true;
            }
        }

        /// <summary>
        /// Commit overwrites it with the array length before reading it.
        /// </summary>
        private int m_nTACNum = 1;
        private CNetworkFeaturePerTAC[] m_CNetworkFeaturePerTACArray;

        /// <summary>
        /// Network feature per TAC array.
        /// </summary>
        [Category("NetworkFeaturePerTAC"), Description("Set the attribute of Network Feature Per TAC")]
        public CNetworkFeaturePerTAC[] NetworkFeaturePerTAC
        {
            // The setter marks the step dirty, but editing an element of the returned array does
            // not; assign the array again or set NetworkFeatureSupportedPerTAC after editing
            // entries.
            get { return m_CNetworkFeaturePerTACArray; }
            set
            {
                m_CNetworkFeaturePerTACArray = value;
                m_bNetworkFeatureSupportedPerTAC_IsDirty = true;
            }
        }
        /// <summary>
        /// Construction of ConfigureEPSNetworkFeaturePerTACEnabled.
        /// </summary>
        /// <param name="instance">Reference to NAS.</param>
        public ConfigureEPSNetworkFeaturePerTACEnabled(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// This method is used to initialize the variables in ConfigureEPSNetworkFeaturePerTACEnabled.
        /// </summary>
        protected override void InitializeVars()
        {
            m_bNetworkFeatureSupportedPerTAC = false;
            m_nTACNum = 1;
            // One default entry: TAC 1 with EMC_BS and VOPS off.
            m_CNetworkFeaturePerTACArray = new CNetworkFeaturePerTAC[1];
            for(int i = 0; i < 1; i++)
            {
                m_CNetworkFeaturePerTACArray[i] = new CNetworkFeaturePerTAC();
            }
            // True so the defaults are sent on the first Commit.
            SetDirtyBits(true);            
        }

        /// <summary>
        /// Set the flag to set if any value is changed
        /// </summary>
        /// <param name="DirtyBitState">Enable flag</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_bNetworkFeatureSupportedPerTAC_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Applies the network feature configuration to the MME.
        /// If an error occurs during execution, an exception is raised.
        /// </summary>
        /// <returns>A DLSResultEnum value indicating the result of the operation.</returns>
        public override DLSResultEnum Commit()
        {

            // Stays DLS_ERROR when nothing is dirty, so a Commit with no pending change returns
            // DLS_ERROR without calling the instrument.
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // Looked up before the try block, so a failure to get or cast the handle is not turned
            // into the DLSException below.
            eAirAccess.API.eAirAccessAPI e2010handle = (eAirAccess.API.eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);

            // i is the MME index and stays 0, so only MME[0] is configured.
            int i = 0;
            int j = 0;

            try
            {
                if (m_bNetworkFeatureSupportedPerTAC_IsDirty)
                {
                    // Cleared before the instrument calls; if they throw, the flag stays false and
                    // the next Commit sends nothing unless a property is set again.
                    m_bNetworkFeatureSupportedPerTAC_IsDirty = false;

                    DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + i.ToString() + "].ConfigureEPSNetworkFeaturePerTACEnabled", m_bNetworkFeatureSupportedPerTAC_IsDirty);

                    e2010handle.CoreNetwork.MME[i].ConfigureEPSNetworkFeaturePerTACEnabled(m_bNetworkFeatureSupportedPerTAC);
                    // When the feature is disabled, only the enable call is made and no TAC list
                    // is sent.
                    if (m_bNetworkFeatureSupportedPerTAC == true)
                    {
                        // A null array throws here and reaches the caller as the DLSException from
                        // the catch.
                        m_nTACNum = m_CNetworkFeaturePerTACArray.Length;
                        DLSLogging.Trace("The TAC Array size = " + m_nTACNum);
                        // Only an empty array reaches this branch, since Length cannot be
                        // negative; the enable call has already been sent when DLS_ERROR is
                        // returned.
                        if (m_nTACNum <= 0)
                        {
                            DLSLogging.Trace("The TAC list size can't less than 0.");
                            return DLSResultEnum.DLS_ERROR;
                        }
                        eAirAccessInterfaces.CNetworkFeaturePerTACConfig NWFeaturePerTACArray = new eAirAccessInterfaces.CNetworkFeaturePerTACConfig();
                        NWFeaturePerTACArray.TACNum = m_nTACNum;
                        NWFeaturePerTACArray.NWFeaturePerTACArray = new eAirAccessInterfaces.CNetworkFeaturePerTAC[m_nTACNum];
                        // Copies field by field into the instrument API's type, keeping the order
                        // of the local array.
                        for (j = 0; j < m_nTACNum; j++)
                        {
                            NWFeaturePerTACArray.NWFeaturePerTACArray[j] = new eAirAccessInterfaces.CNetworkFeaturePerTAC();
                            NWFeaturePerTACArray.NWFeaturePerTACArray[j].EMC_BSEnabled = m_CNetworkFeaturePerTACArray[j].EMC_BSEnabled;
                            NWFeaturePerTACArray.NWFeaturePerTACArray[j].VOPSEnabled = m_CNetworkFeaturePerTACArray[j].VOPSEnabled;
                            NWFeaturePerTACArray.NWFeaturePerTACArray[j].TrackingAreaCode = m_CNetworkFeaturePerTACArray[j].TrackingAreaCode;
                        }

                        e2010handle.CoreNetwork.MME[i].ConfigureNetworkFeaturePerTAC(NWFeaturePerTACArray);
                    }
                    retVal = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            {
                DLSLogging.Trace("Exception in ConfigureEPSNetworkFeaturePerTACEnabled" + e.ToString());
                // The caught exception's text goes only to the trace; the thrown DLSException
                // carries a fixed message.
                throw new DLSException("There is an exception when execute ConfigureEPSNetworkFeaturePerTACEnabled");
            }
            return retVal;
        }
    }
}
