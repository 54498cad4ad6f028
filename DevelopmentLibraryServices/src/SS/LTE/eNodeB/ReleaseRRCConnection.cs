/*
 * Releases a UE's RRC connection through the network emulator. It does this either as a generic
 * release, optionally carrying an idle-mode frequency priority list and a T320 value, or as a
 * redirect to the system picked by TargetId. Property setters store values and raise dirty flags.
 * Invoke reads those flags under a lock shared by every instance, picks the emulator call, and
 * clears the flags it uses. The FreqPriorityListEUTRA setter copies its array into a dictionary
 * keyed by frequency, and Invoke passes that dictionary. InitiateRRCConnectionRelease behaves the
 * same way and only adds editor and COM visibility.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Initiates the release of the RRC connection.
    /// </summary>
    /// 
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ReleaseRRCConnection : BaseActionStep
    {
        #region enum

        /// <summary>
        /// Specifies the target system ID.
        /// </summary>
        public enum HandoverTargetIdEnum : int
        {      
            /// <summary>
            /// The numbers matter. In the eHRPD/1xRTT branch, Invoke casts 11–14 straight to the
            /// instrument API's TargetIDEnum, and it picks the other branches by the values 1, 3, 4
            /// and 5.
            /// </summary>
            HandoverTarget_LTE_cell1 = 1,
            HandoverTarget_UTRAN_NodeB1_Cell1 = 3,
            HandoverTarget_LTE_Intra = 4,
            HandoverTarget_LTE_Inter = 5,
            HandoverTarget_eHRPD_sector1 = 11,
            HandoverTarget_eHRPD_sector2 = 12,
            HandoverTarget_1XRTT_bts1    = 13,
            HandoverTarget_1XRTT_bts2    = 14
        };

        /// <summary>
        ///  Specifies the cause of the redirect with conection release.
        /// </summary>
        public enum RedirectCauseEnum : int
        {
            /// <summary>
            /// Invoke casts this value directly to the API's RedirectCauseEnum, so the integers
            /// carry over unchanged.
            /// </summary>
            RedirectCause_other = 0,
            RedirectCause_loadBalancingTAUrequired = 1
        };

        /// <summary>
        /// Specifies the T320 timer to start upon leaving the EUTRA source system.
        /// </summary>
        public enum T320Enum : int
        {
            /// <summary>
            /// Invoke casts this value directly to the API's T320Enum. T320_invalid (8) is the
            /// default set by InitializeVars and is what gets sent if T320 is never assigned.
            /// </summary>
            T320_min5 = 0,
            T320_min10 = 1,
            T320_min20 = 2,
            T320_min30 = 3,
            T320_min60 = 4,
            T320_min120 = 5,
            T320_min180 = 6,
            T320_spare1 = 7,
            T320_invalid = 8
        }; 

        #endregion


        #region class FreqPriorityInfo for storing the frequency and the priority value

        /// <summary>
        /// Holds one frequency/priority pair as strings. The FreqPriorityListEUTRA setter copies
        /// these pairs into the dictionary that Invoke sends.
        /// </summary>
        [Serializable]
        public class FreqPriorityInfo
        {
            private string m_Freq;
            private string m_Prioirty;

            public FreqPriorityInfo()
            {
                // The default pair is frequency "5230" with priority "0".
                m_Freq = 5230.ToString();
                m_Prioirty = "0";
            }
            public string FreqInfo
            {
                get { return m_Freq; }
                set { m_Freq = value; }
            }

            public string PrioityInfo
            {
                get { return m_Prioirty; }
                set { m_Prioirty = value; }
            }

            public FreqPriorityInfo(string Freq, string Priority)
            {
                 FreqInfo = Freq;
                 PrioityInfo = Priority;
            }
        }
        #endregion
        
        /// <summary>
        /// The target, cause, channel and physical cell ID are only sent when
        /// m_RedirectParameters_IsDirty is set. Any of their four setters sets it.
        /// </summary>
        private HandoverTargetIdEnum m_TargetId; 
        private RedirectCauseEnum    m_RedirectCause;
        private int                  m_TargetChannel;
        private int                  m_TargetPhyCellID;
        internal bool                m_RedirectParameters_IsDirty;
        private bool                 m_IsGenericRelease;
        private bool                 m_IsGenericRelease_IsDrity;
        private T320Enum             m_T320;
        private bool                 m_IdleMobilityControlInfo_IsDrity;
        /// <summary>
        /// Keyed by FreqInfo, so two entries with the same frequency cannot both be stored. An
        /// empty dictionary makes Invoke choose the shorter API overloads.
        /// </summary>
        private Dictionary<string, string> m_freqPriorityListEUTRA;
        private FreqPriorityInfo[] m_freqPriorityArrayEUTRA;

        /// <summary>
        /// This is the instance of LTE this step belongs to.
        /// </summary>
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Initializer
        /// </summary>
        public ReleaseRRCConnection(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();

        }
        
        /// <summary>
        /// The target ID of the connecting system.
        /// </summary>
      
        public HandoverTargetIdEnum TargetId
        {
            get { return m_TargetId; }
            set 
            { 
                m_TargetId = value;
                m_RedirectParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// The redirection cause of the target connection.
        /// </summary>
        public RedirectCauseEnum RedirectCause
        {
            get { return m_RedirectCause; }
            set
            {
                m_RedirectCause = value;
                m_RedirectParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Redirected target channel number.
        /// </summary>
        [Category("LTE Inter and IRAT"), Description("Specifies the target channel number for LTE inter frequency redirection and IRAT redirection.")]
        public int TargetChannel
        {
            get { return m_TargetChannel; }
            set
            {
                m_TargetChannel = value;
                m_RedirectParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Redirected target cell's physical cell ID.
        /// </summary>
        [Category(" LTE Intra frequency"), Description("Specifies the target pysical cell ID for  LTE intra frequency redirection.")]
        public int TargetPhyCellID
        {
            get { return m_TargetPhyCellID; }
            set
            {
                m_TargetPhyCellID = value;
                m_RedirectParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Boolean value for generic release
        /// </summary>
        /// 
        [Category("Generic Release"), Description("Specifies the generic release.")]
        public bool GenericRelease
        {
            get { return m_IsGenericRelease; }
            set
            {
                m_IsGenericRelease = value;
                m_IsGenericRelease_IsDrity = true;
            }
        }

        /// <summary>
        /// List of the EUTRA frequencies with priorities when UE is in IDLE state
        /// </summary>
        /// 
        [Category("idleModeMobilityControlInfo"), Description("Specifies the frequency priority list for idleModeMobilityControlInfo.")]
        public FreqPriorityInfo[] FreqPriorityListEUTRA
        {
            get 
            {
                return m_freqPriorityArrayEUTRA; 
            }
            set
            {
                m_freqPriorityArrayEUTRA = value;
                m_IdleMobilityControlInfo_IsDrity = true;
                // Clearing first makes a new assignment replace the previous entries rather than
                // add to them. Without it, Add would throw on any frequency that was already
                // present. The assigned array must not be null, because the conversion reads its
                // length.
                m_freqPriorityListEUTRA.Clear();
                ConvertArrayToList(ref m_freqPriorityArrayEUTRA, ref m_freqPriorityListEUTRA);
            }
        }

        /// <summary>
        /// Timer T320 value
        /// </summary>
        /// 
        [Category("idleModeMobilityControlInfo"), Description("Specifies the Timer T320 value for idleModeMobilityControlInfo.")]
        public T320Enum T320  
        {
            get { return m_T320; }
            set
            {
                m_T320 = value;
                m_IdleMobilityControlInfo_IsDrity = true;
            }
        }

        /// <summary>
        /// This lock is static, so Invoke calls on all instances, including the subclass, run one
        /// at a time.
        /// </summary>
        [NonSerialized()]
        protected static object m_ReleaseRRCConnection_Lock = new object();

        /// <summary>
        /// Invokes the step.
        /// </summary>
        /// <returns>Success or failure</returns>
        
        public override DLSResultEnum Invoke()
        {
            lock (m_ReleaseRRCConnection_Lock)
            {
                DLSResultEnum DLSResult;
                eAirAccess.API.eAirAccessAPI EAA;
                DLSResult = DLSResultEnum.DLS_ERROR;
                try
                {
                    EAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.
                                    Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    // Generic release takes priority. While GenericRelease is true, the redirect
                    // branch never runs and m_RedirectParameters_IsDirty stays as it was.
                    if (m_IsGenericRelease == true)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.ReleaseRRCConnection");
                        // With no priority list, the plain release is sent. For example, after
                        // FreqPriorityListEUTRA = {("5230","0")} the count is 1, so the dictionary
                        // and the cast T320 value are sent instead.
                        if (m_freqPriorityListEUTRA.Count == 0)
                        {
                            DLSMain.InstrumentAPITrace("eAA.LTE.ReleaseRRCConnection()");
                            m_IsGenericRelease_IsDrity = false;
                            EAA.LTE.ReleaseRRCConnection();
                        }
                        else
                        {                        
                            DLSMain.InstrumentAPITrace("eAA.LTE.ReleaseRRCConnection(freqPriorityList, t320))", m_freqPriorityListEUTRA, m_T320);
                            m_IdleMobilityControlInfo_IsDrity = false;
                            EAA.LTE.ReleaseRRCConnection(m_freqPriorityListEUTRA, (eAirAccess.API.LTEApi.T320Enum)m_T320);
                        }
                        DLSResult = DLSResultEnum.DLS_SUCCESS;
                    }
                    else if (m_RedirectParameters_IsDirty)
                    {
                        // The flag is cleared before the validation check and before the
                        // instrument call. A second Invoke with no new redirect property therefore
                        // matches no branch and returns DLS_ERROR.
                        m_RedirectParameters_IsDirty = false;
                        //Verification 
                        if (eNodeBRef.LTERef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                        {
                            // In validation mode, success is returned without contacting the
                            // instrument, and the redirect flag has already been cleared.
                            return DLSResultEnum.DLS_SUCCESS;
                        }
                        if ((m_TargetId == HandoverTargetIdEnum.HandoverTarget_eHRPD_sector1) ||
                           (m_TargetId == HandoverTargetIdEnum.HandoverTarget_eHRPD_sector2) ||
                           (m_TargetId == HandoverTargetIdEnum.HandoverTarget_1XRTT_bts1) ||
                           (m_TargetId == HandoverTargetIdEnum.HandoverTarget_1XRTT_bts2))
                        {
                            DLSMain.InstrumentAPITrace("eAA.LTE.ReleaseRRCConnection", (eAirAccess.API.LTEApi.TargetIDEnum)m_TargetId, (eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause);
                            EAA.LTE.ReleaseRRCConnection((eAirAccess.API.LTEApi.TargetIDEnum)m_TargetId, (eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause);
                        }
                        else if (m_TargetId == HandoverTargetIdEnum.HandoverTarget_UTRAN_NodeB1_Cell1)
                        {
                            // Sends radio technology code 3, the cause, TargetChannel and an empty
                            // string. TargetPhyCellID is not used here.
                            EAA.LTE.ReleaseRRCConnection((eAirAccessInterfaces.eAARadioTechnologyEnum)3,
                                (eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause, m_TargetChannel, String.Empty);
                        }
                        else if (m_TargetId == HandoverTargetIdEnum.HandoverTarget_LTE_cell1)
                        {
                            // This target goes through the UTRAN interface and sends only
                            // TargetChannel. RedirectCause is ignored.
                            EAA.UTRAN.ReleaseRRCConnectionWithRedirectToLTE(m_TargetChannel);
                        }
                        else if (m_TargetId == HandoverTargetIdEnum.HandoverTarget_LTE_Inter)
                        {
                            // The short form needs both conditions. Setting only T320 raises the
                            // idle-mobility flag, so the long form is used, even with an empty
                            // dictionary.
                            if (m_IdleMobilityControlInfo_IsDrity == false && m_freqPriorityListEUTRA.Count == 0)
							{
								EAA.LTE.LTEInterFreqRedirection((eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause, m_TargetChannel);
							}
							else
							{
                                m_IdleMobilityControlInfo_IsDrity = false;
								EAA.LTE.LTEInterFreqRedirection((eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause, m_TargetChannel, m_freqPriorityListEUTRA, (eAirAccess.API.LTEApi.T320Enum)m_T320);
							}

                        }
                        else if (m_TargetId == HandoverTargetIdEnum.HandoverTarget_LTE_Intra)
                        {
                            // Intra-frequency redirect sends TargetPhyCellID instead of
                            // TargetChannel. Its default from InitializeVars is -1.
                            if (m_IdleMobilityControlInfo_IsDrity == false && m_freqPriorityListEUTRA.Count == 0)
                            {
                                EAA.LTE.LTEIntraFreqRedirection((eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause, m_TargetPhyCellID);
                            }
                            else
                            {
                                m_IdleMobilityControlInfo_IsDrity = false;
                                EAA.LTE.LTEIntraFreqRedirection((eAirAccess.API.LTEApi.RedirectCauseEnum)m_RedirectCause, m_TargetPhyCellID, m_freqPriorityListEUTRA, (eAirAccess.API.LTEApi.T320Enum)m_T320);
                            }
                            
                        }
 
                        // Set after whichever target branch ran. A TargetId matching none of the
                        // branches still reaches this line.
                        DLSResult = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                catch (System.Exception e)
                {
                    // The new exception keeps only the original message text.
                    throw new Exception("Error occurred during ReleaseRRCConnection Invoke : " + e.Message);
                }
                // Still DLS_ERROR when GenericRelease is false and no redirect property has been
                // set since the last redirect.
                return DLSResult;
            }
        }

        /// <summary>
        /// This functions allows use to invoke the step, these are the parameters required
        /// </summary>
        public DLSResultEnum Invoke(HandoverTargetIdEnum TargetId, RedirectCauseEnum RedirectCause)
        {
            // Assigning through the properties raises the redirect flag, so Invoke takes the
            // redirect path unless GenericRelease is true.
            this.TargetId            = TargetId;
            this.RedirectCause       = RedirectCause;
            return Invoke(); 
        }

        /// <summary>
        /// this functions converts array of EUTRA frequency and priorities to dictionary
        /// </summary>
        /// <param name="FreqPrioArray"></param>
        /// <param name="FreqPrioList"></param>
        public void  ConvertArrayToList(ref FreqPriorityInfo[] FreqPrioArray, ref Dictionary<string, string> FreqPrioList)
        {
            // GetLength(0) equals Length for this one-dimensional array. Dictionary.Add throws on
            // a repeated frequency or a null FreqInfo, so FreqInfo values must be distinct and
            // non-null.
            for (int x = 0; x < FreqPrioArray.GetLength(0); x++)
            {
                FreqPrioList.Add(FreqPrioArray[x].FreqInfo, FreqPrioArray[x].PrioityInfo);
            }
        } 
                
        /// <summary>
        /// Initializes variables and default values.
        /// </summary>
        protected override void InitializeVars()
        {
            // Fields are set directly, not through the setters, so no dirty flag is raised here. A
            // fresh dictionary replaces any earlier list.
            m_TargetId           = HandoverTargetIdEnum.HandoverTarget_eHRPD_sector1;
            m_RedirectCause      = RedirectCauseEnum.RedirectCause_other;
            m_TargetChannel      = 5790;
            m_TargetPhyCellID    = -1;
            m_IsGenericRelease   = false;
            m_T320                      = T320Enum.T320_invalid;
            m_freqPriorityListEUTRA     = new Dictionary<string, string>();
            m_freqPriorityArrayEUTRA    = null;

            // This clears any flags left from earlier use if InitializeVars runs again. The next
            // Invoke then does nothing until a property is set or GenericRelease is true.
            SetDirtyBits(false);
        }

        /// <summary>
        /// Sets all three dirty flags together. Passing true makes the next Invoke use the redirect
        /// branch and the long-form LTE redirect calls.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RedirectParameters_IsDirty    = DirtyBitState;
            m_IsGenericRelease_IsDrity      = DirtyBitState;
            m_IdleMobilityControlInfo_IsDrity = DirtyBitState;
        }
    }

    /// <summary>
    /// This subclass adds no behaviour. It is marked browsable and COM-visible with an AutoDual
    /// interface, whereas the base class is hidden from the editor.
    /// </summary>
    [Serializable]
    [ComVisibleAttribute(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class InitiateRRCConnectionRelease : ReleaseRRCConnection
    {

        public InitiateRRCConnectionRelease(eNodeB instance)
            : base(instance)
        {
            // The base constructor has already stored this instance and run InitializeVars.
            eNodeBRef = instance;
        }

    }


}
