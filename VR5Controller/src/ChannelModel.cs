/*
 * Holds the settings of one channel model: its number, center frequency, fading propagation model,
 * and the bypass mode and type that can replace fading with a static path. Each property carries
 * Category, Description, DisplayName and PropertyOrder attributes, which group it under "1.
 * General" and give it an order value from 100 to 500 for a property editor. The number comes from
 * the constructor and cannot be changed afterwards. The other four properties have public setters
 * with no checks. The nested enums list the choices for the fading model, bypass type and bypass
 * mode.
 */
using System;
using AccessPointController;
using System.ComponentModel;

namespace VR5Controller
{
    public class ChannelModel
    {
        /// <summary>
        /// The constructor always overwrites this value, so the initial 1 is never observed.
        /// </summary>
        private int _chanModelNum = 1;

        // the following are specific to the Propagation Condition Model

        private double _frequency = 2450.0;

        /// <summary>
        /// The defaults for a new model are center frequency 2450, WLAN_TGn_A_NLOS as the fading
        /// model, and Bypass_BA_Direction as the bypass mode.
        /// </summary>
        private FadingPropModel _propModel = FadingPropModel.WLAN_TGn_A_NLOS;

        // the following are specific to the Bypass Mode
        private PropBypassMode _propBypassMode = PropBypassMode.Bypass_BA_Direction;
        /// <summary>
        /// This field has no initializer, so it starts at the enum's zero value, SISO.
        /// </summary>
        private PropBypassType _bypassType;

        

        [Category("1. General")]
        [Description("Channel Model Number.")]
        [DisplayName("Channel Model Number")]
        [PropertyOrder(100)]
        public int ChanModelNumber
        {
            // There is no setter, so only the constructor sets this value.
            get { return _chanModelNum; }
        }

        [Category("1. General")]
        [Description("Center Frequency for associated links.")]
        [DisplayName("Center Frequency")]
        [PropertyOrder(200)]
        public double Frequency
        {
            get { return _frequency; }
            // The value is stored as given, with no range check.
            set { _frequency = value; }
        }

        [Category("1. General")]
        [Description("Channel model's Propagation Conditions selection.")]
        [DisplayName("Propagation Conditions Model")]
        [PropertyOrder(300)]
        public FadingPropModel FadeModel
        {
            get { return _propModel; }
            // Any member of FadingPropModel is accepted, including a number that was cast to the
            // enum.
            set { _propModel = value; }
        }

        [Category("1. General")]
        [Description("Optional bypassing of propagation conditions, replacing with static path pass-through.")]
        [DisplayName("Propagation Bypass Mode")]
        [PropertyOrder(400)]
        public PropBypassMode BypassMode
        {
            get { return _propBypassMode; }
            set { _propBypassMode = value; }
        }

        [Category("1. General")]
        [Description("Specify model for static bypass condition.")]
        [DisplayName("Propagation Bypass Type")]
        [PropertyOrder(500)]
        public PropBypassType BypassType
        {
            get { return _bypassType; }
            set { _bypassType = value; }
        }

        /// <summary>
        /// Members are numbered in three runs. The TGac entries run from 0 to 9, the TGn entries
        /// restart at 50 (so WLAN_TGn_A_NLOS is 51), and the rest count up from 100. Each implicit
        /// member takes the previous value plus one, so inserting a member inside a run shifts the
        /// numbers of every later member in that run.
        /// </summary>
        public enum FadingPropModel
        {
            WLAN_TGac_B_LOS,
            WLAN_TGac_B_NLOS,
            WLAN_TGac_C_LOS_PR,
            WLAN_TGac_C_NLOS_PR,
            WLAN_TGac_D_LOS_PR,
            WLAN_TGac_D_NLOS_PR,
            WLAN_TGac_E_LOS_PR,
            WLAN_TGac_E_NLOS_PR,
            WLAN_TGac_F_LOS_NFL_PR,
            WLAN_TGac_F_NLOS_NFL_PR,

            WLAN_TGn_A_LOS = 50,
            WLAN_TGn_A_NLOS,
            WLAN_TGn_B_LOS,
            WLAN_TGn_B_NLOS,
            WLAN_TGn_C_LOS,
            WLAN_TGn_C_NLOS,
            WLAN_TGn_D_LOS,
            WLAN_TGn_D_NLOS,
            WLAN_TGn_E_LOS,
            WLAN_TGn_E_NLOS,
            WLAN_TGn_F_LOS_NFL,
            WLAN_TGn_F_NLOS_NFL,

