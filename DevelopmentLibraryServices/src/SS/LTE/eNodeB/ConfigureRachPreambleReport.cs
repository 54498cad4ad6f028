using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>   
    /// This class used to do Rach Preamble Report configurations. <para />   
    /// </summary>  

    /// <remarks>
    /// Rach Preamble Report has to be configured before the initialization of the eNodeB wtsPlatform. 
    /// </remarks> 

    /// <example> 
    /// The DLS command to configure this parameter is as follows:
    /// <para />
    /// DLSRef.SelectedPlaform.Cells(0).LTE.eNodeB.ConfigureRachPreambleReport.RACHPreambleReport = true <para />
    /// DLSRef.SelectedPlaform.Cells(0).LTE.eNodeB.ConfigureRachPreambleReport.Commit() <para />
    /// Example: 
    /// <para />
    /// Get the valid cell <para/>
    /// <para />
    /// DLSRef.SelectedPlaform.Cells(0).LTE.eNodeB.ConfigureRachPreambleReport.RACHPreambleReport = true <para />           
    /// <para />
    /// DLSRef.SelectedPlaform.Cells(0).LTE.eNodeB.ConfigureRachPreambleReport.Commit()<para />   
    /// </example> 

    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ConfigureRachPreambleReport : BaseConfigurationStep
    {
        #region Private Member
        /// <summary>
        /// True by default; with no setter call Commit writes nothing, so the instrument's own
        /// setting stays in force.
        /// </summary>
        private bool m_RachPreambleReport; //true (Default) or false
        private bool m_RachPreambleReport_IsDirty;
        #endregion
        #region Public Member
        /// <summary>
        /// True to enable RACH report, False to disable RACH report
        /// </summary>
        [Description("Enable or disable the RACH Report: True/False")]
        [Category("Configuration to set the Rach Preamble Report ")]
        public bool RACHPreambleReport
        {
            // Write-only property: the pending value cannot be read back, only committed.
            set
            {
                m_RachPreambleReport = value;
                m_RachPreambleReport_IsDirty = true;
            }
        }
        #endregion
        #region Nonserialized Member
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion

        /// <summary>
        /// Constructor for ConfigureRachPreambleReport.
        /// </summary>
        /// <remarks>
        /// This Class used to set the Rach Preamble Report
        /// </remarks>
        /// <param name="instance"></param>
        public ConfigureRachPreambleReport(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Commits this instance.
        /// </summary>
        /// <remarks>
        /// Change the configuarion of the part based on its local attributes.
        /// </remarks>
        /// <returns>
        ///  DLSResultEnum.DLS_SUCCESS or DLSResultEnum.DLS_ERROR 
        /// </returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Both casts assume an E2010 emulator on a C8100_BSeries platform; a mismatch
                // throws and is rethrown below as a DLSException that holds it.
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DevelopmentLibraryServices.Platforms.C8100_BSeries tasPlaform =(DevelopmentLibraryServices.Platforms.C8100_BSeries) eNodeBRef.LTERef.DLSRef.SelectedPlaform;
               
                if (m_RachPreambleReport_IsDirty)
                {
                    if (!tasPlaform.IsProtocolTesterAvailable)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString()
                                                                    + "].RachPreambleReport", m_RachPreambleReport);

                        // This switch is on the LTE object, not on a single eNodeB, so the index
                        // only appears in the trace text.
                        eAAObj.LTE.EnableRachPreambleReport = m_RachPreambleReport;
                        // Cleared only after the write, so a value rejected on a protocol-tester
                        // platform, or whose write threw, is not reported as sent by a later Commit.
                        m_RachPreambleReport_IsDirty = false;
                    }
                    else
                    {
                        // Caught by the handler below and rethrown as a DLSException that holds it.
                        throw new DLSException("PT Branch does NOT support this API so far.");
                    }

                }
                // Also reached when nothing was dirty, so an empty Commit reports success.
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in LTE.eNodeB.RRC.ConfigureRachPreambleReport.Commit, " + ex.Message);
                // The original exception is kept as the inner exception.
                throw new DLSException(ex);
            }
            return result;

        }

        /// <summary>
        /// commits this instance.
        /// </summary>
        /// <param name="IsRachPreambleReport"> True/False </param>
        /// <returns> CommmandError/CommandOK </returns>
        /// <exception cref="DevelopmentLibraryServices.DLSException"> 
        /// exception e </exception>
        /// <example>This sample demonstrates Commit
        /// <code>
        /// DLSMain DLSRef = new DLSMain();
        /// DLSRef.InitSession();
        /// DLSRef.SelectPlatform(DLSSupportedPlatforms.PLATFORM_TAS7400);  
        /// eNodeB e = new eNodeB(DLSRef, 0);  
        /// ConfigureRachPreambleReport c1 = new ConfigureRachPreambleReport(e);  
        /// c1.Commit();
        /// DLSRef.DropSession();
        /// </code>
        /// </example>
        public DLSResultEnum Commit(bool IsRachPreambleReport)
        {
            // The setter marks the value dirty, so the write happens even if it matches the
            // previous value.
            RACHPreambleReport = IsRachPreambleReport;
            return Commit();
        }

        protected override void InitializeVars()
        {
            m_RachPreambleReport = true;
            m_RachPreambleReport_IsDirty = false;
        }
    }
}
