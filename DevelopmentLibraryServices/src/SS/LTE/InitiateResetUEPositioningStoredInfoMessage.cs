using System;
using DevelopmentLibraryServices.SS;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Provides public functionality to reset the UE positioning stored info.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class InitiateResetUEPositioningStoredInfoMessage : BaseActionStep
    {

        /// <summary>
        /// Define the positioning technology to be reset.
        /// </summary>
        public enum PositioningTechnologyEnum
        {
            /// <summary>
            /// A-GNSS
            /// </summary>
            AGNSS,

            /// <summary>
            /// OTDOA
            /// </summary>
            OTDOA
        }

        ///<summary>
        ///<exclude/>
        ///</summary>
        [NonSerialized]
        internal LTE LTERef;

        private PositioningTechnologyEnum m_PositioningTechnology;
        /// <summary>
        /// Initiate reset UE  Positioning stored Info message parameter set.         
        /// </summary>
        public PositioningTechnologyEnum PositioningTechnology
        {
            get { return this.m_PositioningTechnology; }
            set { this.m_PositioningTechnology = value; }
        }

        /// <summary>
        /// Initial the members values
        /// </summary>
        protected override void InitializeVars()
        {
            // Only the positioning technology is reset, so an instance reused across steps keeps
            // its LTERef.
            this.m_PositioningTechnology = PositioningTechnologyEnum.AGNSS;
            
        }

        /// <summary>
        /// Constructor accepting LTE as instance
        /// </summary>
        /// <param name="instance"></param>
        public InitiateResetUEPositioningStoredInfoMessage(LTE instance)
        {
            this.LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Implements a LTE InitiateResetUEPositioningStoredInfoMessage message Command
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                //Retreive access to instrument API
                Instruments.CeAirAccess instrument = (Instruments.CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI m_eAirAccessAPI = instrument.m_eAAObj;

                //Initiate reset UE positioning stored info message.
                DLSMain.InstrumentAPITrace("eAA.TcResetUePositioningStoredInfo: ", this.m_PositioningTechnology);
                // The enum's integer value is passed directly (AGNSS 0, OTDOA 1), so reordering
                // the enum changes what the instrument receives.
                m_eAirAccessAPI.LTE.TcResetUePositioningStoredInfo((int)m_PositioningTechnology);

                //Set result.
                lResult = DLSResultEnum.DLS_SUCCESS;
            }

            catch (System.Exception e1)
            {
                // The wrapper keeps only the message text; the original exception type and stack
                // trace are lost.
                throw new System.Exception("Error occurred during InitiateResetUEPositioningStoredInfoMessage: " + e1.Message);
            }

            return lResult;
        }

        /// <summary>
        /// Implements a LTE InitiateResetUEPositioningStoredInfoMessage message Command
        /// </summary>
        public DLSResultEnum Invoke(PositioningTechnologyEnum nPosTech)
        {
            // Stored on the instance, so later calls to the no-argument Invoke reuse this
            // technology.
            this.m_PositioningTechnology = nPosTech;
            return Invoke();
            
        }  
    }
}
