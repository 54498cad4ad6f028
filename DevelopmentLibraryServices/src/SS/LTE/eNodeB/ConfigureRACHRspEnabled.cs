using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// <para>
    /// Configures the behavior of RACH response message transmission done by eNB based on Preamble reception.
    /// 
    /// </para>
    /// </summary>   
    /// <example>
    /// Example of retrieving an instance of this object:
    /// <code language="python">
    /// # retrieve eNodeB Cell 1 object
    /// cell1 = LTE.eNodeB[1]
    /// # disable RACH response message transmission along with PDCCH for RA-RNTI
    /// cell1.RRC.ConfigureRspEnabled.RACHRspEnabled = False</code>
    /// </example>


    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureRACHRspEnabled : BaseConfigurationStep
    {
        bool m_RachRspEnabled;
        bool m_RachRspEnabled_IsDirty;

        /// <summary>
        /// <para>
        /// When set to
        /// <br/> False,
        /// <br/> It will not transmit a reply for RACH message.
        /// <br/>
        /// When set to
        /// <br/> True,
        /// <br/> will enable reply message transmission during RACH procedure.
        /// </para>
        /// </summary>
        public bool RACHRspEnabled
        {
            get { return m_RachRspEnabled; }
            set
            {
                m_RachRspEnabled = value;
                m_RachRspEnabled_IsDirty = true;
            }
        }

        // Parent Reference:
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureRACHRspEnabled(eNodeB instance)
        {
            eNodeBRef = instance;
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
                eAirAccess.API.eAirAccessAPI eAAObj = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                C8100_BSeries cs8100 = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;

                if (m_RachRspEnabled_IsDirty == true)
                {
                    m_RachRspEnabled_IsDirty = false;

                    // Check if PT is available, if not send over GPIB else send over PT interface (as same APIs are not
                    // available for PT, but could be available over other available interface (if applicable/feasible)).
                    if (cs8100.IsProtocolTesterAvailable == false)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].RachRspEnabled", m_RachRspEnabled);
                        eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].RachRspEnabled = m_RachRspEnabled;
                    }
                    else
                    {
                        throw new DLSException("PT Branch does NOT support this API so far.");
                    }
                }
                eRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.ConfigureRspEnabled.Commit, " + e.Message);
                throw new Exception(e.Message);
            }
            return eRes;
        }


        /// <summary>
        /// Commit the respective settings
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <param name="IsRachRspEnabled">Is Rach Rsp Enables positive flag</param>
        /// <returns>S/F indicating the status of the operation</returns>
        public DLSResultEnum Commit(bool IsRachRspEnabled)
        {
            this.RACHRspEnabled = IsRachRspEnabled;
            return this.Commit();
        }


        /// <summary>
        /// Initialize Local vars
        /// </summary>
        protected override void InitializeVars()
        {
            m_RachRspEnabled = true;
            m_RachRspEnabled_IsDirty = false;
        }
    }
}
