/*
 * Holds the MCC, IMSI_11_12 and QPCH_SUPPORTED values for one BTS's extended system parameters
 * overhead message and writes them to the network emulator. The string setters turn digit text
 * into the integer encoding that the message fields take. Every setter marks the step dirty.
 * Commit reads the current message from the instrument for this BSC and BTS, overwrites the three
 * fields, stores the message back and then clears the dirty flag. When nothing is dirty, Commit
 * makes no instrument call. The platform type picks which instrument API is used.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    /// <summary>
    /// Configures the operating parameters for the base station. It configures the mobile country code 
    /// and part of IMSI 
    /// </summary>
    /// <example>
    /// <code>c2kTestcase.BTS.ConfigureExtendedSystemParameters.MCC="001";</code>
    /// <code>c2kTestcase.BTS.ConfigureExtendedSystemParameters.IMSI_11_12="01";</code>
    /// <code>c2kTestcase.BTS.ConfigureExtendedSystemParameters.QPCH_SUPPORTED=false;</code>
    /// </example>
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ConfigureExtendedSystemParameters : BaseConfigurationStep
    {
        /// <summary>
        /// Holds the encoded value, not the typed digits, and the MCC getter returns this number,
        /// so setting "001" reads back as "990".
        /// </summary>
        private int m_MCC;
        /// <summary>
        /// Holds the encoded two-digit value, so setting "01" reads back as "90".
        /// </summary>
        private int m_IMSI_11_12;
        /// <summary>
        /// Kept as 0 or 1 because Commit passes it to the same integer SetField call as the other
        /// two fields.
        /// </summary>
        private int m_QPCH_SUPPORTED;
        /// <summary>
        /// Set by every setter and by InitializeVars. Commit sends the message only while this is
        /// true and clears it only after the write back returns.
        /// </summary>
        private bool m_ExtSystemParameters_IsDirty;

        /// <summary>
        /// Excluded from serialization; only the constructor assigns it.
        /// </summary>
        [System.NonSerialized]
        private BTS BTSRef = null;

        /// <summary>
        /// The mobile station country code for the overhead message
        /// </summary>
        public string MCC
        {
            get
            {
                return m_MCC.ToString();
            }
            set
            {
                int i_DigitVal;
                string s_Value = "";
                // Only the first three characters are read. A shorter string makes Substring
                // throw, a non-digit makes Convert.ToInt32 throw, and any extra characters are
                // ignored.
                s_Value = value.Substring(0, 1);
                i_DigitVal = (Convert.ToInt32(s_Value));
                // A 0 digit counts as 10, so each digit becomes a value from 1 to 10.
                if (i_DigitVal == 0)
                    i_DigitVal = 10;
                int i_Mul1 = i_DigitVal;
                s_Value = value.Substring(1, 1);
                i_DigitVal = (Convert.ToInt32(s_Value));
                if (i_DigitVal == 0)
                    i_DigitVal = 10;
                int i_Mul2 = i_DigitVal;
                s_Value = value.Substring(2, 1);
                i_DigitVal = (Convert.ToInt32(s_Value));
                if (i_DigitVal == 0)
                    i_DigitVal = 10;
                int i_Mul3 = i_DigitVal;
                // Subtracting 111 takes one from each weighted digit. "310" gives 10 + 10 + 300 -
                // 111 = 209, and "001" gives 1 + 100 + 1000 - 111 = 990, so results run from 0 to
                // 999.
                m_MCC = i_Mul3 + (i_Mul2 * 10) + (i_Mul1 * 100) - 111;
                m_ExtSystemParameters_IsDirty = true;
            }
        }
        /// <summary>
        /// This field contains bits 11 and 12 of the IMSI.
        /// </summary>
        public string IMSI_11_12
        {
            get
            {
                return m_IMSI_11_12.ToString();
            }
            set
            {
                int i_DigitVal;
                string s_Value = "";
                // Only the first two characters are read, and short or non-digit text throws as in
                // MCC.
                s_Value = value.Substring(0, 1);
                i_DigitVal = (Convert.ToInt32(s_Value));
                if (i_DigitVal == 0)
                {
                    i_DigitVal = 10;
                }
                int i_Mul1 = i_DigitVal;
                s_Value = value.Substring(1, 1);
                i_DigitVal = (Convert.ToInt32(s_Value));
                if (i_DigitVal == 0)
                {
                    i_DigitVal = 10;
                }
                int i_Mul2 = i_DigitVal;
                // Uses the same scheme with two digits. "12" gives 2 + 10 - 11 = 1, and "01" gives
                // 1 + 100 - 11 = 90, so results run from 0 to 99.
                m_IMSI_11_12 = i_Mul2 + (i_Mul1 * 10) - 11;
                m_ExtSystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Qpch supported field for over head message
        /// </summary>
        public bool QPCH_SUPPORTED
        {
            get
            {
                int iIntVal = this.m_QPCH_SUPPORTED;
                // Any nonzero stored value reads as true.
                if (iIntVal == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if(value)
                    this.m_QPCH_SUPPORTED = 1;
                else
                    this.m_QPCH_SUPPORTED = 0;
                m_ExtSystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Constructor to create  ConfigureExtendedSystemParameters object with BTS instance 
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureExtendedSystemParameters(BTS instance)
        {
            BTSRef = instance;
            InitializeVars();
        }
       
        protected override void InitializeVars()
        {
            // These defaults lie outside anything the MCC and IMSI setters can produce (0..999 and
            // 0..99). Setting the dirty flag makes the first Commit send them.
            m_MCC = 1023;
            m_IMSI_11_12 = 127;
            m_QPCH_SUPPORTED = 0;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ExtSystemParameters_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_ExtSystemParameters_IsDirty)
                {
                    // BSCIndex and BTSIndex count from 0, while the emulator's BSC and BTS
                    // collections are indexed from 1 here, so both add 1.
                    int iBSCIndex = BTSRef.BSCRef.BSCIndex + 1;
                    int iBtsIndex = BTSRef.BTSIndex + 1;

                    string strTrace = "eAA.CDMA.BSC[" + iBSCIndex.ToString() + "].BTS[" + iBtsIndex.ToString() + "].GetOverHeadMessage";
                    DLSMain.InstrumentAPITrace(strTrace, AAOverheadMsgEnum.eAAOverheadMsg_Sync80);
                    // On the 8100 Q-series platform the message goes through the SR3452 handle; on
                    // any other platform it goes through the E2010 instrument's eAirAccess object.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == BTSRef.BSCRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        object Instrument = (BTSRef.BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR));
                        // The existing message is fetched first, so its other fields keep the
                        // values the instrument holds; only the three fields below are overwritten
                        // before SetOverheadMessage stores it back.
                        CDMAMessage msg = ((Miroria.AirAccessLib30.IAirAccessAPI)Instrument).BSC[iBSCIndex].BTS[iBtsIndex].GetOverheadMessage(AAOverheadMsgEnum.eAAOverheadMsg_ExtendedSystemParameters);
                        msg.SetField(this.m_MCC, "MCC", 1, 1, 1, 1);
                        msg.SetField(this.m_IMSI_11_12, "IMSI_11_12", 1, 1, 1, 1);
                        msg.SetField(this.m_QPCH_SUPPORTED, "QPCH_SUPPORTED", 1, 1, 1, 1);
                        ((Miroria.AirAccessLib30.IAirAccessAPI)Instrument).BSC[BTSRef.BSCRef.BSCIndex + 1].BTS[BTSRef.BTSIndex + 1].SetOverheadMessage(AAOverheadMsgEnum.eAAOverheadMsg_ExtendedSystemParameters, msg);
                    }
                    else
                    {
                        eAirAccessAPI eAAObj = ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        CDMAMessage msg = eAAObj.CDMA.BSC[iBSCIndex].BTS[iBtsIndex].GetOverheadMessage(AAOverheadMsgEnum.eAAOverheadMsg_ExtendedSystemParameters);
                        msg.SetField(this.m_MCC, "MCC", 1, 1, 1, 1);
                        msg.SetField(this.m_IMSI_11_12, "IMSI_11_12", 1, 1, 1, 1);
                        msg.SetField(this.m_QPCH_SUPPORTED, "QPCH_SUPPORTED", 1, 1, 1, 1);
                        eAAObj.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1].BTS[BTSRef.BTSIndex + 1].SetOverheadMessage(AAOverheadMsgEnum.eAAOverheadMsg_ExtendedSystemParameters, msg);
                    }
                    // Reached only when the instrument calls return. An exception skips this line
                    // and leaves the step dirty.
                    m_ExtSystemParameters_IsDirty = false;
                }
                // A step that is not dirty also reports success without touching the instrument.
                Result = DLSResultEnum.DLS_SUCCESS;
            }

            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying the original's text, so
                // this method returns DLS_SUCCESS or throws.
                throw new Exception("Exception while Configuring CDMA BTS LAYER3" + ex);
            }
            return Result;
        }

        /// <summary>
        /// Commits the Test Case configuration to the Load Emulator.
        /// </summary>
        /// <returns>Test Execution step success state - DLS_SUCCESS or DLS_ERROR.</returns>
        public DLSResultEnum Commit(string MCC, string IMSI_11_12, bool QPCH_SUPPORTED)
        {
            // Assigns through the property setters so the digit encoding and the dirty flag apply.
            // Each setter marks the step dirty, so this overload always sends the message.
            this.MCC = MCC;
            this.IMSI_11_12 = IMSI_11_12;
            this.QPCH_SUPPORTED = QPCH_SUPPORTED;
            return this.Commit();
        }

    }//END OF CLASS
}
