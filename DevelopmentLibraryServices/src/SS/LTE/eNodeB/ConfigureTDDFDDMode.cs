using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
	/// Purpose : Sets the rat config by calling eAirAccess ConfigureTDDFDDMode
    /// <p> For Details Refer LTE Documentation : \<DLSInstallPath\/Help/Manuals/LTE/SS/DevelopmentLibraryServices_LTE_SS.chm </p>
	/// </summary>
	[Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class ConfigureTDDFDDMode : BaseConfigurationStep
    {
        public ConfigureTDDFDDMode(eNodeB instance)
        {
            m_eNBRef = instance;
            // The index is stored here, but Commit reads eNodeBIndex from the referenced instance
            // instead of this copy.
            m_eNBIndex = instance.eNodeBIndex;
            InitializeVars();
        }
        #region Public Enumerators
        /// <summary>
        /// Enum for TDD / FDD
        /// </summary>
        public enum eAARatConfigEnum : int
        {
            eAARat_FDD = 0,
            eAARat_TDD = 1,
        };
        #endregion
        #region Public properties
        /// <summary>
        /// The eNodeB reference is not serialized. After deserialization m_eNBRef is null, and
        /// Commit would throw when it reaches a dirty RATConfig.
        /// </summary>
        [NonSerialized]
        private eNodeB m_eNBRef;
        private int m_eNBIndex;

        private eAARatConfigEnum m_RATConfig = eAARatConfigEnum.eAARat_FDD;
        private bool m_RATConfig_IsDirty = false;
        /// <summary>
        /// property for getting and setting parameters for the base class
        /// </summary>
        public eAARatConfigEnum RATConfig
        {
            get { return m_RATConfig; }
            set
            {
                m_RATConfig = value;
                this.m_RATConfig_IsDirty = true;
            }
        }

        #endregion

        #region Public & Internal Methods
        /// <summary>
        /// This Method Initialize the Variables
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_RATConfig = eAARatConfigEnum.eAARat_FDD;
            // Starting clean means the FDD default is never pushed to the eNodeB. Only an explicit
            // set of RATConfig is written.
            this.m_RATConfig_IsDirty = false;
        }

        /// <summary>
        /// Commits the dirty properties and downloads to hardware if previously downloaded.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // The emulator is only looked up when there is something to send. A clean Commit
                // succeeds even when no emulator is present.
                if (m_RATConfig_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("ConfigureTDDFDDMode() TDDFDDMode =" + m_RATConfig.ToString() + ", And Set eNB ", m_eNBRef.eNodeBIndex);
                    eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAAObj.LTE.eNodeB[m_eNBRef.eNodeBIndex].RatConfig = m_RATConfig;
                    m_RATConfig_IsDirty = false;
                }
            }
            catch (System.Exception exp)
            {
                throw new DLSException(exp);
            }
            DLSResult = DLSResultEnum.DLS_SUCCESS;
            return DLSResult;
        }

        #endregion
    }
}
