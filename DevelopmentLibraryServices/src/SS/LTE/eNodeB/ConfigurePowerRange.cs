using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
	/// <summary>
	/// Purpose   : eNodeB Cell Power Range configuration ( Change the ReceiveMaxRefLevel range of base class, using LTE eNodeB ).
	/// Operation : Call this commit method to configure the power range of the eNodeB unit with the specified eNB properties.
	///             User can pass  min and max power range values as parameters while calling this method. Please note that the
	///             min and max power values should lie in the first max and second max. Please refer the eAA programmers manual for
	///             more details about the power range. Please check the glossary section for 
	///             the definition on what are first max and second max values
	/// </summary>
	[Serializable()]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.ComVisible(true)]
    
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[System.ComponentModel.Browsable(true)]
    
	public class ConfigurePowerRange : BaseConfigurationStep
    {
        #region Enum Declarations
        /// <summary>
        /// Commit passes the selected member straight to ConfigureCellPowerRange, so the numeric
        /// values must keep their fixed assignments.
        /// </summary>
        public enum RFIOConfigEnum : int
		{
			RFIOConfig_Tx1Duplex = 0,
			RFIOConfig_Tx1NonDuplex = 1
        }

        #endregion
        #region Local Variables

        private double m_MaxPower;
        private bool m_MaxPower_IsDirty;
        
        private double m_MinPower;
        private bool m_MinPower_IsDirty;
        
        private RFIOConfigEnum m_eAARFIOConfig;
        private bool m_eAARFIOConfig_IsDirty;
        
        internal PHY PHYRef = null;
        #endregion

        #region Property

        public double MaxPower
        {
            get
            {
                return this.m_MaxPower;
            }
            set
            {
                this.m_MaxPower = value;
                this.m_MaxPower_IsDirty = true;
            }
        }

		public double MinPower
        {
            get
            {
                return this.m_MinPower;
            }
            set
            {
                this.m_MinPower = value;
                this.m_MinPower_IsDirty = true;
            }
        }

        public RFIOConfigEnum eAARFIOConfig
        {
            get
            {
                return this.m_eAARFIOConfig;
            }
            set
            {
                this.m_eAARFIOConfig = value;
                this.m_eAARFIOConfig_IsDirty = true;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This is a Constructor with one parameter.
        /// <param name="instance"> Reference to the object of type PHY</param>
        /// </summary>
        public ConfigurePowerRange(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }
        #endregion

        /// <summary>
		/// This Method Initialize the Variables
		/// </summary>
		protected override void InitializeVars()
		{
			// The defaults are exactly the allowed limits that Commit checks: MaxPower -20 and
			// MinPower -112. They are left clean, so Commit sends nothing until the properties are
			// set.
			this.m_MaxPower		    = -20.0;
			this.m_MinPower		    = -112.0;
			this.m_eAARFIOConfig	= RFIOConfigEnum.RFIOConfig_Tx1NonDuplex;
			SetDirtyBits(false);
		}
        /// <summary>
        /// Method to reset dirty-bits
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
		{
			this.m_MaxPower_IsDirty = DirtyBitState;
			this.m_MinPower_IsDirty = DirtyBitState;
			this.m_eAARFIOConfig_IsDirty = DirtyBitState;
        }
        /// <summary>
		/// This Method Configure the Power Range. Config6.3.10: LTE: Set Cell Power Range
		/// </summary>
        /// <returns> DLSResultEnum</returns>
		public override DLSResultEnum Commit()
		{
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
			try 
			{
				eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				// All three properties must be dirty together. If only MaxPower was set, nothing
				// is sent, DLS_ERROR is returned, and the flag stays set.
				if (this.m_MaxPower_IsDirty && this.m_MinPower_IsDirty && this.m_eAARFIOConfig_IsDirty)
				{
                     
					DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "] Power Range from ",
                                                      this.m_MaxPower, " to ", this.m_MinPower, " FRIO Mode: ", this.m_eAARFIOConfig);
					
                    // The flags are cleared before validation. A rejected range is therefore not
                    // retried; the caller has to set all three properties again.
                    this.m_MaxPower_IsDirty = false;
					this.m_MinPower_IsDirty = false;
					this.m_eAARFIOConfig_IsDirty = false;

					// The range must satisfy -112 <= MinPower <= MaxPower <= -20. For example, Max
					// -30 with Min -100 is accepted, while Max -10 is rejected. A rejected range
					// is only traced and returns DLS_ERROR, with no exception thrown.
					if (this.m_MaxPower > -20 || this.m_MinPower < -112 || this.m_MaxPower < this.m_MinPower)
					{
						DLSMain.InstrumentAPITrace("Invalid input value of the power range(-20 to -112) the input value: MaxPower: ", this.m_MaxPower, " MinPower: ", this.m_MinPower);
					}
					else
					{
						eAAObj.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].ConfigureCellPowerRange(this.m_MaxPower,
																									   this.m_MinPower,
																									   this.m_eAARFIOConfig);
                        DLSResult = DLSResultEnum.DLS_SUCCESS;
					}
				}

			}
			catch(System.Exception exp)
			{
				throw new DLSException(exp);
			}
            // DLS_ERROR is returned when the flags are not all dirty or the range is rejected.
            return DLSResult;
        }
    }
}
