/*
 * Holds an on/off switch, a transport choice and an MTU size for SIP message transport checking,
 * and on Invoke hands all three to the network emulator's LTE interface in one call. Nothing is
 * sent until Invoke runs, and every Invoke sends the current values again, whether or not they
 * changed.
 */
using System;
using System.ComponentModel;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable]
    public class InitiateSIPMessageTransportChecking : BaseActionStep
    {
        #region Private members
        [NonSerialized]
        internal Network NetworkRef;
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Defaults come from these initializers alone, since InitializeVars is empty: both
        /// transports, MTU 1428, checking off.
        /// </summary>
        private SIPMessageTransportType m_TransportType = SIPMessageTransportType.SIPMessageTransport_tcp_and_udp;
        private int m_MTUSize = 1428;
        private bool m_Enable = false;
        #endregion Private members

        #region Constructors
        public InitiateSIPMessageTransportChecking(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }
        #endregion Constructors

        #region Properties
        [Description("Set to True if you want to turn checking ON, false for OFF (OFF by default)")]
        [Category("Action Step Settable (Write-Only) Properties")]
        public bool EnableChecking
        {
          get { return m_Enable; }
          set { m_Enable = value; }
        }

	    [Category("Action Step Settable (Write-Only) Properties")]
        [Description("Defines the Transport Layer, i.e.  over UDP,  over TCP or Both?")]
        public SIPMessageTransportType TransportType
        {
	      get { return m_TransportType; }
	      set { m_TransportType = value; }
        }

        [Description("Defines the MTU Size (Default: 1428), Range : 1-1600")]
        [Category("Action Step Settable (Write-Only) Properties")]
        public int MTUSize
        {
            get { return m_MTUSize; }
            set { m_MTUSize = value; }
        }
        #endregion Properties

        #region Functions
        public override DLSResultEnum Invoke()
        {
            // The try block either sets this to DLS_SUCCESS or throws. Any exception in it,
            // including a failed instrument lookup or cast, is rethrown as DLSException, so
            // callers get either DLS_SUCCESS or an exception.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // The trace is written before the call, so it appears even when the instrument
                // rejects the settings.
                DLSMain.InstrumentAPITrace("eAA.LTE.setSIPMessageTransportChecking", this.m_Enable, this.m_TransportType, this.m_MTUSize);

                eAA.LTE.setSIPMessageTransportChecking(m_Enable, m_TransportType, m_MTUSize);

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception theEx)
            {
                throw new DLSException(theEx);
            }
            return result;
        }
        #endregion Functions
        #region Enums
        public enum SIPMessageTransportType
        {
            /// <summary>
            /// Implicit numbering gives tcp 1 and udp 2, so inserting or reordering members changes
            /// the values passed to the instrument.
            /// </summary>
            SIPMessageTransport_tcp_and_udp = 0,
            SIPMessageTransport_tcp,
            SIPMessageTransport_udp,
        }
        #endregion Enums
    }
}
