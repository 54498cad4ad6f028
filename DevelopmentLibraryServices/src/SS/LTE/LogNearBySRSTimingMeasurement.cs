/*
 * Drives the near-by SRS timing measurement in the MAC log of eNodeB[0] on the E2010 network
 * emulator through eAirAccess. StartLogging either starts the measurement at the configured frame
 * and subframe or, when LoggingState is StopLogging, hands off to StopLogging. Query reads the
 * measurement back, and because it passes its arguments by ref the instrument can overwrite the
 * stored frame, subframe and value together. m_Passed records whether the last Query finished, and
 * Error reports its inverse.
 */
using System;
using System.Windows.Forms;



using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class LogNearBySRSTimingMeasurement : BaseLoggingStep, IQueryStep
    {

        #region Enum Declarations
        public enum loggingState
        { StartLogging, StopLogging };
        #endregion

        #region Class Variables
        [NonSerialized]
        internal LTE LTERef;
        ushort m_FrameNo;
        ushort m_SubframeNo;
        /// <summary>
        /// Filled only by Query, so it stays 0 until a query succeeds.
        /// </summary>
        int m_NearBySRSTimingMeasValue;
        /// <summary>
        /// InitializeVars does not set this, so it keeps its default of false and Error reads true
        /// until a Query completes.
        /// </summary>
        bool m_Passed;

        /// <summary>
        /// Chooses what StartLogging does: StartLogging begins the measurement, and StopLogging
        /// routes the call to StopLogging instead.
        /// </summary>
        loggingState m_loggingstate;
        #endregion

        #region Class Properties
        public ushort FrameNumber
        {
            get
            {
                return m_FrameNo;
            }
            set
            {
                m_FrameNo = value;
            }
        }

        public ushort SubframeNumber
        {
            get
            {
                return m_SubframeNo;
            }
            set
            {
                m_SubframeNo = value;
            }
        }

        public int NearBySRSTimingMeasValue
        {
            get
            {
                return m_NearBySRSTimingMeasValue;
            }
        }

        /// <summary>
        /// True before any Query and after any Query that threw, because m_Passed is set only at
        /// the end of a successful query.
        /// </summary>
        public bool Error
        {
            get
            {
                if (this.m_Passed == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Neither timestamp property is backed by a stored time; reading either one throws
        /// DLSException.
        /// </summary>
        public string TimeStampAsString
        {
            get
            {
                throw new DLSException("not supported");
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                throw new DLSException("not supported");
            }
        }

        [Category("Logging Parameters"), Browsable(true)]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value;
            }
        }

        #endregion

        #region Class Constructors
        /// <summary>
        /// Default class constructor 
        /// </summary>		
        public LogNearBySRSTimingMeasurement(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        #endregion

        #region Class Methods

        protected override void InitializeVars()
        {
            m_FrameNo = 0;
            m_SubframeNo = 0;
            m_NearBySRSTimingMeasValue = 0;
            m_loggingstate = loggingState.StartLogging;
        }


        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess Ins = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI objeAiA = Ins.m_eAAObj;

                DLSLogging.Trace("Executing LogNearBySRSTimingMeasurement.Startlogging() : Logging State = " + this.m_loggingstate.ToString());
                // When the eAirAccess object is null, no instrument call is made and the method
                // still returns DLS_SUCCESS.
                if (objeAiA != null)
                {
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        DLSMain.InstrumentAPITrace("LogNearBySRSTimingMeasurement() eAA.LTE.eNodeB[0].MAC_Log.StartSRSTimingMeasurement", m_FrameNo, m_SubframeNo);
                        // The frame and subframe are FrameNumber and SubframeNumber as last set,
                        // or 0 after construction.
                        objeAiA.LTE.eNodeB[0].MAC_Log.StartSRSTimingMeasurement(m_FrameNo, m_SubframeNo);
                    }
                    else
                    {
                        // The result of StopLogging is not used here; this method reports success
                        // unless StopLogging throws.
                        this.StopLogging();
                    }

                }

                DlsEnumRet = DLSResultEnum.DLS_SUCCESS;
            }
            #region "catch"
            catch (Exception Excp)
            {
                throw new DLSException(Excp);
            }
            #endregion
            return DlsEnumRet;
        }

        /// <summary>
        /// The numbers are stored first because StartLogging reads them from the fields.
        /// </summary>
        public DLSResultEnum StartLogging(System.UInt16 FrameNumber, System.UInt16 SubframeNumber)
        {
            this.FrameNumber = FrameNumber;
            this.SubframeNumber = SubframeNumber;
            return this.StartLogging();
        }

        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess Ins = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI objeAiA = Ins.m_eAAObj;
                if (objeAiA != null)
                {
                }
                DlsEnumRet = DLSResultEnum.DLS_SUCCESS;
            }
            #region "catch"
            catch (Exception Excp)
            {
                throw new DLSException(Excp);
            }
            #endregion
            return DlsEnumRet;
        }

        public DLSResultEnum Query()
        {
            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            // Cleared before anything else, so a failure at any later step leaves Error reading
            // true.
            this.m_Passed = false;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess Ins = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI objeAiA = Ins.m_eAAObj;

                if (objeAiA != null)
                {

                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.GetNearBySRSTimingMeasurement()", this.FrameNumber, this.SubframeNumber);
                    // The fields are passed by ref, so after the call FrameNumber and
                    // SubframeNumber hold whatever the instrument wrote back, which may differ
                    // from the values the caller set.
                    objeAiA.LTE.eNodeB[0].MAC_Log.GetNearBySRSTimingMeasurement(ref this.m_FrameNo, ref this.m_SubframeNo, ref this.m_NearBySRSTimingMeasValue);

                    this.m_Passed = true;

                    DlsEnumRet = DLSResultEnum.DLS_SUCCESS;

                }
                else
                {
                    // Unlike in StartLogging, a missing eAirAccess object is an error here, and
                    // the catch below wraps it in DLSError.
                    throw new Exception("Not connected to eAirAccess");
                }
            }
            #region "catch"
            catch (Exception Excp)
            {
                // Every failure, including the null case above, comes out as DLSError carrying the
                // original exception.
                throw new DLSError("Error in Querying for LogNearBySRSTimingMeasurement() property", Excp);
            }
            #endregion
            return DlsEnumRet;
        }

        /// <summary>
        /// These numbers are what the instrument receives, but Query may replace them with the
        /// values the instrument returns.
        /// </summary>
        public DLSResultEnum Query(System.UInt16 FrameNumber, System.UInt16 SubFrameNumber)
        {
            this.FrameNumber = FrameNumber;
            this.SubframeNumber = SubFrameNumber;
            return Query();
        }

        #endregion
    }

}
