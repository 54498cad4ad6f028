using System;
using System.Security;

using System.Windows.Forms;
using Miroria.Drivers.GPSSimulator;

using System.IO;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    /// <summary>
    /// This API class is to Load Scenario File
    /// </summary>
    public class ConfigureLoadScenarioFile : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;
        private Boolean m_CurrentScenario_IsDirty;
        private String m_CurrentScenario;
        /// <summary>
        /// Only .scn and .scn_replay extensions are accepted, with exact case, so ".SCN" is
        /// rejected. A rejected value leaves the previous scenario and its dirty flag unchanged.
        /// </summary>
        public String ScenarioFile
        {
            get
            {
                return m_CurrentScenario;
            }
            set
            {
                String Extension = System.IO.Path.GetExtension(value);
                if (Extension == ".scn" ||
                    Extension == ".scn_replay")
                {
                    m_CurrentScenario = value;
                    m_CurrentScenario_IsDirty = true;
                }
                else
                {
                    throw new DLSException("Set only '.scn' File");                    
                }
            }
        }
        public ConfigureLoadScenarioFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            // Although the constructor sets the scenario to empty, the flag is cleared here, so
            // Commit does nothing until ScenarioFile is assigned.
            SetDirtyBits(false);            
        }
        protected override void InitializeVars()
        {
            m_CurrentScenario = "";
        }
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_CurrentScenario_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// This method commits LoadFile property to the card.
        /// </summary>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success. For a 
        /// failure case relevant error strings are finally updated in the DLSConfigStatus property @see DLSMain#DLSConfigStatus. 
        /// </returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSRet = DLSResultEnum.DLS_ERROR;
            
            try
            {
                // The file is loaded only when it has changed since the last successful load, so
                // committing the same file again without setting it again does no work.
                if (m_CurrentScenario_IsDirty)
                {
                    // The extension is checked again because the setter is bypassed when the field
                    // changes through InitializeVars.
                    String Extension = System.IO.Path.GetExtension(ScenarioFile);
                    if (Extension == ".scn" ||
                         Extension == ".scn_replay")
                    {  
                        DLSMain.InstrumentAPITrace("GNSS Engine Loading Scenario File",ScenarioFile);
                        GPSSimulator m_GPSSimAPI = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                        m_GPSSimAPI.LoadScenario(ScenarioFile);
                        // The flag is cleared only after LoadScenario returns, so after a failure
                        // the next Commit tries again.
                        m_CurrentScenario_IsDirty = false;
                        m_CurrentScenario = ScenarioFile;   
                    }
                    else
                    {
                        throw new DLSException("Please load '.scn' File");                        
                    }
                }
                DLSRet = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, which includes the
                // DLSException thrown for a bad extension.
                throw new DLSException("GNSS Engine LoadFile Failed. Error: " + e.Message, e);
            }

            return DLSRet;
        }

        /// <summary>
        /// This method commits LoadFile property to the card.
        /// </summary>
        /// <param name="CurrentScenario">Load scenario file in to platform.</param>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success. For a 
        /// failure case relevant error strings are finally updated in the DLSConfigStatus property @see DLSMain#DLSConfigStatus. 
        /// </returns>
        public DLSResultEnum Commit(String CurrentScenario)
        {
            // Assigning through the property applies the extension check and always marks the
            // scenario dirty, so the file is loaded even if its name is unchanged.
            ScenarioFile = CurrentScenario;
            return Commit();
        }
    }
}
