using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// <para>
    /// Custom RRC Conn Reestablishment Req Response for All eNodeB
    /// in collection, rather than calling same commands for all eNodeB.
    /// </para>
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    [Browsable(true)]       // Shows up in Component Property
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureRRCConnReestablishReqResponseAllENodeB : BaseConfigurationStep
    {
        /// <summary>
        /// RRC Conn ReEstablishment Response Options
        /// </summary>
        public enum RRCConnectionReestablishmentRequestResponseEnum
        {
            DefaultSignaling,
            NoResponse,
            RRCConnectionReestablishmentReject
        }

        //Parent Reference:
        [NonSerialized()]
        internal LTE LTERef = null;

        private RRCConnectionReestablishmentRequestResponseEnum m_Response;
        private int m_PRDelay;
        private short m_Repetition;

        #region Pubilc Properties
        /// <summary>
        /// enum of available options :
        /// DefaultSignaling = 0,
        /// NoResponse = 1, 
        /// RRCConnectionReestablishmentReject = 2.
        /// </summary>
        public RRCConnectionReestablishmentRequestResponseEnum Response
        {
            get { return m_Response; }
            set { m_Response = value; }
        }

        /// <summary>
        /// The delay between the PDCCH up reception to this response message transmission. 
        /// Specified in subframes. Default value is 0.
        /// </summary>
        public int PreResponseDelay
        {
            get { return m_PRDelay; }
            set { 
                if (value < 0 || value > 100)
                    throw new DLSException("Illegal range for delay, must be between (0,100)");
                m_PRDelay = value; 
            }
        }

        /// <summary>
        /// The number of times the message transmission is to be repeated. 
        /// Special value -1 means infinitely.<br/>
        /// Default Value : -1. <br/>
        /// </summary>
        public short Repetition
        {
            get { return m_Repetition; }
            set { 
                if (value < -1 || value > 254)
                    throw new DLSException("Illegal range for Repetition, must be between (-1,254)");
                m_Repetition = value; 
            }
        }
        #endregion // Properties

        /// <summary>
        /// Initialize variables
        /// </summary>
        protected override void InitializeVars()
        {
            m_Response = RRCConnectionReestablishmentRequestResponseEnum.DefaultSignaling;
            m_PRDelay = 0;
            m_Repetition = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureRRCConnReestablishReqResponseAllENodeB(LTE instance)  // Updated for StaticVSDynamic Calls
        {
            LTERef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Commit the respective settings
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <returns>S/F indicating the status of the operation</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum eRes = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.LTE.ConfigureRRCConnReestablishReqResponseAllENodeB",
                                m_Response, m_PRDelay, m_Repetition);
                
                eAAObj.LTE.CustomizeRRCConnectionReestablishmentEvent(
                                (eAirAccess.API.eRRCConnectionReestablishmentRequestResponse)m_Response, 
                                m_PRDelay, m_Repetition);
                eRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("Error occurred during ConfigureRRCConnReestablishReqResponseAllENodeB : Exception " + e.Message);
            }
            eRes = DLSResultEnum.DLS_SUCCESS;
            return eRes;
            
        }

        /// <summary>
        /// Commit the respective settings
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <param name="Response">Reestablishment Response options</param>
        /// <param name="PreResponseDelay">delay to send the response</param>
        /// <param name="Repetition">Repetition State</param>
        /// <returns>S/F indicating the status of the operation</returns>
        public virtual DLSResultEnum Commit(RRCConnectionReestablishmentRequestResponseEnum Response,
                                            int PreResponseDelay,
                                            Int16 Repetition)
        {
            DLSLogging.Trace("eAA.LTE.ConfigureRRCConnReestablishReqResponseAllENodeB",
                            Response, PreResponseDelay, Repetition);
            this.Response = Response;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;
            return Commit();
        }
    }
}