            /// <summary>
            /// The numbers follow declaration order, not delay: WLAN_ExpDecay_AG_BI_25ns is 107,
            /// one after the 250ns entry at 106. The HIPERLAN and JTC94 entries continue the same
            /// run, so WLAN_HIPERLAN_A_50ns is 148 and WLAN_JTC94_Residential_C is 161.
            /// </summary>
            WLAN_ExpDecay_AG_BI_100ns = 100,
            WLAN_ExpDecay_AG_BI_125ns,
            WLAN_ExpDecay_AG_BI_150ns,
            WLAN_ExpDecay_AG_BI_175ns,
            WLAN_ExpDecay_AG_BI_200ns,
            WLAN_ExpDecay_AG_BI_225ns,
            WLAN_ExpDecay_AG_BI_250ns,
            WLAN_ExpDecay_AG_BI_25ns,
            WLAN_ExpDecay_AG_BI_275ns,
            WLAN_ExpDecay_AG_BI_300ns,
            WLAN_ExpDecay_AG_BI_50ns,
            WLAN_ExpDecay_AG_BI_75ns,
            WLAN_ExpDecay_AG_UNI_100ns,
            WLAN_ExpDecay_AG_UNI_125ns,
            WLAN_ExpDecay_AG_UNI_150ns,
            WLAN_ExpDecay_AG_UNI_175ns,
            WLAN_ExpDecay_AG_UNI_200ns,
            WLAN_ExpDecay_AG_UNI_225ns,
            WLAN_ExpDecay_AG_UNI_250ns,
            WLAN_ExpDecay_AG_UNI_25ns,
            WLAN_ExpDecay_AG_UNI_275ns,
            WLAN_ExpDecay_AG_UNI_300ns,
            WLAN_ExpDecay_AG_UNI_50ns,
            WLAN_ExpDecay_AG_UNI_75ns,
            WLAN_ExpDecay_B_BI_100ns,
            WLAN_ExpDecay_B_BI_125ns,
            WLAN_ExpDecay_B_BI_150ns,
            WLAN_ExpDecay_B_BI_175ns,
            WLAN_ExpDecay_B_BI_200ns,
            WLAN_ExpDecay_B_BI_225ns,
            WLAN_ExpDecay_B_BI_250ns,
            WLAN_ExpDecay_B_BI_25ns,
            WLAN_ExpDecay_B_BI_275ns,
            WLAN_ExpDecay_B_BI_300ns,
            WLAN_ExpDecay_B_BI_50ns,
            WLAN_ExpDecay_B_BI_75ns,
            WLAN_ExpDecay_B_UNI_100ns,
            WLAN_ExpDecay_B_UNI_125ns,
            WLAN_ExpDecay_B_UNI_150ns,
            WLAN_ExpDecay_B_UNI_175ns,
            WLAN_ExpDecay_B_UNI_200ns,
            WLAN_ExpDecay_B_UNI_225ns,
            WLAN_ExpDecay_B_UNI_250ns,
            WLAN_ExpDecay_B_UNI_25ns,
            WLAN_ExpDecay_B_UNI_275ns,
            WLAN_ExpDecay_B_UNI_300ns,
            WLAN_ExpDecay_B_UNI_50ns,
            WLAN_ExpDecay_B_UNI_75ns,
            WLAN_HIPERLAN_A_50ns,
            WLAN_HIPERLAN_B_100ns,
            WLAN_HIPERLAN_C_150ns,
            WLAN_HIPERLAN_D_140ns,
            WLAN_HIPERLAN_E_250ns,
            WLAN_JTC94_Commercial_A,
            WLAN_JTC94_Commercial_B,
            WLAN_JTC94_Commercial_C,
            WLAN_JTC94_Office_A,
            WLAN_JTC94_Office_B,
            WLAN_JTC94_Office_C,
            LAN_JTC94_Residential_A,
            WLAN_JTC94_Residential_B,
            WLAN_JTC94_Residential_C,

            



        };

        /// <summary>
        /// SISO is 0, which is the default for any field of this type.
        /// </summary>
        public enum PropBypassType
        {
            SISO,
            BUTLER
        }

        /// <summary>
        /// Fade_Both_Directions is 0, while the ChannelModel default, Bypass_BA_Direction, is 2.
        /// </summary>
        public enum PropBypassMode
        {
            Fade_Both_Directions,
            Bypass_AB_Direction,
            Bypass_BA_Direction,
            Bypass_Both_Directions
        }

        /// <summary>
        /// Converts a zero-based index into the one-based number that is displayed: index 0 gives
        /// model 1, and index 3 gives model 4.
        /// </summary>
        public ChannelModel(int ChanIndex)
        {
            _chanModelNum = ChanIndex + 1;
        }
    }
}
