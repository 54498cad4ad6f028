using System;
using System.ComponentModel;
using AirAccessHSLib;
using System.Diagnostics;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /**
     * @addata<UMTS_FDD>
     * @addata<UMTS_1xRTT>
     * @addata<UMTS_GSM>
     * @addata<UMTS_GPRS>
     * @addata<UMTS_LTE_FDD>
     */
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]    
    public class EnableCompressedMode : BaseActionStep, ICommitStep
    {
        //-------------------------------------------------------------
        // TYPES 
        //-------------------------------------------------------------
        [NonSerialized]
        internal WCDMA WCDMARef;
        /// <summary>
        /// The lock is static, so it is shared by every instance, including
        /// InitiateEnableCompressedMode objects. Only one Invoke at a time can program the
        /// emulator's gap patterns, so two test steps cannot interleave their pattern writes.
        /// </summary>
        [NonSerialized]
        protected static Object m_EnableCompressMode_Lock = new Object();
        public enum WCDMA_COMP_MODE_DIRECTION_ENUM
        {
            BOTH,                   ///< Both Uplink and Downlink
            UPLINK_ONLY,            ///< Uplink Only
            DOWNLINK_ONLY           ///< Downlink Only
        }

        /// <summary>
        /// The values skip 1. A purpose cast from 1, or from any number not listed, falls to the
        /// default branch of Commit(tgpsType, cmParams) and throws.
        /// </summary>
        public enum WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM
        {
            FDD         = 0,
            GSM_RSSI    = 2,
            GSM_BSIC    = 3,
            EUTRA       = 4
        }

        public enum WCDMA_COMP_MODE_TGSN_ENUM
        {
            /// <summary>
            /// The number of unused slots is 15 minus the TGSN number. For example, TGSN_4 leaves
            /// 11 slots and TGSN_8 leaves 7.
            /// </summary>
            TGSN_0 = 0,         // 15 Unused slots
            TGSN_1,             // 14 Unused slots
            TGSN_2,             // 13 Unused slots
            TGSN_3,             // 12 Unused slots
            TGSN_4,             // 11 Unused slots
            TGSN_5,             // 10 Unused slots
            TGSN_6,             // 9 Unused slots
            TGSN_7,             // 8 Unused slots
            TGSN_8,             // 7 Unused slots
            TGSN_9,             // 6 Unused slots
            TGSN_10,            // 5 Unused slots
            TGSN_11,            // 4 Unused slots
            TGSN_12,            // 3 Unused slots
            TGSN_13,            // 2 Unused slots
            TGSN_14,            // 1 Unused slots
        }

        public enum WCDMA_COMP_MODE_TGL_ENUM
        {
            /// <summary>
            /// The underlying values run 0 to 5, not the gap lengths 3, 4, 5, 7, 10 and 14. Invoke
            /// passes these values on by integer cast, so reordering or inserting members changes
            /// the gap length the emulator receives.
            /// </summary>
            TGL_3 = 0,
            TGL_4,
            TGL_5,
            TGL_7,
            TGL_10,
            TGL_14
        }

        public enum WCDMA_COMP_MODE_FRAME_TYPE_ENUM
        {
            FRAME_TYPE_A,
            FRAME_TYPE_B
        }

        public enum WCDMA_COMP_MODE_RPP_TYPE_ENUM
        {
            RPP_MODE_0,
            RPP_MODE_1
        }

        public enum WCDMA_COMP_MODE_ITP_TYPE_ENUM
        {
            ITP_MODE_0,
            ITP_MODE_1
        }
        
        /// <summary>
        /// These are the gap pattern settings for one measurement purpose. Invoke copies them into
        /// one TGPS slot with SetTGPSParams.
        /// </summary>
        public struct EnableCompressedModeTGPSParams
        {
                                               ///< 0 -> 7 = 1 -> 8 Transmission Time Intervals
            public int repetitionCount;
            /// <summary>
            /// The TGSN, TGL, frame, RPP and ITP members are cast by integer value to the
            /// namespace-level enums of the same names. Their member order has to stay in step with
            /// those types.
            /// </summary>
            public WCDMA_COMP_MODE_TGSN_ENUM tgsn;              ///< Transmission Gap Slot Number
            public WCDMA_COMP_MODE_TGL_ENUM tgl1;               ///< Transmission Gap Length (Used for first Transmission Gap)
            public WCDMA_COMP_MODE_TGL_ENUM tgl2;               ///< Transmission Gap Length (Used for second Transmission Gap)
            public int tgd;                     ///< Time interval between the start of reference slot and Transmission Gap
            public int tgpl1;                   ///< Consecutive downlink compressed mode frames in the first compressed frame
        }

        /// <summary>
        /// These are the power-control settings for one gap pattern, sent by
        /// SetTGPSPowerControlParams to the same TGPS slot as the matching gap settings.
        /// </summary>
        public struct EnableCompressedModeTGPSPowerControlParams
        {
            public WCDMA_COMP_MODE_FRAME_TYPE_ENUM frameType;           ///< TGPS frame type
            public double deltaSIR1;
            public double deltaSIRAfter1;
            public double deltaSIR2;
            public double deltaSIRAfter2;
            public WCDMA_COMP_MODE_RPP_TYPE_ENUM rppType;
            public WCDMA_COMP_MODE_ITP_TYPE_ENUM itpType;
        }

        /// <summary>
        /// This is a value type. The property getters and Commit hand out and store copies, so
        /// changing a returned copy does not change the stored settings until it is committed or
        /// assigned back.
        /// </summary>
        public struct EnableCompressedModeParams
        {
            public EnableCompressedModeTGPSParams tgpsParams;
            public EnableCompressedModeTGPSPowerControlParams tgpsPowerControlParams;
        }

        //-------------------------------------------------------------
        // PROPERTIES
        //-------------------------------------------------------------
        /**
         * \fn public bool FDD_Enable
         * \~english Sets the Boolean variable on whether or not normal mode and enhanced mode measurements are enabled (both measurement purposes performed at once).
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private bool m_FDD_Enable;
        /// <summary>
        /// Sets the Boolean variable on whether or not normal mode and enhanced mode measurements are enabled (both measurement purposes performed at once).
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public bool FDD_Enable
        {
            get
            {
                return m_FDD_Enable;
            }
            set
            {
                m_FDD_Enable = value;
            }
        }
        
        /**
         * \fn public bool GSM_Enable
         * \~english Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have only GSM measurements enabled.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private bool m_GSM_Enable;
        /// <summary>
        /// Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have only GSM measurements enabled.
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public bool GSM_Enable
        {
            get
            {
                return m_GSM_Enable;
            }
            set
            {
                m_GSM_Enable = value;
            }
        }
        
        /**
         * \fn public bool GSMBSIC_Enable
         * \~english Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have only GSM BSIC measurements enabled.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private bool m_GSMBSIC_Enable;
        /// <summary>
        /// Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have only GSM BSIC measurements enabled.
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public bool GSMBSIC_Enable
        {
            get
            {
                return m_GSMBSIC_Enable;
            }
            set
            {
                m_GSMBSIC_Enable = value;
            }
        }

        /**
         * \fn public bool EUTRA_Enable
         * \~english Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have LTE measurements enabled.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private bool m_EUTRA_Enable;
        /// <summary>
        /// Sets the Boolean variable on whether or not normal mode and enhanced mode measurements have LTE measurements enabled.
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public bool EUTRA_Enable
        {
            get
            {
                return m_EUTRA_Enable;
            }
            set
            {
                m_EUTRA_Enable = value;
            }
        }

        /**
         * \fn public WCDMA_COMP_MODE_DIRECTION_ENUM CompDirection
         * \~english Sets the direction of the measurement.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private WCDMA_COMP_MODE_DIRECTION_ENUM m_compDirection;
        /// <summary>
        /// Sets the direction of the measurement.
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public WCDMA_COMP_MODE_DIRECTION_ENUM CompDirection
        {
            get
            {
                return m_compDirection;
            }
            set
            {
                m_compDirection = value;
            }
        }
        
        /**
         * \fn public EnableCompressedModeParams FDDParams
         * \~english Yet another datatype with the underlying details for the specific radio purpose provided. 
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        internal bool m_EnableCompModeParams_IsDirty = true;
        /// <summary>
        /// Each purpose keeps its own settings whether or not it is enabled. Disabling a purpose
        /// keeps its values for a later Invoke.
        /// </summary>
        private EnableCompressedModeParams m_FDDParams;
        /// <summary>
        /// Yet another datatype with the underlying details for the specific radio purpose provided. 
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public EnableCompressedModeParams FDDParams
        {
            get
            {
                return m_FDDParams;
            }
            set
            {
                m_FDDParams = value;
            }
        }
        
        /**
         * \fn public EnableCompressedModeParams GSMParams
         * \~english Yet another datatype with the underlying details for the specific radio purpose provided. 
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private EnableCompressedModeParams m_GSMParams;
        /// <summary>
        /// Yet another datatype with the underlying details for the specific radio purpose provided. 
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public EnableCompressedModeParams GSMParams
        {
            get
            {
                return m_GSMParams;
            }
            set
            {
                m_GSMParams = value;
            }
        }
        
        /**
         * \fn public EnableCompressedModeParams GSMBSICParams
         * \~english Yet another datatype with the underlying details for the specific radio purpose provided. 
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private EnableCompressedModeParams m_GSMBSICParams;
        /// <summary>
        /// Yet another datatype with the underlying details for the specific radio purpose provided. 
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public EnableCompressedModeParams GSMBSICParams
        {
            get
            {
                return m_GSMBSICParams;
            }
            set
            {
                m_GSMBSICParams = value;
            }
        }

        /**
         * \fn public EnableCompressedModeParams EUTRAParams
         * \~english Yet another datatype with the underlying details for the specific radio purpose provided. 
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        private EnableCompressedModeParams m_EUTRAParams;
        /// <summary>
        /// Yet another datatype with the underlying details for the specific radio purpose provided. 
        /// @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
        /// </summary>
        public EnableCompressedModeParams EUTRAParams
        {
            get
            {
                return m_EUTRAParams;
            }
            set
            {
                m_EUTRAParams = value;
            }
        }


        //-------------------------------------------------------------
        // METHODS
        //-------------------------------------------------------------
        /**
         * \fn public EnableCompressedMode ( WCDMA instance)
         * \~english Constructor for the class, functionality established to set the variables necessary for the class instance.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        public EnableCompressedMode(WCDMA instance)
        {
            // The instrument handle and control mode are reached through this reference on every
            // Invoke.
            WCDMARef = instance;
            // InitializeVars runs here so a step built in code has usable defaults before any
            // Commit.
            InitializeVars();
        }

        /**
         * \fn protected override void InitializeVars()
         * \~english Initialize the variables associated with the class, for Commit Compressed Mode (LTE FDD card).
		 */
        protected override void InitializeVars()
        {
            // The defaults enable only FDD, in both directions, so a parameterless Invoke programs
            // exactly one gap pattern.
            m_FDD_Enable = true;
            m_GSM_Enable = false;
            m_GSMBSIC_Enable = false;
            m_EUTRA_Enable = false;
            m_compDirection = WCDMA_COMP_MODE_DIRECTION_ENUM.BOTH;
            // Every purpose gets default settings, even the disabled ones. Enabling one later
            // through the Invoke overloads then sends these defaults unless Commit replaced them.
            InitializeVarsFDD();
            InitializeVarsGSM();
            InitializeVarsGSMBSIC();
            InitializeVarsEUTRA();
        }

        /**
         * \fn private void InitializeVarsFDD()
         * \~English Initialize the variables associated with the class, for Commit Compressed Mode FDD (LTE FDD card).
		 */
        private void InitializeVarsFDD()
        {
            EnableCompressedModeParams newParams = new EnableCompressedModeParams();
            // A repetition count of 0 means one transmission time interval, following the 0 to 7 =
            // 1 to 8 mapping on the struct.
            newParams.tgpsParams.repetitionCount = 0;
            newParams.tgpsParams.tgsn = WCDMA_COMP_MODE_TGSN_ENUM.TGSN_4;
            newParams.tgpsParams.tgl1 = WCDMA_COMP_MODE_TGL_ENUM.TGL_7;
            newParams.tgpsParams.tgl2 = WCDMA_COMP_MODE_TGL_ENUM.TGL_5;
            newParams.tgpsParams.tgd = 0;
            newParams.tgpsParams.tgpl1 = 4;
            newParams.tgpsPowerControlParams.frameType = WCDMA_COMP_MODE_FRAME_TYPE_ENUM.FRAME_TYPE_A;
            newParams.tgpsPowerControlParams.deltaSIR1 = 1;
            newParams.tgpsPowerControlParams.deltaSIRAfter1 = 2;
            newParams.tgpsPowerControlParams.deltaSIR2 = 0.5;
            newParams.tgpsPowerControlParams.deltaSIRAfter2 = 3;
            newParams.tgpsPowerControlParams.rppType = WCDMA_COMP_MODE_RPP_TYPE_ENUM.RPP_MODE_0;
            newParams.tgpsPowerControlParams.itpType = WCDMA_COMP_MODE_ITP_TYPE_ENUM.ITP_MODE_0;
            m_FDDParams = newParams;    //struct is copied by value. not by reference.
        }

        /**
         * \fn private void InitializeVarsGSM()
         * \~English Initialize the variables associated with the class, for Commit Compressed Mode GSM (LTE FDD card).
		 */
        private void InitializeVarsGSM()
        {
            EnableCompressedModeParams newParams = new EnableCompressedModeParams();
            newParams.tgpsParams.repetitionCount = 0;
            newParams.tgpsParams.tgsn = WCDMA_COMP_MODE_TGSN_ENUM.TGSN_8;
            newParams.tgpsParams.tgl1 = WCDMA_COMP_MODE_TGL_ENUM.TGL_7;
            newParams.tgpsParams.tgl2 = WCDMA_COMP_MODE_TGL_ENUM.TGL_5;
            newParams.tgpsParams.tgd = 0;
            newParams.tgpsParams.tgpl1 = 8;
            newParams.tgpsPowerControlParams.frameType = WCDMA_COMP_MODE_FRAME_TYPE_ENUM.FRAME_TYPE_A;
            newParams.tgpsPowerControlParams.deltaSIR1 = 1;
            newParams.tgpsPowerControlParams.deltaSIRAfter1 = 2;
            newParams.tgpsPowerControlParams.deltaSIR2 = 0.5;
            newParams.tgpsPowerControlParams.deltaSIRAfter2 = 3;
            newParams.tgpsPowerControlParams.rppType = WCDMA_COMP_MODE_RPP_TYPE_ENUM.RPP_MODE_0;
            newParams.tgpsPowerControlParams.itpType = WCDMA_COMP_MODE_ITP_TYPE_ENUM.ITP_MODE_0;
            m_GSMParams = newParams;    //struct is copied by value. not by reference.
        }

        /**
         * \fn private void InitializeVarsGSMBSIC()
         * \~English Initialize the variables associated with the class, for Commit Compressed Mode GSM BSIC (LTE FDD card).
		 */
        private void InitializeVarsGSMBSIC()
        {
            EnableCompressedModeParams newParams = new EnableCompressedModeParams();
            newParams.tgpsParams.repetitionCount = 0;
            newParams.tgpsParams.tgsn = WCDMA_COMP_MODE_TGSN_ENUM.TGSN_8;                   //!!!!!!!!! NOTE: tgsn must be 4 slots or greater for BSIC
            newParams.tgpsParams.tgl1 = WCDMA_COMP_MODE_TGL_ENUM.TGL_14;
            newParams.tgpsParams.tgl2 = WCDMA_COMP_MODE_TGL_ENUM.TGL_14;
            newParams.tgpsParams.tgd = 0;
            newParams.tgpsParams.tgpl1 = 8;
            newParams.tgpsPowerControlParams.frameType = WCDMA_COMP_MODE_FRAME_TYPE_ENUM.FRAME_TYPE_A;
            // All four SIR deltas are zero for BSIC. The other purposes default to 1, 2, 0.5 and
            // 3.
            newParams.tgpsPowerControlParams.deltaSIR1 = 0;
            newParams.tgpsPowerControlParams.deltaSIRAfter1 = 0;
            newParams.tgpsPowerControlParams.deltaSIR2 = 0;
            newParams.tgpsPowerControlParams.deltaSIRAfter2 = 0;
            newParams.tgpsPowerControlParams.rppType = WCDMA_COMP_MODE_RPP_TYPE_ENUM.RPP_MODE_0;
            newParams.tgpsPowerControlParams.itpType = WCDMA_COMP_MODE_ITP_TYPE_ENUM.ITP_MODE_0;
            m_GSMBSICParams = newParams;    //struct is copied by value. not by reference.
        }

        /**
         * \fn private void InitializeVarsEUTRA()
         * \~English Initialize the variables associated with the class, for Commit Compressed Mode LTE (LTE FDD card).
		 */
        private void InitializeVarsEUTRA()
        {
            EnableCompressedModeParams newParams = new EnableCompressedModeParams();
            newParams.tgpsParams.repetitionCount = 0;
            newParams.tgpsParams.tgsn = WCDMA_COMP_MODE_TGSN_ENUM.TGSN_8;
            newParams.tgpsParams.tgl1 = WCDMA_COMP_MODE_TGL_ENUM.TGL_14;
            newParams.tgpsParams.tgl2 = WCDMA_COMP_MODE_TGL_ENUM.TGL_5;
            newParams.tgpsParams.tgd = 0;
            newParams.tgpsParams.tgpl1 = 8;
            newParams.tgpsPowerControlParams.frameType = WCDMA_COMP_MODE_FRAME_TYPE_ENUM.FRAME_TYPE_A;
            newParams.tgpsPowerControlParams.deltaSIR1 = 1;
            newParams.tgpsPowerControlParams.deltaSIRAfter1 = 2;
            newParams.tgpsPowerControlParams.deltaSIR2 = 0.5;
            newParams.tgpsPowerControlParams.deltaSIRAfter2 = 3;
            newParams.tgpsPowerControlParams.rppType = WCDMA_COMP_MODE_RPP_TYPE_ENUM.RPP_MODE_0;
            newParams.tgpsPowerControlParams.itpType = WCDMA_COMP_MODE_ITP_TYPE_ENUM.ITP_MODE_0;
            m_EUTRAParams = newParams;    //struct is copied by value. not by reference.
        }

        /**
         * \fn public DLSResultEnum Invoke(bool enableFDD, bool enableGSM, bool enableGSMBSIC)
         * \~English Method to set the object to be enabled or disabled and then call the Invoke function when there are three variables passed.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 * @param enableFDD  Indicates whether or not the radio purpose of FDD is in use
		 * @param enableGSM  Indicates whether or not the radio purpose of GSM is in use
		 * @param enableGSMBSIC   Indicates whether or not the radio purpose of GSM BSIC is in use
		 */
        public DLSResultEnum Invoke(bool enableFDD, bool enableGSM, bool enableGSMBSIC)
        {
            m_FDD_Enable = enableFDD;
            m_GSM_Enable = enableGSM;
            m_GSMBSIC_Enable = enableGSMBSIC;
            // The three-flag overload always turns EUTRA off, even if it was enabled earlier
            // through the property or the four-flag overload.
            m_EUTRA_Enable = false;
            return Invoke();
        }

        /**
         * \fn public DLSResultEnum Invoke(bool enableFDD, bool enableGSM, bool enableGSMBSIC, bool enableEUTRA)
         * \~English Method to set the object to be enabled or disabled and then call the Invoke function when there are four variable parameters passed.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 * @param enableFDD  Indicates whether or not the radio purpose of FDD is in use
		 * @param enableGSM  Indicates whether or not the radio purpose of GSM is in use
		 * @param enableGSMBSIC   Indicates whether or not the radio purpose of GSM BSIC is in use
		 * @param enableEUTRA   Indicates whether or not the radio purpose of EUTRA is in use
		 */
        public DLSResultEnum Invoke(bool enableFDD, bool enableGSM, bool enableGSMBSIC, bool enableEUTRA)
        {
            m_FDD_Enable = enableFDD;
            m_GSM_Enable = enableGSM;
            m_GSMBSIC_Enable = enableGSMBSIC;
            m_EUTRA_Enable = enableEUTRA;
            return Invoke();
        }

        /**
         * \fn public override DLSResultEnum Invoke()
         * \~English Creates instances for handling AirAccessHS library.
		 * Validates the configurations for this specific instrument and performs the substeps associated with enabling compressed mode on the instrument.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal;
            // The checks and all hardware writes happen under one lock, so the pattern count and
            // slot sequence apply to this call alone.
            lock (m_EnableCompressMode_Lock)
            {
                // This stays DLS_ERROR unless every hardware write completes or the
                // validation-mode return is taken.
                retVal = DLSResultEnum.DLS_ERROR;

                // Determine how many radio purposes are supported in compressed mode
                int numTGPS = 0;

                #region Validity Checking
                // Validity checking #1
                if ((m_FDD_Enable == false) &&
                    (m_GSM_Enable == false) &&
                    (m_GSMBSIC_Enable == false) &&
                    (m_EUTRA_Enable == false))
                {
                    // With nothing enabled no pattern would be written and SetNumTGPS would get
                    // numTGPS - 1 = -1. The call is rejected first, before any instrument access.
                    throw new DLSError("Cannot execute EnableCompressedMode.Invoke() -- at least one measurement purpose must be enabled!");
                }

                // numTGPS counts the enabled purposes, 1 to 4, and sets the count later given to
                // SetNumTGPS.
                if ((m_FDD_Enable == true)) numTGPS++;
                if ((m_GSM_Enable == true)) numTGPS++;
                if ((m_GSMBSIC_Enable == true)) numTGPS++;
                if ((m_EUTRA_Enable == true)) numTGPS++;
                //
                // Validity checking #2
                if (numTGPS > 3)
                {
                    // All four purposes at once is rejected before the hardware is touched, so no
                    // partial configuration is written.
                    throw new DLSError("Cannot execute EnableCompressedMode.Invoke() -- maximum of 3 simultaneous measurement purposes supported!");
                }
                #endregion
                #region Hardware Control
                // Perform hardware control
                try
                {
                    // Setup
                    AAHS_TGPS_TYPE_ENUM tgpsIndex = 0;
                    AAHSWrapper aaHSWrapper;
                    AirAccessHSRNCAPI ah;

                    // The instrument handle is fetched and cast before the validation-mode check.
                    // A failed lookup or cast therefore also fails in validation mode, and the
                    // catch below wraps it as DLSError.
                    aaHSWrapper = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    ah = (AirAccessHSRNCAPI)aaHSWrapper.RNC;

                    // Check if in validation mode
                    if ((WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE))
                    {
                        // Validation mode clears the dirty flag and reports success without
                        // writing any pattern or enabling gaps.
                        m_EnableCompModeParams_IsDirty = false;
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    // Call substeps
                    if (m_FDD_Enable == true)
                    {
                        // The struct is copied, so the trace and the hardware calls use one
                        // snapshot of the settings.
                        EnableCompressedModeParams cmParams = m_FDDParams;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSParams", tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_FDD, cmParams.tgpsParams.repetitionCount, cmParams.tgpsParams.tgsn, cmParams.tgpsParams.tgl1, cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        // Gap settings go to a slot before its power-control settings, and the
                        // index advances only after both are written.
                        ah.SetTGPSParams(tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_FDD, cmParams.tgpsParams.repetitionCount, (WCDMA_COMP_MODE_TGSN_ENUM)cmParams.tgpsParams.tgsn, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl1, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSPowerControlParams", tgpsIndex, cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, cmParams.tgpsPowerControlParams.rppType, cmParams.tgpsPowerControlParams.itpType);
                        ah.SetTGPSPowerControlParams(tgpsIndex, (WCDMA_COMP_MODE_FRAME_TYPE_ENUM)cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, (WCDMA_COMP_MODE_RPP_TYPE_ENUM)cmParams.tgpsPowerControlParams.rppType, (WCDMA_COMP_MODE_ITP_TYPE_ENUM)cmParams.tgpsPowerControlParams.itpType);
                        // AdvanceTgpsIndex throws once the index is already at TGPS3. That
                        // exception reaches the catch below and comes back as DLSError.
                        AdvanceTgpsIndex(ref tgpsIndex);
                    }
                    if (m_GSM_Enable == true)
                    {
                        EnableCompressedModeParams cmParams = m_GSMParams;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSParams", tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_GSM_RSSI, cmParams.tgpsParams.repetitionCount, cmParams.tgpsParams.tgsn, cmParams.tgpsParams.tgl1, cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        ah.SetTGPSParams(tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_GSM_RSSI, cmParams.tgpsParams.repetitionCount, (WCDMA_COMP_MODE_TGSN_ENUM)cmParams.tgpsParams.tgsn, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl1, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSPowerControlParams", tgpsIndex, cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, cmParams.tgpsPowerControlParams.rppType, cmParams.tgpsPowerControlParams.itpType);
                        ah.SetTGPSPowerControlParams(tgpsIndex, (WCDMA_COMP_MODE_FRAME_TYPE_ENUM)cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, (WCDMA_COMP_MODE_RPP_TYPE_ENUM)cmParams.tgpsPowerControlParams.rppType, (WCDMA_COMP_MODE_ITP_TYPE_ENUM)cmParams.tgpsPowerControlParams.itpType);
                        AdvanceTgpsIndex(ref tgpsIndex);
                    }
                    if (m_GSMBSIC_Enable == true)
                    {
                        EnableCompressedModeParams cmParams = m_GSMBSICParams;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSParams", tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_GSM_BSIC, cmParams.tgpsParams.repetitionCount, cmParams.tgpsParams.tgsn, cmParams.tgpsParams.tgl1, cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        ah.SetTGPSParams(tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_GSM_BSIC, cmParams.tgpsParams.repetitionCount, (WCDMA_COMP_MODE_TGSN_ENUM)cmParams.tgpsParams.tgsn, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl1, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSPowerControlParams", tgpsIndex, cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, cmParams.tgpsPowerControlParams.rppType, cmParams.tgpsPowerControlParams.itpType);
                        ah.SetTGPSPowerControlParams(tgpsIndex, (WCDMA_COMP_MODE_FRAME_TYPE_ENUM)cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, (WCDMA_COMP_MODE_RPP_TYPE_ENUM)cmParams.tgpsPowerControlParams.rppType, (WCDMA_COMP_MODE_ITP_TYPE_ENUM)cmParams.tgpsPowerControlParams.itpType);
                        if (tgpsIndex != AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_3) AdvanceTgpsIndex(ref tgpsIndex);
                    }

                    if (m_EUTRA_Enable == true)
                    {
                        EnableCompressedModeParams cmParams = m_EUTRAParams;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSParams", tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_EUTRA, cmParams.tgpsParams.repetitionCount, cmParams.tgpsParams.tgsn, cmParams.tgpsParams.tgl1, cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        ah.SetTGPSParams(tgpsIndex, m_compDirection, AAHS_COMP_TGMP_ENUM.AAHS_COMP_TGMP_MEASURE_EUTRA, cmParams.tgpsParams.repetitionCount, (WCDMA_COMP_MODE_TGSN_ENUM)cmParams.tgpsParams.tgsn, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl1, (WCDMA_COMP_MODE_TGL_ENUM)cmParams.tgpsParams.tgl2, cmParams.tgpsParams.tgd, cmParams.tgpsParams.tgpl1);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSPowerControlParams", tgpsIndex, cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, cmParams.tgpsPowerControlParams.rppType, cmParams.tgpsPowerControlParams.itpType);
                        ah.SetTGPSPowerControlParams(tgpsIndex, (WCDMA_COMP_MODE_FRAME_TYPE_ENUM)cmParams.tgpsPowerControlParams.frameType, cmParams.tgpsPowerControlParams.deltaSIR1, cmParams.tgpsPowerControlParams.deltaSIRAfter1, cmParams.tgpsPowerControlParams.deltaSIR2, cmParams.tgpsPowerControlParams.deltaSIRAfter2, (WCDMA_COMP_MODE_RPP_TYPE_ENUM)cmParams.tgpsPowerControlParams.rppType, (WCDMA_COMP_MODE_ITP_TYPE_ENUM)cmParams.tgpsPowerControlParams.itpType);
                        if (tgpsIndex != AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_3) AdvanceTgpsIndex(ref tgpsIndex);
                    }
                    // Call Request Compressed Mode
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetNumTGPS", (AAHS_ENABLE_TGPS_ENUM)(numTGPS - 1));
                    // The emulator takes the pattern count zero-based. One enabled purpose sends 0
                    // and three send 2.
                    ah.SetNumTGPS((AAHS_ENABLE_TGPS_ENUM)(numTGPS - 1));

                    // Enable TGPS
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSState", AAHS_BOOL_ON_OFF.AAHS_BOOL_ON_OFF_TRUE);
                    // Gaps are switched on only after every pattern and the count have been
                    // written. A failure before this point leaves the gaps not enabled by this
                    // call.
                    ah.SetTGPSState(AAHS_BOOL_ON_OFF.AAHS_BOOL_ON_OFF_TRUE);
                    retVal = DLSResultEnum.DLS_SUCCESS;
                }
                catch (Exception e)
                {
                    // The match ignores case. A message containing "active proc" becomes a
                    // DLSWarning for a busy emulator rather than an error. Patterns written before
                    // the failure stay written.
                    if (e.Message.ToLower().Contains("active proc"))
                    {
                        throw new DLSWarning("Error occurred during EnableCompressedMode.Invoke() -- AA busy", e);
                    }
                    // Every other failure, including the DLSError thrown by the validity checks
                    // inside this method's try, is wrapped in a new DLSError with the original as
                    // inner exception.
                    throw new DLSError("Error occurred during EnableCompressedMode.Invoke()", e);
                }

                #endregion
                return retVal;
            }
        }

        /**
         * \fn public DLSResultEnum Commit ( WCDMA_COMP_MODE_DIRECTION_ENUM compressedModeDirection)
         * \~english Sets the Comp mode directions with the compressedModeDirection enumeration and returns the success.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        public DLSResultEnum Commit(WCDMA_COMP_MODE_DIRECTION_ENUM compressedModeDirection)
        {
            // This only stores the direction. It reaches the hardware on the next Invoke, where
            // every enabled pattern uses it.
            m_compDirection = compressedModeDirection;
            return DLSResultEnum.DLS_SUCCESS;
        }

        /**
         * \fn public DLSResultEnum Commit ( WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM tgpsType, int repetitionCount, WCDMA_COMP_MODE_TGSN_ENUM tgsn, WCDMA_COMP_MODE_TGL_ENUM tgl1, WCDMA_COMP_MODE_TGL_ENUM tgl2, int tgd, int tgpl1, WCDMA_COMP_MODE_FRAME_TYPE_ENUM frameType, double deltaSIR1, double deltaSIRAfter1, double deltaSIR2, double deltaSIRAfter2, WCDMA_COMP_MODE_RPP_TYPE_ENUM rppType, WCDMA_COMP_MODE_ITP_TYPE_ENUM itpType)
         * \~English Creates a new EnableCompressedModeParams class instance, sets the parameters and the commid fail/pass.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */        
        public DLSResultEnum Commit(WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM tgpsType, int repetitionCount, WCDMA_COMP_MODE_TGSN_ENUM tgsn, WCDMA_COMP_MODE_TGL_ENUM tgl1, WCDMA_COMP_MODE_TGL_ENUM tgl2, int tgd, int tgpl1, WCDMA_COMP_MODE_FRAME_TYPE_ENUM frameType, double deltaSIR1, double deltaSIRAfter1, double deltaSIR2, double deltaSIRAfter2, WCDMA_COMP_MODE_RPP_TYPE_ENUM rppType, WCDMA_COMP_MODE_ITP_TYPE_ENUM itpType)
        {
            // This builds a fresh struct from the fourteen values and stores it through the struct
            // overload. The purpose is picked by tgpsType.
            EnableCompressedModeParams cmParams = new EnableCompressedModeParams();
            cmParams.tgpsParams.repetitionCount = repetitionCount;
            cmParams.tgpsParams.tgsn = tgsn;
            cmParams.tgpsParams.tgl1 = tgl1;
            cmParams.tgpsParams.tgl2 = tgl2;
            cmParams.tgpsParams.tgd = tgd;
            cmParams.tgpsParams.tgpl1 = tgpl1;
            cmParams.tgpsPowerControlParams.frameType = frameType;
            cmParams.tgpsPowerControlParams.deltaSIR1 = deltaSIR1;
            cmParams.tgpsPowerControlParams.deltaSIRAfter1 = deltaSIRAfter1;
            cmParams.tgpsPowerControlParams.deltaSIR2 = deltaSIR2;
            cmParams.tgpsPowerControlParams.deltaSIRAfter2 = deltaSIRAfter2;
            cmParams.tgpsPowerControlParams.rppType = rppType;
            cmParams.tgpsPowerControlParams.itpType = itpType;
            return Commit(tgpsType, cmParams);
        }

        /**
         * \fn public DLSResultEnum Commit ( WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM tgpsType, EnableCompressedModeParams cmParams)
         * \~English Commits the variables passed into memory.
         * @cmcategory<UMTS,Gen5.Architecture,Gen5.Framework.Actions,Compressed Mode>
		 */
        public DLSResultEnum Commit(WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM tgpsType, EnableCompressedModeParams cmParams)
        {
		    DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // The whole struct for the purpose is replaced. Nothing is merged with the earlier
            // values, and nothing is sent to the hardware here.
            switch (tgpsType)
            {
                case WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.FDD:
                    m_FDDParams = cmParams;
                    break;
                case WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.GSM_RSSI:
                    m_GSMParams = cmParams;
                    break;
                case WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.GSM_BSIC:
                    m_GSMBSICParams = cmParams;
                    break;
                case WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.EUTRA:
                    m_EUTRAParams = cmParams;
                    break;
                default:
                    // Purpose values other than the four listed throw here, and the stored
                    // settings are left unchanged.
                    throw new DLSError("Unable to commit compressed mode values: only FDD, GSM, GSM BSIC, and EUTRA are supported configurations!");
            }
            retVal = DLSResultEnum.DLS_SUCCESS;
            return retVal;
        }

        /**
         * \fn public virtual DLSResultEnum Commit()
         * \~English Commits the variables.
		 */
        public virtual DLSResultEnum Commit()
        {
            // This has no effect on stored settings. Settings only change through the Commit
            // overloads and the properties.
            return DLSResultEnum.DLS_SUCCESS;
        }
        
        /// <summary>        
        /// Called many times during this class's Invoke().  
        /// If index is already at TGPS3 it throws an exception.  Otherwise,
        /// tgpsIndex is incremented.
        /// </summary>
        /// <param name="tgpsIndex">The current tgpsIndex</param>
        private void AdvanceTgpsIndex(ref AAHS_TGPS_TYPE_ENUM tgpsIndex)
        {
            // An index that matches none of these cases is left unchanged. It is not advanced.
            switch (tgpsIndex)
            {
                case (AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_1):
                    tgpsIndex = AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_2;
                    break;
                case (AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_2):
                    tgpsIndex = AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_3;
                    break;
                case (AAHS_TGPS_TYPE_ENUM.AAHS_TGPS_3):
                    throw new DLSException("Cannot advance TGPS index if already at TGPS3!");
            }
        }
    }
}
