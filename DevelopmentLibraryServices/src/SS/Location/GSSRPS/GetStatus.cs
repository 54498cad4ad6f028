using System;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// <para>Get Status</para>
    /// </summary>
    public class GetStatus : BaseQueryStep
    {
        [NonSerialized()]  
        internal DLSMain DLSRef;

        /// <summary>
        /// <para> GSSRPS Status Options:
        /// STOPPED = 0,
        /// PLAYBACK= 1,
        /// IFOUT = 2,
        /// RECORDING = 3,
        /// SHUTDOWN = 4.
        /// </para>
        /// </summary>
        
        public GSSRPSStatusEnum  Status
        {
            get { return m_Status; }
        }


        private GSSRPSStatusEnum m_Status;
        public enum GSSRPSStatusEnum
        {
            STOPPED  = 0,
            PLAYBACK = 1,
            IFOUT = 2,
            RECORDING = 3,
            SHUTDOWN = 4
        }
        
        /// <summary>
        /// Determines if the step passed or failed based on the result of the instrument operation
        /// </summary>
        public override Boolean Error
        {
            get
            {
                
                if (Synced == true)                  // Assigning value from the DLS Query 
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
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public GetStatus(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initialize called from the constructor.
        /// </summary>
        protected override void InitializeVars()
        {
           m_Status = GSSRPSStatusEnum.STOPPED ; 
           Synced = false;
        }

        /// <summary>
        /// Control DLS configuration to support eRS.
        /// </summary>
        /// <returns>S/F indicating the status of the operation</returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum eRes = DLSResultEnum.DLS_ERROR;

            try
            {
                GSSRPSDriver.GSSRPSDriverAPI gssrpsDriverAPIObj = null;
                gssrpsDriverAPIObj = (GSSRPSDriver.GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                DLSMain.InstrumentAPITrace("GSSRPS.GetStatus");
                m_Status = (GSSRPSStatusEnum)(gssrpsDriverAPIObj.GetStatus());
                Synced = true;
                eRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {       
                throw new DLSException("Error occurred during Location.GSSRPS.GetStatus Query" + e.Message);
            }
            return eRes;
        }
    }
}
