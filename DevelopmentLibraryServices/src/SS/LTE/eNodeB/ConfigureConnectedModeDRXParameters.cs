/*
 * Holds the connected-mode DRX settings for one eNodeB and sends them to the test platform on
 * Commit. Each property setter stores its value and sets a matching dirty flag; LongCycleOffset
 * and ShortCycleTimer also reject out-of-range input. Commit takes one of two paths. Without a
 * protocol tester, it writes the timers and the enable flag through the eAirAccess eNodeB object.
 * With a protocol tester, it builds one SetDRX text command and checks the reply. Dirty flags
 * decide what gets sent and are cleared after a successful send, with the DRXEnable flag tracked
 * apart from the others.
 */
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using eAirAccessInterfaces;
using System;
using System.ComponentModel;
using DevelopmentLibraryServices.SS.LTE;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    public class ConfigureConnectedModeDRXParameters : BaseConfigurationStep
    {
        #region Global Variable Declarations
        [NonSerialized]
        internal eNodeB eNodeBRef;

        /// <summary>
        /// Copied from the eNodeB at construction and used as the eAirAccess eNodeB index on the
        /// driver path; the protocol tester path reads eNodeBRef.eNodeBIndex instead.
        /// </summary>
        private int m_eNodeBIndex;

        private bool m_bDRXEnable;
        private bool m_bShortDRXEnable;
        private InactivityDRXTimerEnum m_eInactivityDRXTimer;
        private LongDRXCycleEnum m_eLongDRXCycle;
        private int m_iLongDRXCycleOffset;
        private DurationDRXTimerEnum m_eDurationDRXTimer;
        private RetransmissionDRXTimerEnum m_eRetransmissionDRXTimer;
        private ShortDRXCycleEnum m_eShortDRXCycle;
        private int m_iShortDRXCycleTimer;

        /// <summary>
        /// One flag per setting; setDirtyBit sets or clears all of them except
        /// m_bDRXEnable_IsDirty, which Commit handles on its own.
        /// </summary>
        private bool m_bDRXEnable_IsDirty;
        private bool m_bShortDRXEnable_IsDirty;
        private bool m_iLongDRXCycleOffset_IsDirty;
        private bool m_bLongDRXCycle_IsDirty;
        private bool m_bShortDRXCycle_IsDirty;
        private bool m_iShortDRXCycleTimer_IsDirty;
        private bool m_eInactivityDRXTimer_IsDirty;
        private bool m_eDurationDRXTimer_IsDirty;
        private bool m_eRetransmissionDRXTimer_IsDirty;
        #endregion

        #region Enumerations
        /// <summary>
        /// Values in these enums are positional indexes, not durations; for example psf100 is 14.
        /// The driver path casts the index across to eAirAccess, while the protocol tester path
        /// sends the member name as text.
        /// </summary>
        public enum DurationDRXTimerEnum
        {
            psf1 = 0,
            psf2 = 1,
            psf3 = 2,
            psf4 = 3,
            psf5 = 4,
            psf6 = 5,
            psf8 = 6,
            psf10 = 7,
            psf20 = 8,
            psf30 = 9,
            psf40 = 10,
            psf50 = 11,
            psf60 = 12,
            psf80 = 13,
            psf100 = 14,
            psf200 = 15,
            psf300 = 16,
            psf500 = 17,
            psf750 = 18,
            psf1280 = 19,
            psf1920 = 20,
            psf2560 = 21

        };

        /// <summary>
        /// Holds the same names and values as DurationDRXTimerEnum, which is why both can be cast
        /// to the same eAirAccess timer enum in Commit.
        /// </summary>
        public enum InactivityDRXTimerEnum
        {
            psf1 = 0,
            psf2 = 1,
            psf3 = 2,
            psf4 = 3,
            psf5 = 4,
            psf6 = 5,
            psf8 = 6,
            psf10 = 7,
            psf20 = 8,
            psf30 = 9,
            psf40 = 10,
            psf50 = 11,
            psf60 = 12,
            psf80 = 13,
            psf100 = 14,
            psf200 = 15,
            psf300 = 16,
            psf500 = 17,
            psf750 = 18,
            psf1280 = 19,
            psf1920 = 20,
            psf2560 = 21
        };

        /// <summary>
        /// The default sf40 is index 3.
        /// </summary>
        public enum LongDRXCycleEnum
        {
            sf10 = 0,
            sf20 = 1,
            sf32 = 2,
            sf40 = 3,
            sf64 = 4,
            sf80 = 5,
            sf128 = 6,
            sf160 = 7,
            sf256 = 8,
            sf320 = 9,
            sf512 = 10,
            sf640 = 11,
            sf1024 = 12,
            sf1280 = 13,
            sf2048 = 14,
            sf2560 = 15

        };

        /// <summary>
        /// This list is shorter and spaced differently from the other timers, so the default psf16
        /// is index 5 here.
        /// </summary>
        public enum RetransmissionDRXTimerEnum
        {
            psf1 = 0,
            psf2 = 1,
            psf4 = 2,
            psf6 = 3,
            psf8 = 4,
            psf16 = 5,
            psf24 = 6,
            psf33 = 7
        };

        /// <summary>
        /// The default sf2 is index 0.
        /// </summary>
        public enum ShortDRXCycleEnum
        {
            sf2 = 0,
            sf5 = 1,
            sf8 = 2,
            sf10 = 3,
            sf16 = 4,
            sf20 = 5,
            sf32 = 6,
            sf40 = 7,
            sf64 = 8,
            sf80 = 9,
            sf128 = 10,
            sf160 = 11,
            sf256 = 12,
            sf320 = 13,
            sf512 = 14,
            sf640 = 15
        };
       
        #endregion

        #region Global property declrations

        /// <summary>
        /// On the driver path, timers are only sent while this is true; timer dirty flags stay set
        /// until then, so changes made while DRX is off go out once it is enabled.
        /// </summary>
        [Category("Long DRX"),
        Description("Enable flag for Long DRX Default false")]
        public bool DRXEnable
        {
            get
            {
                return this.m_bDRXEnable;
            }
            set
            {
                this.m_bDRXEnable = value;
                this.m_bDRXEnable_IsDirty = true;
            }
        }
        /// <summary>
        /// Sent alongside the timers rather than on its own, so changing it alone makes Commit
        /// resend the whole timer set.
        /// </summary>
        [Category("Short DRX"),
        Description("Enable flag for Short DRX Default false")]
        public bool ShortDRXEnable
        {
            get
            {
                return this.m_bShortDRXEnable;
            }
            set
            {
                this.m_bShortDRXEnable = value;
                this.m_bShortDRXEnable_IsDirty = true;
            }
        }
        [Category("Long DRX"),
        Description("LongCycle value for DRX Default sf40 ")]
        public LongDRXCycleEnum LongCycle
        {
            get
            {
                return this.m_eLongDRXCycle;
            }
            set
            {
                this.m_eLongDRXCycle = value;
                this.m_bLongDRXCycle_IsDirty = true;
            }
        }

        /// <summary>
        /// Accepted range is 0 to 9; an out-of-range value throws before anything is stored,
        /// leaving the old value and dirty state unchanged.
        /// </summary>
        [Category("Long DRX"),
        Description("Offset for the Long DRX Cycle Default 0 ")]
        public int LongCycleOffset
        {
            get
            {
                return this.m_iLongDRXCycleOffset;
            }
            set
            {
                if (Convert.ToInt32(value) > 9 || Convert.ToInt32(value) < 0)
                {
                    throw new System.Exception("SetDRX Input m_iLongDRXCycleOffset Invaild, must beween 0~9:" + value);
                }
                this.m_iLongDRXCycleOffset = value;
                this.m_iLongDRXCycleOffset_IsDirty = true;
            }
        }

        [Category("Short DRX"),
        Description("ShortCycle value for DRX Default sf2 ")]
        public ShortDRXCycleEnum ShortCycle
        {
            get
            {
                return this.m_eShortDRXCycle;
            }
            set
            {
                this.m_eShortDRXCycle = value;
                this.m_bShortDRXCycle_IsDirty = true;
            }
        }
        /// <summary>
        /// Accepted range is 1 to 16, checked the same way as LongCycleOffset. The protocol tester
        /// path sends this value under the ShortCycleOffset key.
        /// </summary>
        [Category("Short DRX"),
        Description("Timer for the Short DRX Cycle Default 1 ")]
        public int ShortCycleTimer
        {
            get
            {
                return this.m_iShortDRXCycleTimer;
            }
            set
            {
                if (Convert.ToInt32(value) > 16 || Convert.ToInt32(value) < 1)
                {
                    throw new System.Exception("SetDRX Input m_iShortDRXCycleTimer Invaild must beween 1~16:" + value);
                }
                this.m_iShortDRXCycleTimer = value;
                this.m_iShortDRXCycleTimer_IsDirty = true;
            }
        }

        [Category("General DRX"),
        Description("InactivityTimer Default psf100")]
        public InactivityDRXTimerEnum InactivityTimer
        {
            get
            {
                return this.m_eInactivityDRXTimer;
            }
            set
            {
                this.m_eInactivityDRXTimer = value;
                this.m_eInactivityDRXTimer_IsDirty = true;
            }
        }

        [Category("General DRX"),
        Description("OnDurationTimerEnum Default psf2")]
        public DurationDRXTimerEnum DurationTimer
        {
            get
            {
                return this.m_eDurationDRXTimer;
            }
            set
            {
                this.m_eDurationDRXTimer = value;
                this.m_eDurationDRXTimer_IsDirty = true;
            }
        }
        [Description("RetransmissionTimer Default psf16")]
        public RetransmissionDRXTimerEnum RetransmissionTimer
        {
            get
            {
                return this.m_eRetransmissionDRXTimer;
            }
            set
            {
                this.m_eRetransmissionDRXTimer = value;
                this.m_eRetransmissionDRXTimer_IsDirty = true;
            }
        }
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Constructor method of ConfigureConnectedModeDRXParameters
        /// </summary>
        public ConfigureConnectedModeDRXParameters( eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.m_eNodeBIndex = instance.eNodeBIndex;
            // Initialize values for class variables
            this.InitializeVars();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Assign the value to Dirty bits
        /// </summary>
        /// <param name="value">Value to be assigned</param>
        internal void setDirtyBit(bool value)
        {
            // Covers the eight timer-related flags and leaves m_bDRXEnable_IsDirty as it is.
            this.m_iLongDRXCycleOffset_IsDirty = value;
            this.m_bShortDRXEnable_IsDirty = value;
            this.m_bLongDRXCycle_IsDirty = value;
            this.m_bShortDRXCycle_IsDirty = value;
            this.m_iShortDRXCycleTimer_IsDirty = value;
            this.m_eInactivityDRXTimer_IsDirty = value;
            this.m_eDurationDRXTimer_IsDirty = value;
            this.m_eRetransmissionDRXTimer_IsDirty = value;                  
        }

        /// <summary>
        /// This method initializes variables required for ConfigureConnectedModeDRXParameters class
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_bDRXEnable = false;
            this.m_bShortDRXEnable = false;
            this.m_eInactivityDRXTimer = InactivityDRXTimerEnum.psf100;
            this.m_eLongDRXCycle = LongDRXCycleEnum.sf40;
            this.m_iLongDRXCycleOffset = 0;
            this.m_eDurationDRXTimer = DurationDRXTimerEnum.psf2;
            this.m_eRetransmissionDRXTimer = RetransmissionDRXTimerEnum.psf16;
            this.m_eShortDRXCycle = ShortDRXCycleEnum.sf2;
            this.m_iShortDRXCycleTimer = 1;
            // Set separately because setDirtyBit skips it. Together these make the first Commit
            // send the enable state on either path; on the driver path the timers wait until DRX
            // is enabled.
            this.setDirtyBit(true);
            this.m_bDRXEnable_IsDirty = true;
        }

        #endregion

        #region Methods Inherited From Base Class

        /// <summary>
        /// This Commit method reads all global variables of this class and sends command
        /// to the instrument for configuration.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // The platform must be a C8100_BSeries; any other type fails this cast, and the
                // outer catch rewraps the error as DLSException.
                C8100_BSeries c8100BS = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                // Protocol tester availability selects the path, and each path returns from inside
                // the try.
                if (!c8100BS.IsProtocolTesterAvailable)
                {
                    #region HL Driver Support
                    eAirAccess.API.eAirAccessAPI obj_eAA = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    if (this.m_bDRXEnable)
                    {
                        // Any timer flag, including ShortDRXEnable, triggers one SetDRXTimers call
                        // that carries every timer value, not just the changed ones.
                        if (this.m_iLongDRXCycleOffset_IsDirty == true ||
                            this.m_bShortDRXEnable_IsDirty == true ||
                            this.m_bLongDRXCycle_IsDirty == true ||
                            this.m_eInactivityDRXTimer_IsDirty == true ||
                            this.m_eDurationDRXTimer_IsDirty == true ||
                            this.m_eRetransmissionDRXTimer_IsDirty == true ||
                            this.m_bShortDRXCycle_IsDirty == true ||
                            this.m_iShortDRXCycleTimer_IsDirty == true)
                        {
                            // Each cast passes the local enum's numeric index straight into the
                            // eAirAccess enum of the same role.
                            eAAShortDRXCycleEnum eShortDRXCycle = (eAAShortDRXCycleEnum)this.m_eShortDRXCycle;
                            eAADRXTimerDurationEnum eDuration = (eAADRXTimerDurationEnum)this.m_eDurationDRXTimer;
                            eAADRXTimerDurationEnum eInactivityTimer = (eAADRXTimerDurationEnum)this.m_eInactivityDRXTimer;
                            eAADRXRexmitTimerDurationEnum eRexmitTimer = (eAADRXRexmitTimerDurationEnum)this.m_eRetransmissionDRXTimer;
                            eAALongDRXCycleEnum eLongDRXCycleEnum = (eAALongDRXCycleEnum)this.m_eLongDRXCycle;

                            DLSMain.InstrumentAPITrace("eAA.SetDRXTimers,eDuration, eInactivityTimer, eRexmitTimer, eLongDRXCycleEnum, m_iLongDRXCycleOffset, ShortDRXEnable, eShortDRXCycle, ShortCycleTimer",
                                eDuration, eInactivityTimer, eRexmitTimer, eLongDRXCycleEnum, this.m_iLongDRXCycleOffset,
                                this.ShortDRXEnable, eShortDRXCycle, this.ShortCycleTimer);
                            obj_eAA.LTE.eNodeB[this.m_eNodeBIndex].SetDRXTimers(eDuration, eInactivityTimer, eRexmitTimer,
                                                           eLongDRXCycleEnum, this.m_iLongDRXCycleOffset,
                                                           this.ShortDRXEnable, eShortDRXCycle,
                                                           this.ShortCycleTimer);
                            // Flags are cleared after the send, so if SetDRXTimers throws, the
                            // next Commit retries the values.
                            this.setDirtyBit(false);
                        }

                    }
                    // Runs after the timer block, so within one Commit the timers are written
                    // before DRXEnabled; when DRX is off, this write is the only one made.
                    if (this.m_bDRXEnable_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("eAA.DRXEnabled", this.m_bDRXEnable);
                        obj_eAA.LTE.eNodeB[this.m_eNodeBIndex].DRXEnabled = this.m_bDRXEnable;
                        this.m_bDRXEnable_IsDirty = false;
                    }
                    // Whatever was sent, timers or DRXEnabled alone, or nothing, reports success.
                    result = DLSResultEnum.DLS_SUCCESS;
                    return result;
                    #endregion
                }
                else
                {
                    #region HL_API support
                    // Protocol tester path: DRX enable and the timers travel together in one
                    // SetDRX command; a switch to off is sent as that command with the enable at 0.
                    if (this.m_bDRXEnable || this.m_bDRXEnable_IsDirty)
                    {
                        // Unlike the driver path, this test includes the DRXEnable flag, so
                        // switching DRX off still produces a command.
                        if (this.m_iLongDRXCycleOffset_IsDirty == true ||
                            this.m_bDRXEnable_IsDirty == true ||
                            this.m_bShortDRXEnable_IsDirty == true ||
                            this.m_bLongDRXCycle_IsDirty == true ||
                            this.m_eInactivityDRXTimer_IsDirty == true ||
                            this.m_eDurationDRXTimer_IsDirty == true ||
                            this.m_eRetransmissionDRXTimer_IsDirty == true ||
                            this.m_bShortDRXCycle_IsDirty == true ||
                            this.m_iShortDRXCycleTimer_IsDirty == true)
                        {
                            string strDRXEnable = this.m_bDRXEnable ? "1" : "0";
                            string strShortDRXEnable = this.m_bShortDRXEnable ? "1" : "0";
                            // The cell number is one-based: eNodeBIndex 0 gives cell1. Enum fields
                            // go in by member name, so with the defaults the command carries
                            // LongCycleonDurationTimer psf2, LongCycle sf40 and LongCycleOffset 0.
                            string strSetDRXCmd = "cell" + (this.eNodeBRef.eNodeBIndex + 1).ToString() +
                                ":SetDRX:LongCycleDRXEnable " + strDRXEnable +
                                ";LongCycleonDurationTimer " + this.m_eDurationDRXTimer +
                                ";LongCycleInactivityTimer  " + this.m_eInactivityDRXTimer +
                                ";LongCycleRetransmissionTimer " + this.m_eRetransmissionDRXTimer +
                                ";LongCycle " + this.m_eLongDRXCycle +
                                ";LongCycleOffset " + this.m_iLongDRXCycleOffset +
                                ";ShortCycleDRXEnable " + strShortDRXEnable +
                                ";ShortCycle  " + this.m_eShortDRXCycle +
                                ";ShortCycleOffset " + this.m_iShortDRXCycleTimer;

                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObject" + this.eNodeBRef.eNodeBIndex.ToString() + ": ", strSetDRXCmd);
                            string strRetMsg = c8100BS.PTObject.SendSCPICmdToPT(strSetDRXCmd);
                            string resVal = null;
                            string resDescription = null;
                            // The reply is split into a result code and a description; only a
                            // result code of "0" counts as success.
                            LTEDefinition.GetResultAndDescriptionFromPTSCPICmdResp(strRetMsg, out resVal, out resDescription);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObject.SetDRX Cmd Resp resVal:" + resVal + "resDespription: " + resDescription);
                            if (resVal == "0")
                            {
                                DLSLogging.Trace("SetDRX Command sent successfully!");
                            }
                            else
                            {
                                // This throws before setDirtyBit(false), so a rejected command
                                // leaves the flags set for the next Commit.
                                throw new System.Exception("SetDRX Set Failed Command HL API's return value:" + resVal + ",Descrpition:" + resDescription);
                            }
                            this.setDirtyBit(false);
                        }
                    }
                    // setDirtyBit leaves DRXEnable's flag set, so on this path each Commit sends the
                    // enable state, on or off, with the timers again.
                    result = DLSResultEnum.DLS_SUCCESS;
                    return result;
                    #endregion
                }
            }
            catch (Exception err)
            {
                // Any exception from either path, including a rejected SetDRX command, leaves as a
                // DLSException; otherwise the method exits only through the two success returns.
                throw new DLSException(err);
            }
        }
        #endregion
    }
}
