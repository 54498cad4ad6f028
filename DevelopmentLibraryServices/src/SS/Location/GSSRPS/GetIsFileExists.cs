using System;
using System.Runtime;
using System.Xml.Serialization;
using GSSRPSDriver;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// This operation reports whether a file with a specified name exists in a specified directory.
    /// </summary>

    public class GetIsFileExists : BaseQueryStep
    {
        [NonSerialized]
        internal DLSMain DLSRef = null;

        private bool m_result = false;
        private String m_FileName;
        private String m_DirectoryName;

        /// <summary>
        /// Reports if the file exists
        /// </summary>

        public bool Result
        {
            get
            {
                return m_result;
            }
        }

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
        public String DirectoryName
        {
            get
            {
                return m_DirectoryName;
            }
            set
            {
                m_DirectoryName = value;
            }
        }

        /// <summary>
        /// Error stays true until a Query call has completed, so a step that was never queried, or
        /// whose last Query threw before reaching the end, reports an error.
        /// </summary>
        public override bool Error
        {
            get
            {
                return Synced ? false : true;
            }
        }
        
        /// <summary>
        /// GSSRPS-IsFileExists
        /// </summary>

        public GetIsFileExists(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Each new instance starts with Result false and not warmed up, so reading Result
            // before any query always gives false.
            m_result = false;

            Synced = false; // Not Warmed up
        }

        /// <summary>
        /// Invokes the Query command to get values
        /// </summary>

        public override DLSResultEnum Query()
        {
            GSSRPSDriverAPI instrumentHandle = null;
            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;

            try
            {
                // Query
                // get the instrument handle
                instrumentHandle = (GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                
                //Trace command to be invoked
                DLSMain.InstrumentAPITrace("GSSRPS.GetIsFileExists", m_FileName, m_DirectoryName);
                //Trace command to be invoked
                DLSMain.InstrumentAPITrace("GSSRPS.Passwords", DLSRef.SS.Location.GSSRPSEngine.GSSRPSType.ToString());
                
                // The server type from the location engine is passed as the third argument on
                // every call, so the same file name can be checked against whichever server type
                // is currently selected.
                m_result = instrumentHandle.IsFileExists(m_FileName, m_DirectoryName, DLSRef.SS.Location.GSSRPSEngine.GSSRPSType.ToString());
               
                // Synced is set only after the driver call returns; if IsFileExists throws, Synced keeps
                // its previous value.
                Synced = true;  // Mark as warmed up post first query
                retResult = DLSResultEnum.DLS_SUCCESS;
                
            }
            catch (Exception ex)
            {

                // Any failure, including a null handle or an invalid cast, is rethrown as
                // DLSException with the message appended straight after the text, and the inner
                // exception is not kept.
                throw new DLSException("Error occurred during Location.GSSRPS.GetIsFileExists Query" + ex.Message);
            }
            return retResult;
        }

        
       /// <summary>
       /// Invokes query GSSRPS.GetIsFileExists with parameters
       /// </summary>

        public DLSResultEnum Query(String FileName, String DirectoryName)
        {
            DLSResultEnum rVal = DLSResultEnum.DLS_ERROR;
            try
            {
                // Both properties are overwritten before querying, so passing null here sends null
                // to the driver instead of keeping the earlier values.
                this.FileName = FileName;
                this.DirectoryName = DirectoryName;
                rVal = Query();
                return rVal;
            }
            catch (Exception e)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.GetIsFileExists parameterized Invoke" + e.Message);
            }
        }
    }
}
