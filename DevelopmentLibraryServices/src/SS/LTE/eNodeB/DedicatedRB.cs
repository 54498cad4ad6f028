/*
 * Holds the settings of one LTE dedicated radio bearer: its number, RLC mode and polling, ROHC
 * options, timers, retransmission threshold and sequence-number field lengths. Each setter except
 * the bearer number stores its value and raises its own dirty flag. InitializeVars loads the
 * defaults with every flag raised, so before the first successful Commit every value counts as
 * changed. Commit hands the bearer number to the RLC object given to the constructor and lowers
 * all flags only when that call returns DLS_SUCCESS; the two Commit overloads set the number plus
 * one field and then run the same Commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    //
    // Dedicated Radio Bearer - Construct to configure the parameters to be used for Dedicated RB
    //
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class DedicatedRB : BaseConfigurationStep
    {
        //
        // Refernce to RLC 
        //
        [NonSerialized]
        internal RLC RLCRef = null;

        /// <summary>
        /// Numbering starts at 1, so DRB_1 to DRB_8 have values 1 to 8 and the default value 0
        /// names no member; InitializeVars sets DRB_1 to avoid it.
        /// </summary>
        public enum DRBEnum
        {
            DRB_1 = 1,
            DRB_2,
            DRB_3,
            DRB_4,
            DRB_5,
            DRB_6,
            DRB_7,
            DRB_8
        };
        /// <summary>
        /// The only value Commit passes to RLC.ConfigureDRB; its setter raises no dirty flag.
        /// </summary>
        DRBEnum m_DRBNumber;
        public DRBEnum DRBNum
        {
            get { return m_DRBNumber; }
            set { m_DRBNumber = value; }
        }
        #region RLC SECTION PARAM

        #region RLC_ModeParams_OAM_ONLY
        /// <summary>
        /// RLC_MODE_UM is 0 and RLC_MODE_AM is 1; AM is the default.
        /// </summary>
        public enum RLCModeEnum
        {
            RLC_MODE_UM,
            RLC_MODE_AM
        };
        RLCModeEnum m_RLCMode;
        public RLCModeEnum RLCMode
        {
            get { return m_RLCMode; }
            set 
            {
                m_RLCMode = value;
                ConfigDRB_RLCMode_IsDirty = true;
            }
        }

        /// <summary>
        /// Positions line up with PollPDUTriggerStrings, so members must not be reordered or
        /// inserted without changing that array.
        /// </summary>
        public enum PollPDUTriggerEnum
        {
            INFINITY,
            POLL_4_PDUS,
            POLL_8_PDUS,
            POLL_16_PDUS,
            POLL_32_PDUS,
            POLL_64_PDUS,
            POLL_128_PDUS,
            POLL_256_PDUS,
        };

        /// <summary>
        /// Indexed by the enum's integer value: POLL_128_PDUS is 6 and selects "128", and INFINITY
        /// is 0 and selects "Infinity". It is static, so every instance shares the one array.
        /// </summary>
        private static string[] PollPDUTriggerStrings =
        {
			"Infinity",
			"4",
			"8",
			"16",
			"32",
			"64",
			"128",
			"256",
		};
        PollPDUTriggerEnum m_PollPDUTrigger;
        public PollPDUTriggerEnum PollPDU
        {
            get { return m_PollPDUTrigger; }
            set
            {
                m_PollPDUTrigger = value;
                ConfigDRB_PollPDU_IsDirty = true;
            }
        }
        /// <summary>
        /// The RLC-mode and poll flags are lowered together with all the others in SetDirtyBits.
        /// </summary>
        bool ConfigDRB_RLCMode_IsDirty;
        bool ConfigDRB_PollPDU_IsDirty;
        #endregion

        #region RLC_ModeParams_OAM_ROHC
        bool m_EnableRoHC;
        public bool EnableROHC
        {
            get { return m_EnableRoHC; }
            set
            {
                m_EnableRoHC = value;
                m_EnableRoHC_IsDirty = true;
            }
        }

        int m_MaxCID;
        /// <summary>
        /// No range check is made; the default set in InitializeVars is 15.
        /// </summary>
        public int MAX_CID
        {
            get { return m_MaxCID; }
            set
            {
                m_MaxCID = value;
                m_MaxCID_IsDirty = true;
            }
        }

        /// <summary>
        /// Both profile flags default to true, although ROHC itself defaults to off.
        /// </summary>
        bool m_RoHCProfile_0x0001Enable;
        public bool RoHCProfile_0x0001Enable
        {
            get { return m_RoHCProfile_0x0001Enable; }
            set
            {
                m_RoHCProfile_0x0001Enable = value;
                m_RoHCProfile_0x0001Enable_IsDirty = true;
  
            }
        }

        bool m_RoHCProfile_0x0002Enable;
        public bool RoHCProfile_0x0002Enable
        {
            get { return m_RoHCProfile_0x0002Enable; }
            set
            {
                m_RoHCProfile_0x0002Enable = value;
                m_RoHCProfile_0x0002Enable_IsDirty = true;

            }
        }
        bool m_EnableRoHC_IsDirty;
        bool m_MaxCID_IsDirty; 
        bool m_RoHCProfile_0x0001Enable_IsDirty;
        bool m_RoHCProfile_0x0002Enable_IsDirty;
        #endregion

        #region RLC_Retransmission&Prohibit_timers
        /// <summary>
        /// Members carry their value in milliseconds as the underlying integer, so casting gives
        /// the timer value directly.
        /// </summary>
        public enum StatusProhibitTimerEnum
        {
            Timer0 = 0,
            Timer5 = 5,
            Timer10 = 10,
            Timer15 = 15,
            Timer20 = 20,
            Timer25 = 25,
            Timer30 = 30,
            Timer35 = 35,
            Timer40 = 40,
            Timer45 = 45,
            Timer50 = 50,
            Timer55 = 55,
            Timer60 = 60,
            Timer65 = 65,
            Timer70 = 70,
            Timer75 = 75,
            Timer80 = 80,
            Timer85 = 85,
            Timer90 = 90,
            Timer95 = 95,
            Timer100 = 100
        };
        /// <summary>
        /// This initializer and InitializeVars both give Timer25 (25 ms); changing the default
        /// means changing both.
        /// </summary>
        StatusProhibitTimerEnum m_StatusProhibitTimer = StatusProhibitTimerEnum.Timer25;
        public StatusProhibitTimerEnum StatusProhibitTimer
        {
            get { return m_StatusProhibitTimer; }
            set 
            { 
                m_StatusProhibitTimer = value;
                m_StatusProhibitTimer_IsDirty = true;
            }
        }

        /// <summary>
        /// Values equal the threshold counts, with gaps (no 5, 7 or 9 to 15), so only these eight
        /// counts can be chosen.
        /// </summary>
        public enum MaxRLCrestransmitEnum
        {
            Threshold1 = 1,
            Threshold2 = 2,
            Threshold3 = 3,
            Threshold4 = 4,
            Threshold6 = 6,
            Threshold8 = 8,
            Threshold16 = 16,
            Threshold32 = 32
        }
        /// <summary>
        /// Built in InitializeVars and mapped to each member's position as a string: Threshold1
        /// gives "0", Threshold6 gives "4" and Threshold32 gives "7". It stays null until
        /// InitializeVars runs.
        /// </summary>
        private Dictionary<MaxRLCrestransmitEnum, string> m_MaxRetxTxThresholdDic;

        MaxRLCrestransmitEnum m_MaxRLCrestransmit;
        public MaxRLCrestransmitEnum MaxRLCrestransmit
        {
            get { return m_MaxRLCrestransmit; }
            set 
            {
                m_MaxRLCrestransmit = value;
                m_MaxRLCrestransmit_IsDirty = true;
            }
        }

        /// <summary>
        /// The underlying values are 1 and 2, so casting gives a code and not the field size in
        /// bits.
        /// </summary>
        public enum SnFieldLenEnum
        {
            SnFieldLen_size5 = 1,
            SnFieldLen_size10 = 2
        };
        SnFieldLenEnum m_UlSnFieldLen = SnFieldLenEnum.SnFieldLen_size5;
        public SnFieldLenEnum UlSnFieldLen
        {
            get { return m_UlSnFieldLen; }
            set 
            {
                m_UlSnFieldLen = value;
                m_UlSnFieldLen_IsDirty = true;
            }
        }

        SnFieldLenEnum m_DlSnFieldLen = SnFieldLenEnum.SnFieldLen_size5;
        public SnFieldLenEnum DlSnFieldLen
        {
            get { return m_DlSnFieldLen; }
            set 
            { 
                m_DlSnFieldLen = value;
                m_DlSnFieldLen_IsDirty = true;
            }
        }
        bool m_StatusProhibitTimer_IsDirty = false;
        bool m_UlSnFieldLen_IsDirty = false;
        bool m_DlSnFieldLen_IsDirty = false;
        bool m_MaxRLCrestransmit_IsDirty = false;
        #endregion
        #endregion

        /// <summary>
        /// RLCRef is stored before InitializeVars so the defaults and dictionary are ready as soon
        /// as construction ends.
        /// </summary>
        public DedicatedRB(RLC instance)
        {
            RLCRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// On failure the status is returned as it is and every dirty flag stays raised, so a later
        /// Commit still sees the same pending changes.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum dlsStatus = DLSResultEnum.DLS_SUCCESS;
            dlsStatus = RLCRef.ConfigureDRB(m_DRBNumber);
            if (dlsStatus != DLSResultEnum.DLS_SUCCESS)
            {
                return dlsStatus;
            }
            SetDirtyBits(false);
            return dlsStatus;
        }

        /// <summary>
        /// Setting the fields directly bypasses the setters, so SetDirtyBits(true) is needed to
        /// mark every default as pending. A new dictionary is created on each call, so rerunning
        /// this never meets a duplicate key in Add.
        /// </summary>
        protected override void InitializeVars()
        {
            m_DRBNumber = DRBEnum.DRB_1;
            m_PollPDUTrigger = PollPDUTriggerEnum.POLL_128_PDUS;
            m_RLCMode = RLCModeEnum.RLC_MODE_AM;
            m_EnableRoHC = false;
            m_MaxCID = 15;
            m_RoHCProfile_0x0001Enable = true;
            m_RoHCProfile_0x0002Enable = true;
            m_StatusProhibitTimer = StatusProhibitTimerEnum.Timer25;
            m_MaxRLCrestransmit = MaxRLCrestransmitEnum.Threshold4;
            m_UlSnFieldLen = SnFieldLenEnum.SnFieldLen_size5;
            m_DlSnFieldLen = SnFieldLenEnum.SnFieldLen_size5;
            SetDirtyBits(true);

            m_MaxRetxTxThresholdDic = new Dictionary<MaxRLCrestransmitEnum, string>();
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold1, "0");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold2, "1");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold3, "2");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold4, "3");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold6, "4");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold8, "5");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold16, "6");
            m_MaxRetxTxThresholdDic.Add(MaxRLCrestransmitEnum.Threshold32, "7");
        }

        /// <summary>
        /// Sets all ten dirty flags of the class to the same state; a new setting with its own flag
        /// must be added here too.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            ConfigDRB_PollPDU_IsDirty = DirtyBitState;
            ConfigDRB_RLCMode_IsDirty = DirtyBitState;
            m_EnableRoHC_IsDirty = DirtyBitState;
            m_MaxCID_IsDirty = DirtyBitState;
            m_RoHCProfile_0x0001Enable_IsDirty = DirtyBitState;
            m_RoHCProfile_0x0002Enable_IsDirty = DirtyBitState;
            m_StatusProhibitTimer_IsDirty = DirtyBitState;
            m_MaxRLCrestransmit_IsDirty = DirtyBitState;
            m_UlSnFieldLen_IsDirty = DirtyBitState;
            m_DlSnFieldLen_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// The values go through the property setters, so the RLC-mode flag is raised before Commit
        /// runs; on failure the new number and mode stay stored.
        /// </summary>
        public DLSResultEnum Commit(DRBEnum DRBNumber, RLCModeEnum RLCMode)
        {
            DRBNum = DRBNumber;
            this.RLCMode = RLCMode;
            return Commit();
        }
  
        /// <summary>
        /// Same as the RLC-mode overload, but changes the poll trigger and its flag instead.
        /// </summary>
        public DLSResultEnum Commit(DRBEnum DRBNumber, PollPDUTriggerEnum PollPDU)
        {
            DRBNum = DRBNumber;
            this.PollPDU = PollPDU;
            return Commit();
        }
    }
}
