/*
 * Looks up the stored path loss for one eNodeB at a set frequency and downlink bandwidth from an
 * 8100 Q series platform. Query handles only that platform: it checks that the TCU is present,
 * then calls LookupLTELoss and stores the value for PathLossCal. FrequencySet and DLBandWidth are
 * inputs to set before Query, and Error tells whether a loss was read.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;
using DevelopmentLibraryServices.Platforms;
using System.Runtime.Remoting;
using System.Resources;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Used to get Pathloss between WTS & TCU.
    /// </summary> 
    /// 
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class PathLoss : BaseQueryStep
    {
        /// <summary>
        /// Set true in Query only after a lookup; Error is its negation.
        /// </summary>
        private bool m_bResult;
        #region Constructors

        [NonSerialized]
        internal PHY PHYRef = null ;
        public PathLoss(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();

             
        }
        #endregion Constructors

        #region Properties

        [Description("Returns PathLoss between WTS & TCU")]
        public Double PathLossCal
        {
            get
            {
                // Holds 0 until a lookup succeeds, and is set to 0 again when the TCU is missing.
                return (m_pathLoss);
            }
        }

        [Description("Frequency of WTS eNodeB for which Pathloss is expected")]
        public Double FrequencySet
        {
            get
            {
                return (m_freq);
            }
            set
            {
                m_freq = value;
                // Each assignment is traced; the value is used only at the next Query.
                DLSMain.InstrumentAPITrace("Frequency value set to " + m_freq);
            }
        }
        [Description("DL Bandwidth ")]
        public Bandwidth.BandwidthEnum DLBandWidth
        {
            get
            {
                return (m_dlBW);
            }
            set
            {
                m_dlBW = value;
                DLSMain.InstrumentAPITrace("DLBandWidth value set to " + m_dlBW);
            }
        }

        [Description("Returns Error ")]
        public override bool Error
        {
            get
            {
                if (m_bResult)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        
       
        #endregion Properties


        /// <summary>
        /// Resets any data members in this class instance that may have been initialized with bogus values.
        /// </summary>
        #region Private Data Members
        private Double m_pathLoss = 0.0;
        private Double m_freq = 0.0;
        private Bandwidth.BandwidthEnum m_dlBW = Bandwidth.BandwidthEnum.Bandwidth_10_MHZ; 

        protected override void InitializeVars()
        {
            m_bResult = false;
            m_pathLoss = 0.0;
            m_dlBW = Bandwidth.BandwidthEnum.Bandwidth_10_MHZ;
            // Runs from the constructor after the field initializers, so the starting frequency is
            // 751 rather than the 0.0 declared above.
            m_freq = 751; // MHz
        }
        #endregion Private Data Members
        /// <summary>
        /// Pathloss Query
        /// </summary>
        /// <returns>Returns the Query() operation status. '0' == success, other for failure.</returns>
        #region Functional API

        public override DLSResultEnum Query()
        {

            DLSResultEnum result = new DLSResultEnum();
            result = DLSResultEnum.DLS_ERROR;
            bool _bTCUPresence = true ;

            // On any other platform, Query changes nothing and returns DLS_ERROR.
            if (PHYRef.eNodeBRef.LTERef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES )
            {
                C8100_QSeries platform = (C8100_QSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;


                _bTCUPresence = platform.CheckTCUPresence();

                if (_bTCUPresence)
                {

                    DLSMain.InstrumentAPITrace("Get WTS PathLoss For Frequency :" + m_freq + 
                        " eNodeB Index :" + (PHYRef.eNodeBRef.eNodeBIndex + 1) + " BandWidth :" + m_dlBW);

                    // The eNodeB index is passed with one added, so index 0 becomes 1. The
                    // frequency is cast to int, which truncates, so 751.9 looks up 751.
                    m_pathLoss = platform.LookupLTELoss(
                            (PHYRef.eNodeBRef.eNodeBIndex + 1),
                            (int)m_freq,
                            false,
                            m_dlBW);

                    DLSMain.InstrumentAPITrace("LTE PathLoss " + m_pathLoss);
                    m_bResult = true;

                }
                else
                {
                    // Without a TCU the loss is zeroed and m_bResult is not set, but DLS_SUCCESS
                    // is still returned below, so callers must check Error to know whether a loss
                    // was read.
                    m_pathLoss = 0;
                    DLSMain.InstrumentAPITrace("TCU instrument not present- Can't get PathLoss");

                }

                result = DLSResultEnum.DLS_SUCCESS;
            }

            return result;
       
        }

        #endregion Functional API
    }
}
