using System;

// Publicly available Services
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// Make this class have same properties of the 
    /// "Configure Response to Additional PDN Connectivity Request" 
    /// exposed by LTE Edit. That way we can easily import all the 
    /// Network Control to the class.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.BrowsableAttribute(false),
     System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class CustomizeAdditionalPDNConnectivity : BaseConfigurationStep
    {
        //********************************************************
        //************     Public Accessory      *****************
        //********************************************************
        [NonSerialized]
        internal NAS NASRef;

        /// <summary>
        /// Select the Customization of the Response to Additional PDN Connectivity Request
        /// </summary>
        public enum PDNConnectivityRequestResponseEnum
        {
            DefaultSignaling = 0,	//Default Signaling
            No_Response = 1,	//No response
            PDNConnectivityReject = 2	//PDN connectivity reject 
        }

        PDNConnectivityRequestResponseEnum m_Customization;
        /// <summary>
        /// Select the Customization of the Response to Additional PDN Connectivity Request
        /// </summary>
        public PDNConnectivityRequestResponseEnum Customization
        {
            get { return m_Customization; }
            set { m_Customization = value; }
        }

        short m_RejectCause;
        /// <summary>
        /// PDN connectivity reject cause
        /// </summary>
        public short Cause
        {
            get { return m_RejectCause; }
            set { m_RejectCause = value; }
        }


        Int32 m_PRDelay;
        /// <summary>
        /// Time to wait before sending the reject response (in sec)
        /// </summary>
        public Int32 PreResponseDelay
        {
            get { return m_PRDelay; }
            set
            {
                // Both ends are inclusive, so 0 and 100 are accepted and 101 throws before the
                // field changes.
                if ((value < 0) || (value > 100))
                    throw new Exception("Illegal range for delay, must be between (0,100)");

                m_PRDelay = value;
            }
        }

        Int16 m_Repetition;
        /// <summary>
        /// How many reject responses (-1 to 254)
        /// </summary>
        public Int16 Repetition
        {
            get { return m_Repetition; }
            set
            {
                // Both ends are inclusive, so -1 and 254 are accepted; anything else throws and
                // leaves the stored value unchanged.
                if ((value < -1) || (value > 254))
                    throw new Exception("Illegal range for Repetition, must be between (-1,254)");

                m_Repetition = value;
            }
        }


        //********************************************************
        //**************         Constructor         *************
        //********************************************************
        protected override void InitializeVars()
        {
            // Defaults give normal signalling with no delay, Repetition -1 and cause 0, so
            // committing a new step without setting anything asks for default behaviour.
            m_Customization = PDNConnectivityRequestResponseEnum.DefaultSignaling;
            m_PRDelay = 0;
            m_Repetition = -1;
            m_RejectCause = 0;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomizeAdditionalPDNConnectivity(NAS instance)
        {
            // The NAS reference must be set before Commit, which walks it to reach the emulator
            // instrument.
            NASRef = instance;
            InitializeVars();
        }


        //********************************************************
        //************         Public Methods        *************
        //********************************************************
        /// <summary>
        /// Build and submit the above configuration to Miroria Hardware
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum funcResult = DLSResultEnum.DLS_ERROR;

            try
            {
                // The cast assumes the registered network emulator instrument is a CeAirAccess;
                // otherwise the catch below reports it as a DLSException.
                CeAirAccess E2010Emu = (CeAirAccess)(NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                eAirAccess.API.eAirAccessAPI eAA = E2010Emu.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.RejectPDNConnectivity", 
                                            eAirAccessInterfaces.eAAPDNConnectivityRequestResponseEnum.PDNCReject,
                                            m_PRDelay, (Int16)m_Repetition, m_RejectCause);

                // The cast relies on the enum values 0, 1 and 2 matching the eAirAccess response
                // enum value for value, so adding or renumbering a member changes what the
                // emulator receives.
                eAA.CoreNetwork.MME[0].CustomizeAdditionalPDNConnectivityEvent((eAirAccessInterfaces.eAAPDNConnectivityRequestResponseEnum)Customization,
                                                                               m_PRDelay,
                                                                               (Int16)m_Repetition,
                                                                               m_RejectCause);
                funcResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch
            {
                // Any failure while reaching the instrument or sending the event surfaces as this
                // one DLSException, so callers see no DLS_ERROR return from this path.
                throw new DLSException("Error occurred during CustomizeAdditionalPDNConnectivityEvent");
            }
            return funcResult;
        }

        /// <summary>
        /// Set the parameter values that will tell the network if it should reject additional PDN requests
        /// </summary>
        /// <param name="Customization">Customization Options on how to handle incoming PDN request</param>
        /// <param name="PreResponseDelay">Delay before responding to additional PDN request</param>
        /// <param name="Repetition">How many reject responses</param>
        /// <param name="Cause">Reject cause value</param>
        public virtual DLSResultEnum Commit(PDNConnectivityRequestResponseEnum Customization, Int32 PreResponseDelay, Int16 Repetition, Int16 Cause)
        {
            // The setters validate in this order, so a bad Repetition throws after Customization
            // and PreResponseDelay are already stored, and nothing is sent.
            this.Customization = Customization;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;
            this.Cause = Cause;
            return this.Commit();
        }
    }
}
