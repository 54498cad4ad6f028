using System;



using GSSRPSDriver;
namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// This API class is to Stop GSSRPS Device.
    /// </summary>
    public class InitiateStop : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        public InitiateStop(DLSMain instance)
        {
            DLSRef = instance;

            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// This method stops RPS device.
        /// </summary>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success.
        /// </returns>
        public override DLSResultEnum Invoke()
        {
            GSSRPSDriverAPI m_GSSRPSAPI = null;
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                // The instrument handle is fetched again on every call rather than cached, so it
                // follows whichever platform DLSRef currently holds.
                m_GSSRPSAPI = (GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);

                DLSMain.InstrumentAPITrace("GSSRPS.Stop");
                m_GSSRPSAPI.Stop();

                ret = DLSResultEnum.DLS_SUCCESS;
            }
            
            catch (Exception ex)
            {
               // Any failure, including a failed cast or a null handle, is rethrown as a
               // DLSException with the message text appended directly and the inner exception
               // dropped, so only success is ever returned.
               throw new DLSException("Error occurred during Location.GSSRPS.InitiateStop default Invoke" + ex.Message);
            }
            return ret;
        }
    }

    /// <summary>
    /// This API class is to Play GSSRPS Device.
    /// </summary>
    public class InitiatePlay : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;
        /// <summary>
        /// These defaults are used by the parameterless Invoke; the parameterized overload
        /// overwrites them first.
        /// </summary>
        private Int32 m_Offset;        
        private String m_FileName;
        private RPSPlayBackTriggerEnum m_Trigger;


        public String FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }
        
        public Int32 Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        public RPSPlayBackTriggerEnum Trigger
        {
            get
            {
                return m_Trigger;
            }
            set
            {
                m_Trigger = value;
            }
        }


        public InitiatePlay(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Offset = 0;
            m_FileName = "";
            m_Trigger = RPSPlayBackTriggerEnum.OFF;
        }

        /// <summary>
        /// This method plays RPS file.
        /// </summary>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success.
        /// </returns>
        public override DLSResultEnum Invoke()
        {
            GSSRPSDriverAPI m_GSSRPSAPI = null;
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                m_GSSRPSAPI = (GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                // With a null or empty file name nothing is played, yet the call still reports
                // success.
                if (m_FileName != null && m_FileName != "")
                {
                    DLSMain.InstrumentAPITrace("GSSRPS.InitiatePlay",m_Offset,m_FileName, m_Trigger);
                    m_GSSRPSAPI.Play(m_Offset, m_FileName, m_Trigger);
                }
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            
                catch (Exception ex)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.InitiatePlay default Invoke" + ex.Message);
            }
            return ret;
            
        }

        /// <summary>
        /// This method plays RPS file.
        /// </summary>
        /// <param name="FileName">Filetype to be played</param>
        /// <param name="Offset">Play offset</param>
        /// <param name="Trigger">Enable Trigger</param>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success.
        /// </returns>
        public DLSResultEnum Invoke(String FileName, Int32 Offset, RPSPlayBackTriggerEnum Trigger)
        {
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                // These values stay on the instance after the call, so a later parameterless
                // Invoke replays the same file.
                m_Offset = Offset;
                m_FileName = FileName;
                m_Trigger = Trigger;
                ret = Invoke();

                return ret;
            }
              catch (Exception ex)
            {
               // Errors from the inner Invoke are wrapped a second time, so the message carries
               // both prefixes.
               throw new DLSException("Error occurred during Location.GSSRPS.InitiatePlay parameterized Invoke" + ex.Message);
            }
            
            
        }

        /// <summary>
        /// Numeric values 0 and 1 are passed to the driver's Play call as they are.
        /// </summary>
        public enum RPSPlayBackTriggerEnum : int
        {
            /// <summary>
            /// Turn off playback trigger.
            /// </summary>
            OFF = 0,

            /// <summary>
            /// Turn on playback trigger.
            /// </summary>
            ON = 1,
        }

    }

    /// <summary>
    /// This API class is to Get RPS File.
    /// </summary>
    public class InitiateFileDownload : BaseActionStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;
        private String m_FileName;

        public String FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }


        public InitiateFileDownload(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_FileName = "";
        }


        /// <summary>
        /// This method downloads an RPS file from the device.
        /// </summary>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success.
        /// </returns>
        public override DLSResultEnum Invoke()
        {
            GSSRPSDriverAPI m_GSSRPSAPI = null;
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                // FileInfo throws on a null or empty path, so such input fails here as a
                // DLSException before the null check below is ever reached.
                System.IO.FileInfo info = new System.IO.FileInfo(m_FileName);
                string FileName1 = info.Name;

                m_GSSRPSAPI = (GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                if (m_FileName != null)
                {
                    // The device-side path is "Data/" plus only the file name part of the local
                    // path. For example, C:\logs\run1.rps is fetched from Data/run1.rps and saved
                    // to C:\logs\run1.rps.
                    DLSMain.InstrumentAPITrace("GSSRPS.GetFile", "Data/" + FileName1, m_FileName);
                    // The GSSRPS type in the engine settings is passed to the driver as text.
                    m_GSSRPSAPI.GetFile("Data/" + FileName1, m_FileName,DLSRef.SS.Location.GSSRPSEngine.GSSRPSType.ToString());
                }
                ret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.InitiateFileDownload Invoke()" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// This method downloads an RPS file from the device.
        /// </summary>
        /// <param name="FilePath">RPS FilePath</param>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success.
        /// </returns>
        public DLSResultEnum Invoke(String FilePath)
        {
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

            try
            {
                // The path stays stored on the instance after the call.
                m_FileName = FilePath;
                ret = Invoke();
                return ret;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.InitiateFileDownload parameterized Invoke" + ex.Message);
            }
            
           
        }

    }
}
