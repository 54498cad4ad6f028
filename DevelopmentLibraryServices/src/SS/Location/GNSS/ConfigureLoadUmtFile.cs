/*
 * Loads a '.umt' file into the GNSS simulator, fully unloading an enabled scenario object first.
 * The file path and the EType string are staged through properties or the two-argument Commit. A
 * dirty flag decides whether Commit talks to the instrument at all. After a successful load the
 * flag is cleared, so a second Commit with no change does nothing and returns success.
 */
namespace DevelopmentLibraryServices.SS.Location.GNSS
{
    using System;
    using System.IO;
    using Miroria.Drivers.GPSSimulator;

    /// <summary>
    /// ConfigureLoadUmtFile
    /// </summary>
    public class ConfigureLoadUmtFile : BaseConfigurationStep
    {
        #region "Fields"
        [NonSerialized]
        internal DLSMain DLSRef;
        #endregion

        #region Constructor
        public ConfigureLoadUmtFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            // Start clean, so the empty default path is not sent until UmtFile is assigned.
            SetDirtyBits(false);
        }

        protected override void InitializeVars()
        {
            m_CurrentUmtFile = "";
            m_EType = "";                         
        }

        #endregion
            
        #region Properties
        /// <summary>
        /// Set by the UmtFile setter and cleared only after a load completes, so a failed load is
        /// attempted again on the next Commit.
        /// </summary>
        private bool m_CurrentUmtFile_IsDirty;
        private string m_CurrentUmtFile;
        private string m_EType;

        public string UmtFile
        {
            get
            {
                return m_CurrentUmtFile;
            }
            set
            {
                this.m_CurrentUmtFile_IsDirty = true;
                // The extension match is exact and case-sensitive: 'route.umt' passes, while
                // 'route.UMT' or 'route' throws a plain Exception.
                String s = Path.GetExtension(value);
                if (s == ".umt")
                {
                    this.m_CurrentUmtFile = value;
                }
                else
                {
                    throw new Exception("Set only '.umt' File");
                }
                
            }
        }

        public string EType
        {
            get
            {
                return m_EType;
            }
            set
            {
                m_EType = value;
            }
        }
        

        #endregion

        #region "Generic Functions"
        /// <summary>
        /// Lets owning code mark the staged file as already applied (false) or force a reload on
        /// the next Commit (true).
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CurrentUmtFile_IsDirty = DirtyBitState;            
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum l_result = DLSResultEnum.DLS_ERROR;
            GPSSimulator GPSSimulatorAPIRef;
            string IsEnabled;

            try
            {
                if (m_CurrentUmtFile_IsDirty)
                {
                    // After SetDirtyBits(true) with no file assigned, the path is empty, and this
                    // check sends Commit to the DLSException below.
                    String s = Path.GetExtension(this.m_CurrentUmtFile);
                    if (s == ".umt")
                    {
                        IsEnabled = "";                                                                        
                        DLSMain.InstrumentAPITrace("GNSS Engine Loading Umt File", new object[] { this.m_CurrentUmtFile, this.m_EType });                        
                        GPSSimulatorAPIRef = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                        // The simulator reports enablement as text, and any reply containing 'yes'
                        // triggers a complete unload before the new file is loaded.
                        GPSSimulatorAPIRef.IsFileEnabled(s, SIMGENDRVLib.ObjectType.Sce, 0, ref IsEnabled);
                        if (IsEnabled.Contains("yes"))
                        {
                            GPSSimulatorAPIRef.EnableFile(SIMGENDRVLib.Option.CompleteUnload, s, SIMGENDRVLib.ObjectType.Sce, 0);
                        }
                        GPSSimulatorAPIRef.LoadUmtFile(this.m_EType, this.m_CurrentUmtFile);
                        // The file is pushed with LoadUmtFile first and only afterwards enabled
                        // with a complete load.
                        GPSSimulatorAPIRef.EnableFile(SIMGENDRVLib.Option.CompleteLoad, s, SIMGENDRVLib.ObjectType.Sce, 0);
                        this.m_CurrentUmtFile_IsDirty = false;
                    }
                    else
                    {
                        throw new DLSException("Please load '.umt'File");
                    }
                }
                
                l_result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every failure, including the extension check above, is rewrapped with this
                // prefix, with the original as inner exception.
                throw new DLSException("GNSS Engine LoadUmtFile Failed. Error: " + e.Message, e);
            }

            return l_result;
        }

        public DLSResultEnum Commit(string eType, string UmtFile)
        {
            // Goes through the validating setter, so a bad extension throws before EType changes,
            // and a valid one always marks the step dirty.
            this.UmtFile = UmtFile;
            this.m_EType = eType;
            return Commit();
        }

        #endregion
    }
}
