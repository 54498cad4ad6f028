using System;
using AirAccessHSLib;
using eAirAccess.API;
using eAirAccess;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// Class to query the 3G IP Multimedia MGW Information
    /// </summary>
    public class GetIPMultimediaMGWInformation : BaseQueryStep
    {
        [NonSerializedAttribute()]
        internal NAS NASRef;

        #region Private Members
        
        private string m_IpV4Addr;
        private string m_IpV6Addr;
        private bool m_IsIpV4;
        private ushort m_Port;
        private UInt32 m_SSRC;
        private bool m_Success;
        #endregion

        #region Public Properties

        /// <summary>
        /// Returns error value for the query
        /// </summary>
        [System.ComponentModel.Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Error is the inverse of m_Success, so it reads true before any query has run and
                // after an unregistered result.
                if (m_Success)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets the value of IPAddress if it is IPV4
        /// </summary>        
        public string IpV4Addr
        {
            get { return m_IpV4Addr; }
        }
        
        /// <summary>
        /// Gets the value of IPAddress if it is IPV6
        /// </summary>
        public string IpV6Addr
        {
            get { return m_IpV6Addr; }
        }

        /// <summary>
        /// Indicates if the IP Address is V4 or V6
        /// </summary>
        public Boolean IsIpV4
        {
            get { return m_IsIpV4; }
        }

        /// <summary>
        /// Gets the UDP Port Number
        /// </summary>
        public ushort Port
        {
            get { return m_Port; }
        }

        /// <summary>
        /// Gets the SSRC Number
        /// </summary>
        public UInt32 SSRC
        {
            get { return m_SSRC; }
        }
        #endregion

        #region Public Constructors

        /// <summary>
        /// Constructor for 3G IP Multimedia MGW Information Query
        /// </summary>
        /// <param name="instance">Reference Pointer <see cref="NAS"/></param>
        public GetIPMultimediaMGWInformation(NAS instance)
        {           
            NASRef = instance;
            InitializeVars();
        }
        #endregion

        #region InitializeVars
        
        /// <summary>
        /// Initializes the Class Variables
        /// </summary>
        protected override void InitializeVars()
        {

            m_Success = false;
            m_IpV4Addr = "";
            m_IpV6Addr = "";
            // Defaults to IPv4 with empty addresses, port 0 and SSRC 0 until a query finds a
            // registered gateway.
            m_IsIpV4 = true;
            m_Port = 0;
            m_SSRC = 0;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Executes the Query
        /// </summary>        
        /// <returns> Indicates Success or Failure </returns>
        override public   DLSResultEnum Query()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            int dummyVar = 0;
            try
            {
                AAHS_BOOL o_IsRegisted = AAHS_BOOL.AAHS_FALSE;
                eAirAccessAPI eAAHandle =
                    ((CeAirAccess)NASRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                AAHS_STRUCT_RTP_CONNECTION_INFO structHSDSCHParameter = new AAHS_STRUCT_RTP_CONNECTION_INFO();
                // The call reports registration through the ref flag; address fields are read only
                // when that flag is true.
                structHSDSCHParameter = eAAHandle.UTRAN.NAS.GetImMgwInformation(ref o_IsRegisted);

                if (o_IsRegisted == AAHS_BOOL.AAHS_TRUE)
                {
                    m_Success = true;

                    m_IpV4Addr = "";
                    for (dummyVar = 0; dummyVar < structHSDSCHParameter.IpV4Addr.Length; dummyVar++)
                    {
                        m_IpV4Addr += structHSDSCHParameter.IpV4Addr[dummyVar];

                        if (dummyVar < structHSDSCHParameter.IpV4Addr.Length - 1)
                            m_IpV4Addr += ".";
                    }

                    // Every byte becomes two hex digits separated by colons, giving byte groups
                    // rather than the usual 16 bit IPv6 groups.
                    m_IpV6Addr = BitConverter.ToString(structHSDSCHParameter.IpV6Addr).Replace("-", ":");

                    if (structHSDSCHParameter.IsIpV4 == AAHS_BOOL.AAHS_FALSE)
                    {
                        m_IsIpV4 = false;
                    }
                    else
                    {
                        m_IsIpV4 = true;
                    }

                    m_Port = structHSDSCHParameter.PORT;
                    m_SSRC = structHSDSCHParameter.SSRC;
                }
                else
                {
                    // On an unregistered result the previous address, port and SSRC values are
                    // left as they were.
                    m_Success = false;
                }
                RetVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetImMgwInformation Exception :" + e.ToString());
                throw new DLSException(e);               
            }
            // Success means the emulator answered; Error tells whether a gateway is registered.
            return RetVal;           
        }
       
    #endregion
    }
}
