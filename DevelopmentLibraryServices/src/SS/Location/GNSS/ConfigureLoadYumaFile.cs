/*
 * Keeps the settings for loading a YUMA almanac file into the GNSS simulator and sends them to the
 * instrument on commit. Each of the three property setters raises one shared dirty flag. The
 * constructor clears that flag after setting defaults. Commit reads the flag, fetches the
 * simulator handle from the platform, calls LoadYumaFile and clears the flag. The parameterized
 * Commit assigns all three values through the setters and then runs the plain Commit.
 */
using System;
using Miroria.Drivers.GPSSimulator;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{   
    /// <summary>
    /// Summary description for ConfigureLoadYumaFile.
    /// </summary>
    public class ConfigureLoadYumaFile:BaseConfigurationStep
    {
        /************** API's HANDLE TO PLATFORM*************/
        [NonSerializedAttribute()]
        internal DLSMain DLSRef;
        /****************Configuration Variables*******************/
        #region "Parameters"

        private bool m_YumaFile_IsDirty; 
        private string m_YumaFile;
        /// <summary>
        /// Starts at 0 from InitializeVars.
        /// </summary>
        private short m_RollOverWeek;
        private string m_network;

        public string YumaFile
        {
            get { return m_YumaFile; }
            set
            {
                string fileExtenstion = System.IO.Path.GetExtension(value);

                // The comparison is case-sensitive, so "a.alm" and "a.ALM" pass while "a.Alm" or
                // "a.TXT" throw, leaving the stored path and dirty flag unchanged.
                if (fileExtenstion == ".txt" || fileExtenstion == ".alm" || fileExtenstion == ".ALM")
                {
                    this.m_YumaFile_IsDirty = true;
                    m_YumaFile = value;
                }
                else
                {
                    throw new DLSException("Set only '.txt' or '.alm' File");
                }
            }
           
        }

        public string Network
        {
            get { return m_network; }
            set
            {
                // Network and RollOverWeek share the file's single dirty flag, so changing any one
                // of the three reloads the file with all three current values.
                this.m_YumaFile_IsDirty = true;
                m_network = value;
            }
           
        }

        public short RollOverWeek
        {
            get { return m_RollOverWeek; }
            set
            {
                this.m_YumaFile_IsDirty = true;
                m_RollOverWeek = value;
            }
           
        }

        #endregion

        #region "Constructor"
        
        /// <summary>
        /// Constructor for GNSS Engine configurations of load yuma file
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureLoadYumaFile(DLSMain instance)
        {
            DLSRef = instance;
            this.InitializeVars();
            // Cleared after the defaults are set so that a fresh object does not trigger a load on
            // its first Commit.
            this.SetDirtyBits(false);
        }
        #endregion
        
        /// <summary>
        /// Initializes the variables to an initial value.
        /// </summary>
        protected override void InitializeVars()
        {
            m_YumaFile = "";
            m_network = "";
            m_RollOverWeek = 0;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_YumaFile_IsDirty = DirtyBitState;
        }
        
        /// <summary>
        /// This function has GNSS Interface's command: ConfigureLoadYumaFile
        /// </summary>
        public override DLSResultEnum Commit()
        {
            GPSSimulator GPSInstance = null;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // If nothing has changed since the last successful load, no instrument call is
                // made and the method still returns success.
                if (this.m_YumaFile_IsDirty == true)
                {
                    string fileExtenstion = System.IO.Path.GetExtension(YumaFile);
                    if (fileExtenstion == ".txt" || fileExtenstion == ".alm" || fileExtenstion == ".ALM" || fileExtenstion == ".yuma")
                    {
                        DLSMain.InstrumentAPITrace("GNSS Engine Loading YUMA File", this.YumaFile, this.Network, this.RollOverWeek);
                        GPSInstance = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                        // The flag is cleared only after this call returns, so a failed load is
                        // retried on the next Commit.
                        GPSInstance.LoadYumaFile(this.YumaFile, this.RollOverWeek, this.Network);
                        this.m_YumaFile_IsDirty = false;
                    }
                    else
                    {
                        throw new DLSException("Please load '.txt' or '.alm'or '.yuma' File");
                    }
                }

                result = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception e)
            {
                // Any failure, including a failed cast of the instrument handle, is rethrown with
                // the original as its inner exception, so the method either returns success or
                // throws.
                throw new DLSException("GNSS Engine LoadYumaFile Failed. Error: " + e.Message, e);
            }
            return result;
        }

        public DLSResultEnum Commit(string YumaFile, string Network, short RollOverWeek)
        {
            // The setters run outside Commit's try block, so a bad extension throws here without
            // the "LoadYumaFile Failed" wrapping.
            this.YumaFile = YumaFile;
            this.Network = Network;
            this.RollOverWeek = RollOverWeek;
            return this.Commit();
        }
    }
}
