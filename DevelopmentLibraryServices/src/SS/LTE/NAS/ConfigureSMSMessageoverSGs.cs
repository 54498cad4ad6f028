/*
 * Holds the settings for SMS over SGs as a configuration step: two acknowledgement wait times,
 * plus a number, type and plan for each of the Orig, Recip and Sc addresses. Each property setter
 * stores its value and raises one of four dirty flags, one per group, so the flags record which
 * groups have been written since the last reset. The constructor keeps the NAS object and calls
 * InitializeVars, which loads the defaults and then clears every flag through SetDirtyBits.
 * Nothing here sends the values to an instrument.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSMSMessageoverSGs : BaseConfigurationStep
    {
        /// <summary>
        /// There is one flag per group. WaitTime covers both wait times, and Orig, Recip and Sc
        /// each cover the address, type and plan of that address. A setter raises its group's flag
        /// even when the new value equals the old one.
        /// </summary>
        private bool m_ConfigureSMSOverSGs_WaitTimeIsDirty;
        private bool m_ConfigureSMSOverSGs_Orig_IsDirty;
        private bool m_ConfigureSMSOverSGs_Recip_IsDirty;
        private bool m_ConfigureSMSOverSGs_Sc_IsDirty;

        //Private member variables

        //Misc.
        private int m_CpAckWaitTime;
        private int m_RpAckWaitTime;

        //Orig.Address
        private string m_OrigAddress;
        private SMSAddressTypeEnum m_OrigAddrType;
        private SMSAddressPlanEnum m_OrigAddrPlan;

        //Recip.Address
        private string m_RecipAddress;
        private SMSAddressTypeEnum m_RecipAddrType;
        private SMSAddressPlanEnum m_RecipAddrPlan;

        //Sc.Address
        private string m_ScAddress;
        private SMSAddressTypeEnum m_ScAddrType;
        private SMSAddressPlanEnum m_ScAddrPlan;

        //Public Getters and Setters

        //Misc.
        [CategoryAttribute("Misc.")]
        public int CpAckWaitTime
        {
            get
            {
                return m_CpAckWaitTime;
            }

            set
            {
                m_CpAckWaitTime = value;
                // The flag is shared with RpAckWaitTime, so writing either wait time marks both as
                // changed.
                m_ConfigureSMSOverSGs_WaitTimeIsDirty = true;
            }
        }

        [CategoryAttribute("Misc.")]
        public int RpAckWaitTime
        {
            get
            {
                return m_RpAckWaitTime;
            }

            set
            {
                m_RpAckWaitTime = value;
                m_ConfigureSMSOverSGs_WaitTimeIsDirty = true;
            }
        }

        //Orig.Address
        [CategoryAttribute("Orig. Address")]
        public string OrigAddr
        {
            get
            {
                return m_OrigAddress;
            }

            set
            {
                m_OrigAddress = value;
                // All three Orig properties raise this same flag, so changing only the type or the
                // plan also marks the whole address group.
                m_ConfigureSMSOverSGs_Orig_IsDirty = true;
            }
        }

        [CategoryAttribute("Orig. Address")]
        public SMSAddressTypeEnum OrigAddrType
        {
            get
            {
                return m_OrigAddrType;
            }

            set
            {
                m_OrigAddrType = value;
                m_ConfigureSMSOverSGs_Orig_IsDirty = true;
            }
        }

        [CategoryAttribute("Orig. Address")]
        public SMSAddressPlanEnum OrigAddrPlan
        {
            get
            {
                return m_OrigAddrPlan;
            }

            set
            {
                m_OrigAddrPlan = value;
                m_ConfigureSMSOverSGs_Orig_IsDirty = true;
            }
        }

        //Recip.Address
        [CategoryAttribute("Recip. Address")]
        public string RecipAddr
        {
            get
            {
                return m_RecipAddress;
            }

            set
            {
                m_RecipAddress = value;
                // The Recip and Sc groups follow the same pattern: any one of their three
                // properties raises that group's single flag.
                m_ConfigureSMSOverSGs_Recip_IsDirty = true;
            }
        }

        [CategoryAttribute("Recip. Address")]
        public SMSAddressTypeEnum RecipAddrType
        {
            get
            {
                return m_RecipAddrType;
            }

            set
            {
                m_RecipAddrType = value;
                m_ConfigureSMSOverSGs_Recip_IsDirty = true;
            }
        }

        [CategoryAttribute("Recip. Address")]
        public SMSAddressPlanEnum RecipAddrPlan
        {
            get
            {
                return m_RecipAddrPlan;
            }

            set
            {
                m_RecipAddrPlan = value;
                m_ConfigureSMSOverSGs_Recip_IsDirty = true;
            }
        }

        //Sc.Address
        [CategoryAttribute("Sc. Address")]
        public string ScAddr
        {
            get
            {
                return m_ScAddress;
            }

            set
            {
                m_ScAddress = value;
                m_ConfigureSMSOverSGs_Sc_IsDirty = true;
            }
        }

        [CategoryAttribute("Sc. Address")]
        public SMSAddressTypeEnum ScAddrType
        {
            get
            {
                return m_ScAddrType;
            }

            set
            {
                m_ScAddrType = value;
                m_ConfigureSMSOverSGs_Sc_IsDirty = true;
            }
        }

        [CategoryAttribute("Sc. Address")]
        public SMSAddressPlanEnum ScAddrPlan
        {
            get
            {
                return m_ScAddrPlan;
            }

            set
            {
                m_ScAddrPlan = value;
                m_ConfigureSMSOverSGs_Sc_IsDirty = true;
            }
        }

        /// <summary>
        /// [NonSerialized] keeps this reference out of serialized data, so a deserialized step has
        /// NASRef as null.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef = null;

        /// <summary>
        /// Stores the owner before InitializeVars runs, although InitializeVars here does not read
        /// it.
        /// </summary>
        public ConfigureSMSMessageoverSGs(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// The fields are set directly rather than through the properties, so loading the defaults
        /// raises no flag. The closing SetDirtyBits(false) also clears any flags left by earlier
        /// property writes if this runs again. Both wait times default to 12, and each address
        /// defaults to NationalNumber with eAAISDNorTelephonyNumberPlan.
        /// </summary>
        protected override void InitializeVars()
        {
            //Misc.
            m_CpAckWaitTime = 12;
            m_RpAckWaitTime = 12;

            //Orig.Address
            m_OrigAddress = "5550100001";
            m_OrigAddrType = SMSAddressTypeEnum.NationalNumber;
            m_OrigAddrPlan = SMSAddressPlanEnum.eAAISDNorTelephonyNumberPlan;

            //Recip.Address
            m_RecipAddress = "5550100002";
            m_RecipAddrType = SMSAddressTypeEnum.NationalNumber;
            m_RecipAddrPlan = SMSAddressPlanEnum.eAAISDNorTelephonyNumberPlan;

            //Sc.Address
            m_ScAddress = "5550100003";
            m_ScAddrType = SMSAddressTypeEnum.NationalNumber;
            m_ScAddrPlan = SMSAddressPlanEnum.eAAISDNorTelephonyNumberPlan;

            SetDirtyBits(false);
        }

        /// <summary>
        /// Writes the same state to all four flags: true marks every group as changed and false
        /// clears them all. A single group can only be marked through its own properties.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ConfigureSMSOverSGs_WaitTimeIsDirty = DirtyBitState;
            m_ConfigureSMSOverSGs_Sc_IsDirty = DirtyBitState;
            m_ConfigureSMSOverSGs_Recip_IsDirty = DirtyBitState;
            m_ConfigureSMSOverSGs_Orig_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// The values are explicit and not contiguous (2 and 5 to 7 are skipped), so an integer
        /// cast to this enum may have no named member.
        /// </summary>
        public enum SMSAddressPlanEnum : int
        {
            eAAUnKnownNumberingPlan = 0, 
            eAAISDNorTelephonyNumberPlan = 1, 
            eAADataNumberingPlan = 3, 
            eAATelexNumberingPlan = 4, 
            eAANationalNumberingPlan = 8
        }

        /// <summary>
        /// The values run from 0 to 2, but as an int-backed enum it accepts any other integer by
        /// cast without error.
        /// </summary>
        public enum SMSAddressTypeEnum : int
        {
            UnKnownNumberType = 0, 
            InternationalNumber = 1, 
            NationalNumber = 2
        }
    }
}
