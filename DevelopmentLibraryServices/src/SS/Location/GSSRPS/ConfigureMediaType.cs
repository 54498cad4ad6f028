/*
 * Configuration step that selects internal or external media on the GSSRPS instrument. Commit
 * looks up the instrument handle from the platform, logs the chosen MediaType and passes it to
 * SelectMediaType, wrapping any failure in a DLSException. The overload that takes a media type
 * stores it in the property first, so that value also applies to later parameterless commits.
 */
using System;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    public class ConfigureMediaType : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;

        public enum RPSMediaEnum
        {
            INTERNAL,
            EXTERNAL,
        }

        private RPSMediaEnum m_MediaType;
        public RPSMediaEnum MediaType
        {
            get { return m_MediaType; }
            set { m_MediaType = value; }
        }

        public ConfigureMediaType(DLSMain instance)
        {
            DLSRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            // New steps default to INTERNAL until MediaType is set.
            m_MediaType = RPSMediaEnum.INTERNAL;
        }

        public override DLSResultEnum Commit()
        {
            GSSRPSDriver.GSSRPSDriverAPI RPSRef = null;
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                RPSRef = (GSSRPSDriver.GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                DLSLogging.Trace("GSSRPS.ConfigureMediaType MediaType: " + m_MediaType);
                RPSRef.SelectMediaType(m_MediaType);
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception err)
            {
                // Only the inner message is kept, appended directly to this text; the original
                // exception object is not passed on.
                throw new DLSException("Error occurred during Location.GSSRPS.ConfigureLoadFile Commit" + err.Message);
            }


            return retVal;
        }

        public DLSResultEnum Commit(RPSMediaEnum MediaType)
        {
            this.MediaType = MediaType;
            return Commit();
        }
    }
}
