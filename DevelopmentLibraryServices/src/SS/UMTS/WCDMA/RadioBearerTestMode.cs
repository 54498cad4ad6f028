/*
 * Holds the radio bearer mode chosen for the network emulator and pushes it to the AirAccess HS
 * API as an application mode. Assigning RBMode marks it dirty. Commit sends the mode only while
 * that flag is set and the emulator is driven by the AAHS control application, then clears the
 * flag. The constructor resets the mode to NORMAL_MODE and marks it dirty, so the first such
 * Commit sends it.
 */
using AirAccessHSLib;
using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// This class controls the test mode for the network emulator
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]

    public class RadioBearerTestMode : BaseConfigurationStep
    {
        public enum RBModeEnum
        { 
        TEST_MODE_RMC,
        TEST_MODE_FRC,
        NORMAL_MODE
        }

        #region Private and Internal Members
        
        [NonSerialized]
        internal WCDMA WCDMARef = null;
        /// <summary>
        /// This initial value is replaced by InitializeVars in the constructor.
        /// </summary>
        private RBModeEnum m_RBMode = RBModeEnum.TEST_MODE_RMC;

        /// <summary>
        /// True while RBMode has not yet been sent to the instrument.
        /// </summary>
        private bool m_RBMode_IsDirty;

        #endregion

        #region Public Members

        public RBModeEnum RBMode
        {
            get { return m_RBMode; }
            set { m_RBMode = value; m_RBMode_IsDirty = true; }
        }

        #endregion

        #region Constructor

        public RadioBearerTestMode(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
            // Runs after InitializeVars so the reset mode counts as pending.
            SetDirtyBits(true);
        }

        #endregion


        #region Member Functions

        protected override void InitializeVars()
        {
            m_RBMode = RBModeEnum.NORMAL_MODE;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_RBMode_IsDirty = DirtyBitState;
        }
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            try
            {
                AAHSWrapper aaHSWrapper = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                // Under another control application nothing is sent and the flag stays set,
                // keeping the change pending.
                if (aaHSWrapper.m_ControlApp != AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                    return DLSResultEnum.DLS_SUCCESS;

                AirAccessHSAPI aaHS = (AirAccessHSAPI)aaHSWrapper.AAHS;

                if (m_RBMode_IsDirty == true)
                {
                    // Cleared before the call, so if SetAppMode throws, the mode is not resent
                    // until RBMode is assigned again.
                    m_RBMode_IsDirty = false;

                    if (RBMode == RBModeEnum.NORMAL_MODE)
                    {
                        DLSMain.InstrumentAPITrace("AAHS.SetAppMode", AAHS_APP_MODE_ENUM.AAHS_APP_MODE_NORMAL);
                        aaHS.SetAppMode(AAHS_APP_MODE_ENUM.AAHS_APP_MODE_NORMAL);
                    }
                    else
                    {
                        // TEST_MODE_RMC and TEST_MODE_FRC both map to this one test mode.
                        DLSMain.InstrumentAPITrace("AAHS.SetAppMode", AAHS_APP_MODE_ENUM.AAHS_APP_MODE_TEST);
                        aaHS.SetAppMode(AAHS_APP_MODE_ENUM.AAHS_APP_MODE_TEST);
                    }
                    result = DLSResultEnum.DLS_SUCCESS;
                }


            }
            catch (Exception ex)
            {
                // Any failure, including the lookup or casts above, surfaces as DLSError with the
                // inner message appended.
                throw new DLSError("Error occurred during AAHS.SetAppMode" + ex.Message);
            }

            return result;
        }

        public DLSResultEnum Commit(RBModeEnum RBMode)
        {
            // Setting through the property marks it dirty, so Commit sends it even when the value
            // is unchanged.
            this.RBMode = RBMode;
            return Commit();
        }


        #endregion
    }

}
