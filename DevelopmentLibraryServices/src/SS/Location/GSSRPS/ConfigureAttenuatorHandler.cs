/*
 * Holds one attenuation value for the GSS RPS and, on Commit, sends it with SetAttenuation if it
 * has changed since the last successful send. The value is set through the Attenuation property or
 * the Commit overload. The driver handle is resolved from DLSMain only when a send is actually
 * needed.
 */
using System;
using DevelopmentLibraryServices;
using GSSRPSDriver;

namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    #region Attenuator Handler
    /// <summary>
    /// Used to configure the attenuation of the GSS RPS
    /// </summary>
    public class ConfigureAttenuatorHandler : BaseConfigurationStep
    {
       #region Variables
        [NonSerialized()]
        internal DLSMain DLSRef;
        #endregion
       
        #region Private fields
        private int m_Attenuation;
        #endregion

        #region Public Properties
        /// <summary>
        /// Get/Set the attenuation
        /// </summary>
        public int Attenuation
        {
            get { return m_Attenuation; }
            set 
            {
                m_Attenuation = value;
                m_Attenuation_IsDirty = true;
            }
        }
        #endregion

        #region Constructor
        public ConfigureAttenuatorHandler(DLSMain instance)
        {
            DLSRef = instance;
            //Assign default values for all the variables  
            InitializeVars();
            // Field initializers run before this constructor body, so the field's initial true is
            // overridden here. A new handler sends nothing until Attenuation is set.
            SetDirtyBits(false);
        }
        #endregion

        #region Variables
        /// <summary>
        /// Ensure the SetDirty bit is set to -True- to indicate the variables.
        /// are configured for the first time.
        /// </summary>
        private bool m_Attenuation_IsDirty = true;
        #endregion

        protected override void InitializeVars()
        {
            m_Attenuation = 0;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Attenuation_IsDirty = DirtyBitState;
        }

        
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            GSSRPSDriverAPI m_GSSRPS = null;
            
            try
            {

                if (m_Attenuation_IsDirty == true)
                {
                   m_GSSRPS = (GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);

                   DLSMain.InstrumentAPITrace("GSSRPS.SetAttenuation",m_Attenuation);
                   m_GSSRPS.SetAttenuation(m_Attenuation);

                    // Stays set if SetAttenuation throws, so the next Commit tries to send again.
                    m_Attenuation_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Only the original message is appended; the caught exception is not kept as an
                // inner exception.
                throw new DLSException("Error occurred during Location.GSSRPS.ConfigureAttenuatorHandler default Commit" + e.Message);
            }
            
            return result;
        }

        /// <summary>
        /// Going through the property marks the handler dirty, so this overload always sends, even
        /// when the value equals the last one sent.
        /// </summary>
        public DLSResultEnum Commit(int Attenuation)
        {
            this.Attenuation = Attenuation;
            return Commit();
        }
    }

    #endregion
}
