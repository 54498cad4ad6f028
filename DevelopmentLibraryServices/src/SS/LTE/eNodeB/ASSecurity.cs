using System;
using DevelopmentLibraryServices.Instruments ;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configuration step that pushes the access-stratum security settings of one eNodeB to the
    /// network emulator on Commit.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    public class ASSecurity : BaseConfigurationStep
    {
        /// <summary>
        /// Commit casts these values by number onto ePDCP_LTEASSecurityAlgorithmEnum, so
        /// renumbering them changes what the instrument receives.
        /// </summary>
        public enum LTEASSecurityAlgorithmEnum
        {
            /// <summary>NULL ciphering algorithm. No ciphering applied to user plane and control plane data exchange.</summary>
            SecurityAlgorithm_Null = 0,
            /// <summary>Refer SNOW-3G Specifications</summary>
            SecurityAlgorithm_SNOW_3G = 1,
            /// <summary>Reseve to Futures Use</summary>
            SecurityAlgorithm_AES = 2
        }
        #region Private Vars
        bool m_Enabled;
        LTEASSecurityAlgorithmEnum m_CipheringAlgorithm;
        LTEASSecurityAlgorithmEnum m_IntegrityAlgorithm;
        /// <summary>
        /// Not serialized, so it is null after deserialization and must be set again before Commit
        /// is called.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion
        #region Public Properties
        /// <summary>Enables or disables secure exchange of data.</summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>Ciphering algorithm to be used for secure data exchange.</summary>
        public LTEASSecurityAlgorithmEnum CipheringAlgorithm
        {
            get { return m_CipheringAlgorithm; }
            set { m_CipheringAlgorithm = value; }
        }

        /// <summary>Integrity algorithm to be used for secure data exchange.</summary>
        public LTEASSecurityAlgorithmEnum IntegrityAlgorithm
        {
            get { return m_IntegrityAlgorithm; }
            set { m_IntegrityAlgorithm = value; }
        }
        #endregion
        #region Constructor
        public ASSecurity(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion
        #region Public Methods
        /// <summary>This method initializes the class private variables to default values</summary>
        protected override void InitializeVars()
        {
            // Defaults: security on, Null ciphering, SNOW-3G integrity.
            m_Enabled = true ;
            m_CipheringAlgorithm = LTEASSecurityAlgorithmEnum.SecurityAlgorithm_Null ;
            m_IntegrityAlgorithm = LTEASSecurityAlgorithmEnum.SecurityAlgorithm_SNOW_3G ;
        }

        /// <summary>This method commits this configuration to eNodeB. Derived implementation of BaseConfigurationStep.Commit</summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
				DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence") ;
				// Assumes the selected platform is a C8100_BSeries. Any other platform type throws
				// here and surfaces through the catch below.
				if ( ( ( (Platforms.C8100_BSeries)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform ).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.E2010S_NE] ) == false )
                {
					DLSMain.InstrumentAPITrace( "UMTS_ONLY: Warning - Unable to configure " + "ASSecurity" + ", Instrument not present" );
                    // A missing instrument still reports success, so callers cannot tell that
                    // nothing was configured.
                    return DLSResultEnum.DLS_SUCCESS;
                }
                CeAirAccess controller = (CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAAInstance = controller.m_eAAObj;

                // The trace is written before the call, so it is logged even when the instrument
                // call throws.
                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + this.eNodeBRef.eNodeBIndex.ToString() + "]." + "ConfigureASSecurity", m_Enabled, m_CipheringAlgorithm, m_IntegrityAlgorithm);
                eAAInstance.LTE.eNodeB[this.eNodeBRef.eNodeBIndex].ConfigureASSecurity(m_Enabled, (eAirAccess.API.ePDCP_LTEASSecurityAlgorithmEnum)m_CipheringAlgorithm, (eAirAccess.API.ePDCP_LTEASSecurityAlgorithmEnum)m_IntegrityAlgorithm);
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the original exception's message is kept. Its type and stack trace are not
                // passed on.
                throw new System.Exception("Error occurred during " + "Config " + "ASSecurity" + " : " + "Exception " + ex.Message);
            }
            return result;
        }

        /// <summary>Overridden method implements the eAirAccess.LTE.eNodeB.ConfigureASSecurity method</summary>
        /// <param name="Enabled">Enables or disables secure exchange of data. Corresponds to eAirAccess.LTE.eNodeB.ConfigureASSecurity method. Input value must be a bool.</param>
        /// <param name="CipheringAlgorithm">Sets the ciphering algorithm to be used for secure data exchange. Corresponds to eAirAccess.LTE.eNodeB.ConfigureASSecurity method. Input value must be a LTEASSecurityAlgorithmEnum.</param>
        /// <param name="IntegrityAlgorithm">Sets the integrity algorithm to be used for secure data exchange. Corresponds to eAirAccess.LTE.eNodeB.ConfigureASSecurity method. Input value must be a LTEASSecurityAlgorithmEnum.</param>
        public virtual DLSResultEnum Commit(bool Enabled, LTEASSecurityAlgorithmEnum CipheringAlgorithm, LTEASSecurityAlgorithmEnum IntegrityAlgorithm)
		{
			// The new values stay stored even if the commit below throws.
			m_Enabled = Enabled ;
			m_CipheringAlgorithm = CipheringAlgorithm ;
			m_IntegrityAlgorithm = IntegrityAlgorithm ;
			return this.Commit() ;
		}
		#endregion


    }
}
