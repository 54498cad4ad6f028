/*
 * Holds how the network emulator's first MME should answer a tracking area update request: the
 * response mode, a pre-response delay, a repetition count and a reject cause. There is no change
 * tracking, so Commit sends all four values together in a single call every time. The constructor
 * loads default signaling, a delay of 0, a repetition of -1 and a cause of 0. Those defaults are
 * what gets sent if Commit runs before any property is set.
 */
using System;
using System.Runtime.InteropServices;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureTrackingAreaUpdateRequestResponse : BaseConfigurationStep
    {
        [NonSerialized()]
        internal NAS NASRef;

        #region member variables
        /// <summary>
        /// Response mode sent first in the instrument call. Cause, delay and repetition are sent
        /// alongside it whatever mode is chosen.
        /// </summary>
        private TrackingAreaUpdateRequestResponseEnum m_Customization;
        private Int16 m_RejectCause;
        private int m_PRDelay;
        private Int16 m_Repetition;
        #endregion member variables

        #region properties
        public TrackingAreaUpdateRequestResponseEnum Customization
        {
            set
            {
                m_Customization = value;
            }
            get
            {
                return m_Customization;
            }
        }

        public Int16 Cause
        {
            set
            {
                m_RejectCause = value;
            }
            get
            {
                return m_RejectCause;
            }
        }

        /// <summary>
        /// Accepts 0 through 100 inclusive, so 100 is kept and 101 or -1 throws a plain
        /// System.Exception. The stored value stays unchanged when the check fails.
        /// </summary>
        public int PreResponseDelay
        {
            set
            {
                if (value < 0 || value > 100)
                    throw new System.Exception("Illegal range for delay, must be between (0,100)");
                m_PRDelay = value;
            }
            get
            {
                return m_PRDelay;
            }
        }

        public Int16 Repetition
        {
            set
            {
                m_Repetition = value;
            }
            get
            {
                return m_Repetition;
            }
        }
        #endregion properties

        protected override void InitializeVars()
        {
            m_Customization = TrackingAreaUpdateRequestResponseEnum.TrackingAreaUpdateRequestResponse_DefaultSignaling;
            m_PRDelay = 0;
            m_Repetition = -1;
            m_RejectCause = 0x00;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        #region constructors
        public ConfigureTrackingAreaUpdateRequestResponse(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// Any failure in the handle lookup or in the instrument call is rethrown wrapped in
        /// DLSException.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            try
            {
                eAirAccessAPI eAA = (eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
                DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.MME[0].CustomizeTrackingAreaUpdateRequestEvent", m_Customization, m_PRDelay, m_Repetition, m_RejectCause);
                eAA.CoreNetwork.MME[0].CustomizeTrackingAreaUpdateRequestEvent(m_Customization, m_PRDelay, m_Repetition, m_RejectCause);
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Assigns in order before committing. With a delay of 150, Customization has already
        /// changed when PreResponseDelay throws, nothing is sent, and the exception is not wrapped
        /// in DLSException.
        /// </summary>
        public DLSResultEnum Commit(TrackingAreaUpdateRequestResponseEnum Customization, int PreresponseDelay, Int16 Repetition, Int16 RejectCause)
        {
            this.Customization = Customization;
            this.PreResponseDelay = PreresponseDelay;
            this.Repetition = Repetition;
            this.Cause = RejectCause;
            return Commit();
        }
        #endregion public methods

        #region public enums

        public enum TrackingAreaUpdateRequestResponseEnum
        {
            TrackingAreaUpdateRequestResponse_DefaultSignaling = 0,
            TrackingAreaUpdateRequestResponse_NoResponse = 1,
            TrackingAreaUpdateRequestResponse_TrackingAreaUpdateReject = 2
        }
        #endregion public enums
    }
}
