using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Configuration step that switches carrier aggregation on the protocol tester. It is hidden
    /// from the designer but still exposed to COM through its auto dual interface.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureCAEnable : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE LTERef;

        bool m_CAEnable = false;

        /// <summary>
        /// Enables Carrier Aggregation feature
        /// </summary>
        [Browsable(true)]
        [Description("Enable Carrier Aggregation feature")]
        public bool CAEnable
        {
            set { m_CAEnable = value; m_CAEnable_IsDirty = true; }
            get { return m_CAEnable; }
        }
        bool m_CAEnable_IsDirty = false;

        /// <summary>
        /// Sets the parent class reference.
        /// </summary>
        /// <param name="instance">The parent class.</param>
        public ConfigureCAEnable(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Default Constructor, doesn't set a parent's reference in the class.
        /// This function should only be used when the parent class is not required within this function.
        /// </summary>
        public ConfigureCAEnable()
        {
            InitializeVars();
        }
        
        /// <summary>
        /// Initializes all of the class' variables.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Action to apply the Carrier Aggregation enabled status to the protocol tester instrument
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum er = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("Entering ConfigureCAEnable");
            try
            {
				// If no protocol tester is present, the flag is still cleared and success is
				// returned without anything being sent.
				if (m_CAEnable_IsDirty == true)
                {
                    DLSMain.InstrumentAPITrace("Set::ConfigureCAEnable");
                    // The cast assumes the selected platform is C8100_BSeries; any other platform
                    // throws here, and the error is wrapped in a DLSException.
                    if (((DevelopmentLibraryServices.Platforms.C8100_BSeries)LTERef.DLSRef.SelectedPlaform).IsInstrumentPresent[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                    {
                        DevelopmentLibraryServices.Instruments.CProtocolTester prot_tester = (DevelopmentLibraryServices.Instruments.CProtocolTester)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                        prot_tester.CAEnabled = m_CAEnable;
					}
					m_CAEnable_IsDirty = false;
				}
			}
			catch (Exception ex)
			{
				throw new DLSException(ex);
			}
			// Reached only when no exception occurred, since the catch always throws.
			er = DLSResultEnum.DLS_SUCCESS;
			return er;
		}
	
		/// <summary>
		/// Applies the user's selected CAEnabled status to the protocol tester instrument
		/// </summary>
		/// <param name="CAEnabled">The Carrier Aggregation enabled status.</param>
		public DLSResultEnum Commit(bool CAEnabled)
		{
			CAEnable = CAEnabled;
			return Commit();
		}
	}
}
