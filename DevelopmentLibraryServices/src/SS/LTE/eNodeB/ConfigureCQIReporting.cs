using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
	/// Purpose   : eNodeB CQI Reporting configuration ( Enable/Disable the CQI Reporting Feature, Configuring Periodic / Aperiodic Reporting feature ).
    ///
    ///                Note: This is Lower level configuration step, It is recommended to use another library function ConfigureRCQIReportingSetup 
    ///                to configure this step. This is because @ConfigureRCQIReportingSetup 
    ///                has intelligence to enable/disable all other dependent parameters based on type of CQI reporting.
	///			    User configuration from UI is preferible over Library  
	/// Operation : Call this commit method to configure the eNodeB with the specified eNB properties. If CQIReportEnabled is set to  
	///             false, will disable the CQI reporting for all UEs in the phone pool.  When CQI reporting is disabled, CQIReportEnabled 
	///             is the only property that is used by this commit method; all other CQI reporting properties are ignored. CQI reporting 
	///             can be configured to CQIReportingType type.  When Periodic is configured, the PeriodicXxx associated CQI properties are
	///             written to the eNodeB, and all AperiodicXxx properties are ignored.  When Aperiodic is configured, the AperiodicXxx 
	///             associated CQI properties are written to the eNodeB, and all PeriodicXxx properties are ignored.
	///             <p> For Details Refer LTE Documentation : \<DLSInstallPath\/Help/Manuals/LTE/SS/DevelopmentLibraryServices_LTE_SS.chm </p> 
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
    

	public class ConfigureCQIReporting : BaseConfigurationStep
	{
        #region Enum
        /// <summary>
        /// Numeric values are fixed, and the whole enum is assigned straight to the eNodeB
        /// CQIReportingType. Keep the order and numbers as they are.
        /// </summary>
        public enum CQIReportingTypeEnum : int
        {
            CQIReportingType_Periodic = 0,
            CQIReportingType_Aperiodic = 1,
            CQIReportingType_Both = 2,
            CQIReportingType_None = 3
        }
        public enum CQIAperiodicReportTypeEnum : int
        {
            Wideband = 0,
            UEselectedSubband = 1,
            ConfigureSubband = 2
        }
        public enum CQIPeriodicReportTypeEnum : int
        {
            Wideband = 0,
            UEselectedSubband = 1
        }        

        #endregion
        #region Local Variables
        /// <summary>
        /// Each setting has a dirty flag beside it. Commit writes a setting only when its flag is
        /// set, and clears the flag after the write succeeds.
        /// </summary>
        private bool m_CQIReportEnabled_IsDirty;
		private bool m_CQIReportEnabled = true;

		private CQIReportingTypeEnum m_CQIReportingType;
		private bool m_CQIReportingType_IsDirty;

        private int m_PerConfigIndex;
        private bool m_PerConfigIndex_IsDirty;

        private bool m_PerSimulANC;
        private bool m_PerSimulANC_IsDirty;

        /// <summary>
        /// This default reaches the eNodeB only because InitializeVars marks every flag dirty, so
        /// the first periodic Commit writes it.
        /// </summary>
        private int m_PeriodRIconfIndex = 1;
        private bool m_PeriodRIconfIndex_IsDirty;

        private bool m_PeriodRIEnabled = true;
        private bool m_PeriodRIEnabled_IsDirty;

        private CQIAperiodicReportTypeEnum m_CQIAperiodicReportType;
        private bool m_CQIAperiodicReportType_IsDirty;

        private CQIPeriodicReportTypeEnum m_CQIPeriodicReportType;
        private bool m_CQIPeriodicReportType_IsDirty;
 

        internal PHY PHYRef = null;

        #endregion

        #region Public Methods
        /// <summary>
        ///@Constructor; This method creates new instance of @ConfigureCQIReporting  provided.
        /// @eNodeB as a reference to the eNodeB object.
        /// </summary>
        public ConfigureCQIReporting(PHY instance)
		{
			PHYRef = instance;
			InitializeVars();
        }
        #endregion

        #region Set/Get Methods For eNodeB properties
        /// <summary>
        /// This periodic report type selects the specified R.I report parameters.
        /// <p> Default : 1 </p>
        /// </summary>
        [System.ComponentModel.Category("2 - Periodic Report Parameters")]
        [System.ComponentModel.Description("Only applied when CQIReportingType is Periodic")]
        public int PeriodicRIConfigIndex
        {
            get
            {
                return m_PeriodRIconfIndex;
            }
            set
            {
                m_PeriodRIconfIndex = value;
                m_PeriodRIconfIndex_IsDirty = true;
            }
        }
        /// <summary>
        /// This property defines whether phones  send a periodic report.
        /// <p> Default : True </p>
        /// </summary>
	    [System.ComponentModel.Category("2 - Periodic Report Parameters")]
        [System.ComponentModel.Description("Only applied when CQIReportingType is Periodic")]
        public bool PeriodicRIEnabled
        {
            get
            {
                return m_PeriodRIEnabled;
            }
            set
            {
                m_PeriodRIEnabled = value;
                m_PeriodRIEnabled_IsDirty = true;
            }
        }
        /// <summary>
        /// This property enables or disables simultaneous transmission of CQI and (ACK or NACK).  When enabled, the phone may 
        /// send a periodic CQI report at the same time it responds to a downlink grant.  This configuration is applicable only for 
        /// periodic CQI reporting
        /// <p> Default : False </p>
        /// </summary>
	    [System.ComponentModel.Category("2 - Periodic Report Parameters")]
        [System.ComponentModel.Description("Only applied when CQIReportingType is Periodic")]
        public bool PeriodicSimulAckNackCQI
        {
            get
            {
                return m_PerSimulANC;
            }
            set
            {
                m_PerSimulANC = value;
                m_PerSimulANC_IsDirty = true;
            }
        }
        /// <summary>
        /// This periodic configuration index selects the specified periodic CQI configuration  parameters.
        /// <p> Default : 0 </p>
        /// </summary>
        [System.ComponentModel.Description("Only applied when CQIReportingType is Periodic")]
        [System.ComponentModel.Category("2 - Periodic Report Parameters")]
        public int PeriodicConfigIndex
        {
            get
            {
                return m_PerConfigIndex;
            }
            set
            {
                m_PerConfigIndex = value;
                m_PerConfigIndex_IsDirty = true;
            }
        }
        /// <summary>
        /// Default:True 
        /// Setting this Property to True, enables the CQI reporting for all the UEs in phonepool. Setting it to False disables CQI reporting;
        /// ### CQIReportingType can be configured once the CQI reporting has been enabled.
        /// </summary>
		[System.ComponentModel.Description("Set/Get CQI Enable State. This can only be changed before Start CallProcessing")]
        [System.ComponentModel.Category("0 - General")]
        public bool CQIReportEnabled
		{
			get
			{
				return m_CQIReportEnabled;
			}
			set
			{
				m_CQIReportEnabled = value;
				m_CQIReportEnabled_IsDirty = true;
			}
		}

        /// <summary>
        /// This semaphore configures the CQI Reporting Type to Periodic, Aperiodic or Both types.  When Periodic is 
        /// configured, the PeriodicXxx associated CQI properties are written to the eNodeB, and all AperiodicXxx properties are ignored.  
        /// When Aperiodic is configured, the AperiodicXxx associated CQI properties are written to the eNodeB, and all PeriodicXxx properties are ignored.
        /// ### This property can only be changed after a StopCallProcessing is invoked
        /// </summary>
        [System.ComponentModel.Category("0 - General")]
        [System.ComponentModel.Description("Set/Get CQI Reporting type. This can only be changed before Start CallProcessing")]
        public CQIReportingTypeEnum CQIReportingType
		{
			get
			{
				return m_CQIReportingType;
			}
			set
			{
				m_CQIReportingType = value;
				m_CQIReportingType_IsDirty = true;
			}
        }
        /// <summary>
        /// The parameters specifies the periodic CQI Report Type to be configured.  This parameter is applicable only when 
        /// the @CQIReportingType is configured to either "Periodic" or "Both".
        /// 0 =  Wideband, 1 = UE-selected Subband
        /// </summary>
        [System.ComponentModel.Description("Only applied when CQIReportingType is Periodic")]
        [System.ComponentModel.Category("2 - Periodic Report Parameters")]
        public CQIPeriodicReportTypeEnum CQIPeriodicReportType
        {
            get
            {
                return m_CQIPeriodicReportType;
            }
            set
            {
                m_CQIPeriodicReportType = value;
                m_CQIPeriodicReportType_IsDirty = true;
            }
        }

        /// <summary>
        /// The Parameters specifies the Aperiodic CQI Report Type to be configured. This parameter is applicable only when 
        /// the @CQIReportingType is configured to either "Aperiodic" or "Both".
        /// 0 = Wideband, 1 = UE-selected Subband, 2 = Configured Subband
        /// </summary>
        [System.ComponentModel.Description("Only applied when CQIReportingType is Aperiodic")]
        [System.ComponentModel.Category("1 - Aperiodic Report Parameters")]
        public CQIAperiodicReportTypeEnum CQIAperiodicReportType
        {
            get
            {
                return m_CQIAperiodicReportType;
            }
            set
            {
                m_CQIAperiodicReportType = value;
                m_CQIAperiodicReportType_IsDirty = true;
            }
        }
        #endregion
        #region These Methods are not exposed to Registry ComVisibile Interface

        /// <summary>
        /// Method for resetting the local variables
        /// </summary>
        protected override void InitializeVars()
		{
			// The type starts as None, so the first Commit writes CQIEnabled and the reporting
			// type, but no periodic or aperiodic parameters. Those are only sent once the type
			// becomes Periodic, Aperiodic or Both.
			this.m_CQIReportingType = CQIReportingTypeEnum.CQIReportingType_None;
			this.m_CQIReportEnabled = true;
			// Every setting starts dirty, so the first Commit sends the full default
			// configuration, not only the values the caller changed.
			SetDirtyBits(true);
        }
        /// <summary>
        /// Method to reset dirty-bits
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
		{
			this.m_CQIReportingType_IsDirty = DirtyBitState;	
            this.m_CQIAperiodicReportType_IsDirty = DirtyBitState;
			this.m_CQIReportEnabled_IsDirty = DirtyBitState;

            this.m_PerConfigIndex_IsDirty = DirtyBitState;
            this.m_PerSimulANC_IsDirty = DirtyBitState;
            this.m_PeriodRIconfIndex_IsDirty = DirtyBitState;
            this.m_PeriodRIEnabled_IsDirty = DirtyBitState;
            this.m_CQIPeriodicReportType_IsDirty = DirtyBitState;
        }
        /// <summary>
		/// This Method is to configure CQI 
		/// </summary>
        /// <returns> DLSResultEnum</returns>
		public override DLSResultEnum Commit()
		{
			// This stays DLS_ERROR only in code paths that never return. Every normal exit returns
			// DLS_SUCCESS, and every failure throws.
			DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
			try 
			{
				// The emulator handle is looked up again on each Commit. If the instrument is not
				// on the selected platform, the lookup throws, and the catch below wraps that in a
				// DLSException.
				eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // The enable flag is written before the reporting type, so the type is applied
                // with the enable state already in place.
                if (this.m_CQIReportEnabled_IsDirty)
				{
			        // The trace records "True" or "False" as text, but the eNodeB property
			        // receives the bool itself.
			        string CQIEnable = this.m_CQIReportEnabled == true ? "True" : "False";
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CQIEnabled", CQIEnable);
					eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CQIEnabled = this.m_CQIReportEnabled;
					m_CQIReportEnabled_IsDirty = false;
				}
				if (( this.m_CQIReportingType_IsDirty))
				{
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CQIReportingType", m_CQIReportingType);
					eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CQIReportingType = this.m_CQIReportingType;
					m_CQIReportingType_IsDirty = false;
				}
                // Periodic parameters are sent only for Periodic or Both. For other types their
                // dirty flags stay set, so the values go out on the first later Commit that
                // selects a periodic type.
                if (m_CQIReportingType == CQIReportingTypeEnum.CQIReportingType_Periodic ||
                    m_CQIReportingType == CQIReportingTypeEnum.CQIReportingType_Both)
                {
                    if (m_CQIPeriodicReportType_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CQIPeriodicReportType", m_CQIPeriodicReportType);
                        eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CQIPeriodicReportType = this.m_CQIPeriodicReportType;
                        m_CQIPeriodicReportType_IsDirty = false;
                    }
                    if (m_PerConfigIndex_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].SetPeriodicCQIParameterAsString",
                        eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_IndexI, 1, m_PerConfigIndex.ToString());
                        // Every periodic parameter is sent as a string with the fixed second
                        // argument 1. For example, a PeriodicConfigIndex of 25 goes out as "25".
                        eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SetPeriodicCQIParameterAsString(eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_IndexI,
                            (short)1, m_PerConfigIndex.ToString());
                        m_PerConfigIndex_IsDirty = false;
                    }
                    if (m_PerSimulANC_IsDirty)
                    {
                        string SimulANCstr = m_PerSimulANC == true ? "True" : "False";
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].SetPeriodicCQIParameterAsString",
                        eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_SimulAckNackCQI, 1, SimulANCstr);
                        eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SetPeriodicCQIParameterAsString(eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_SimulAckNackCQI,
                            (short)1, SimulANCstr);
                        m_PerSimulANC_IsDirty = false;
                    }
                    if (m_PeriodRIEnabled_IsDirty)
                    {
                        string RIEnabled = m_PeriodRIEnabled == true ? "True" : "False";
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].SetPeriodicCQIParameterAsString",
                        eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_RIEnabled, 1, RIEnabled);
                        eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SetPeriodicCQIParameterAsString(eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_RIEnabled,
                            (short)1, RIEnabled);
                        m_PeriodRIEnabled_IsDirty = false;
                    }
                    if (m_PeriodRIconfIndex_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].SetPeriodicCQIParameterAsString",
                        eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_RIIndexConfig, 1, m_PeriodRIconfIndex.ToString());
                        eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SetPeriodicCQIParameterAsString(eAirAccessInterfaces.eAAPeriodicCQIParamEnum.ePeriodicCQI_RIIndexConfig,
                            (short)1, m_PeriodRIconfIndex.ToString());
                        m_PeriodRIconfIndex_IsDirty = false;
                    }
                }
                // Aperiodic report type follows the same rule. It is written only for Aperiodic or
                // Both, and otherwise stays dirty until one of those types is selected.
                if (m_CQIAperiodicReportType_IsDirty &&
                    (m_CQIReportingType == CQIReportingTypeEnum.CQIReportingType_Aperiodic ||
                     m_CQIReportingType == CQIReportingTypeEnum.CQIReportingType_Both))
                {
                    m_CQIAperiodicReportType_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CQIAperiodicReportType", m_CQIAperiodicReportType);
                    eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CQIAperiodicReportType = this.m_CQIAperiodicReportType;
                    m_CQIAperiodicReportType_IsDirty = false;
                }
                DLSResult = DLSResultEnum.DLS_SUCCESS;
				return DLSResult;
			}
			catch(System.Exception exp)
			{
				// Any failure is wrapped in a DLSException. Flags already cleared before the
				// failure stay cleared, so those values will not be resent on the next Commit.
				throw new DLSException(exp);
			}
        }
        /// <summary>
        /// Overloaded Method to configure CQIReportType from Sequencer / TCL Interface
        /// <p> DLS File Parameter Type: Enum </p>
        /// </summary>
        /// <param name="ReportingType"> Specify CQIReportingType </param>
        /// <returns> DLSResultEnum</returns>
        public DLSResultEnum Commit(CQIReportingTypeEnum ReportingType)
        {
            // The property setter is used so the type is marked dirty and always sent, even when
            // the value is unchanged.
            CQIReportingType = ReportingType;
			return this.Commit();
        }

        /// <summary>
        /// Overloaded Method to configure Periodic CQI parameters from Sequencer / TCL Interface
        /// <param name="PeriodicConfigNdx"> Selects Periodic CQI report index. </param>
        /// <param name="PeriodicSimulAckNackCQI"> This property enables or disables simultaneous transmission of CQI and (ACK or NACK). </param>
        /// <p> DLS File Parameter Type: Bool </p>
        /// </summary>
        /// <returns> DLSResultEnum</returns>
        public DLSResultEnum Commit(int PeriodicConfigNdx, bool PeriodicSimulAckNackCQI)
        {
            // Both values are marked dirty, but they are only written if CQIReportingType is
            // already Periodic or Both.
            PeriodicConfigIndex = PeriodicConfigNdx;
            this.PeriodicSimulAckNackCQI = PeriodicSimulAckNackCQI;
            return this.Commit();
        }

        #endregion
    }
}
