/*
 * Configuration step that makes the emulated MME reject PDN connectivity requests for listed APNs,
 * each with its own cause code. Setters record values and raise dirty flags. Commit then reaches
 * the eAA handle through the NAS and LTE references and writes to MME[0]. The enable value is
 * written only when its flag is dirty. The APN list is written on every Commit while rejection is
 * enabled, converted element by element into the eAA type by ConvertToeAAType.
 */
using System;
using DevelopmentLibraryServices;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.SS.LTE;
using System.Xml.Serialization;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePDNConnectivityRejectPerAPN :  BaseConfigurationStep
    {

        /// <summary>
        /// Commit reaches the instrument handle through NASRef.LTERef.DLSRef. Because the field is
        /// NonSerialized, it is null after deserialization.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef = null;


        private Boolean m_RejectPDNConnectivityRequestPerAPNEnabled;

        private RejectAPNNameandCauseCode[] m_RejectAPNNameandCauseCodeList;

        /// <summary>
        /// Set by the enable setter and by SetDirtyBits. Commit writes the enable value only while
        /// this is true, then clears it.
        /// </summary>
        private Boolean m_RejectPDNConnectivityRequestPerAPNEnabled_IsDirty;

        /// <summary>
        /// Set by the list setter and cleared by Commit when rejection is enabled. It does not
        /// decide whether the list is sent.
        /// </summary>
        private Boolean m_RejectAPNNameandCauseCodeList_IsDirty;

                

       

        public Boolean RejectPDNConnectivityRequestPerAPNEnabled
        {
            get { return m_RejectPDNConnectivityRequestPerAPNEnabled; }
            set {
                m_RejectPDNConnectivityRequestPerAPNEnabled = value; 
                m_RejectPDNConnectivityRequestPerAPNEnabled_IsDirty = true;}
        }


        public  RejectAPNNameandCauseCode[] RejectAPNNameandCauseCodeList
        {
            get { 
                return m_RejectAPNNameandCauseCodeList; }
            set {
                m_RejectAPNNameandCauseCodeList = value;
                m_RejectAPNNameandCauseCodeList_IsDirty = true;
            }
        }


        protected override void InitializeVars()
        {
            m_RejectPDNConnectivityRequestPerAPNEnabled = false;

            // The default list holds one entry with cause code 0 and APN "wildcard".
            m_RejectAPNNameandCauseCodeList = new RejectAPNNameandCauseCode[1];

            m_RejectAPNNameandCauseCodeList[0] = new RejectAPNNameandCauseCode();
            
            // All flags start dirty, so the first Commit writes the enable value even if the
            // property was never set.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Dirty bit details
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_RejectPDNConnectivityRequestPerAPNEnabled_IsDirty = DirtyBitState;
            m_RejectAPNNameandCauseCodeList_IsDirty = DirtyBitState;
         }
        

        public ConfigurePDNConnectivityRejectPerAPN(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }


        /// <summary>
        /// Returns DLS_SUCCESS unless an instrument call fails, in which case the exception is
        /// wrapped in a DLSException.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((eAirAccess.API.eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR));

                if (m_RejectPDNConnectivityRequestPerAPNEnabled_IsDirty == true)
                {
                    DLSMain.InstrumentAPITrace("ConfigurePDNConnectivityRejectPerAPN commit m_RejectPDNConnectivityRequestPerAPNEnabled:", m_RejectPDNConnectivityRequestPerAPNEnabled);
                    m_RejectPDNConnectivityRequestPerAPNEnabled_IsDirty = false;
                    eAAObj.CoreNetwork.MME[0].RejectPDNRequestPerAPNNameEnabled = m_RejectPDNConnectivityRequestPerAPNEnabled;

                }

                // While enabled, the list is written on every Commit, changed or not. While
                // disabled, it is not written and its dirty flag stays as it was.
                if (m_RejectPDNConnectivityRequestPerAPNEnabled)
                {
                    DLSMain.InstrumentAPITrace("ConfigurePDNConnectivityRejectPerAPN commit RejectAPNNameandCauseCodeList:{0}", m_RejectAPNNameandCauseCodeList);
                    m_RejectAPNNameandCauseCodeList_IsDirty = false;

                    if (m_RejectAPNNameandCauseCodeList != null)
                    {
                        // Worked example: a list of two entries sets NumofRejectAPNList to 2,
                        // converts both entries, then calls
                        // ConfigureRejectAPNNameandCauseCodeList(2, result). The length is cast to
                        // short before both calls.
                        eAAObj.CoreNetwork.MME[0].NumofRejectAPNList = (short)m_RejectAPNNameandCauseCodeList.Length;
                        eAirAccessInterfaces.CRejectAPNNameandCauseCode[] result = Array.ConvertAll(m_RejectAPNNameandCauseCodeList, new Converter<RejectAPNNameandCauseCode, eAirAccessInterfaces.CRejectAPNNameandCauseCode>(ConvertToeAAType));
                        eAAObj.CoreNetwork.MME[0].ConfigureRejectAPNNameandCauseCodeList((short)m_RejectAPNNameandCauseCodeList.Length, result);
                    }
                }

                
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Assigns through the properties so both dirty flags are set, then runs the normal Commit.
        /// </summary>
        public DLSResultEnum Commit(Boolean RejectPDNConnectivityRequestPerAPNEnabled, RejectAPNNameandCauseCode[] RejectAPNList)
        {

            this.RejectPDNConnectivityRequestPerAPNEnabled = RejectPDNConnectivityRequestPerAPNEnabled;
            RejectAPNNameandCauseCodeList = RejectAPNList;

            return (Commit());
        }

        /// <summary>
        /// Copies the APN name and cause code into the eAA type field for field. Array.ConvertAll
        /// calls it once per list element.
        /// </summary>
        public static eAirAccessInterfaces.CRejectAPNNameandCauseCode ConvertToeAAType(RejectAPNNameandCauseCode RejectAPN)
        {
            eAirAccessInterfaces.CRejectAPNNameandCauseCode CeAAType = new eAirAccessInterfaces.CRejectAPNNameandCauseCode();

            CeAAType.RejectAPNName = RejectAPN.RejectAPN;
            CeAAType.CauseCode = RejectAPN.CauseCode;
            return CeAAType;
        }

        /// <summary>
        /// One rejected APN and the cause code returned for it. The parameterless constructor gives
        /// APN "wildcard" and cause 0.
        /// </summary>
        public class RejectAPNNameandCauseCode
        {
            private Int16 m_CauseCode;
            private String m_RejectAPN;

            public RejectAPNNameandCauseCode()
            {
                m_CauseCode = 0;
                m_RejectAPN = "wildcard";
            }
            public Int16 CauseCode
            {
                get { return m_CauseCode; }
                set { m_CauseCode = value; }
            }

            public String RejectAPN
            {
                get { return m_RejectAPN; }
                set { m_RejectAPN = value; }
            }

            public RejectAPNNameandCauseCode(String sRejectAPN, Int16 iCauseCode)
            {
                CauseCode = iCauseCode;
                RejectAPN = sRejectAPN;
            }
        }
    }
}
