using System;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;




namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary> Ue Default Capabilities configuration
    /// <p>
    /// <u>Definition</u>: This configuration step allows adjusting the UI capabilities<br>
    /// For 8100-Bseries and 8125: This is supported only when E2010 is present in the system. <br>
    /// For 8100-Q this is supported only when SR3420 is present in the test system
    /// <p>
    /// </summary> 
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
    public class ConfigureUEDefaultCapability : BaseConfigurationStep
    {
        // an instance of the parent object
        [NonSerialized]
        private DLSMain DLSRef;

        #region Set/Get

        // Category
        //-----------------------------------------
        public enum CategoryEnum
        {
            DLS_UE_DEFAULT_CAPABILITY_HSDSCH_CATEGORY = 0,	//! \brief Indicates number of HS-DSCH codes
            DLS_UE_DEFAULT_CAPABILITY_EDCH_CATEGORY = 1,		//! \brief Indicates number of E-DCH codes. Also indicates whether 16 QAM is supported for E-DCH or not.
            DLS_UE_DEFAULT_CAPABILITY_FDPCH = 2		        //! \brief Indicates whether FDPCH is enabled for not.
        };
        private CategoryEnum m_CategoryEnum;
        private Boolean m_CategoryEnum_IsDirty;
        private int m_CategoryValue;
        private Boolean m_CategoryValue_IsDirty;
        /// <summary>
        /// Method to specify the parameter to be set value for paramater CategoryEnum, <br>
        /// </summary> 
        /// <remarks>  Mandatory Parameter
        /// </remarks> 
        public ConfigureUEDefaultCapability.CategoryEnum Category
        {
            set
            {
                m_CategoryEnum = value;
                m_CategoryEnum_IsDirty = true;
            }
            get
            {
                return m_CategoryEnum;
            }
        }
        public int CategoryValue
        {
            set
            {
                m_CategoryValue = value;
                m_CategoryValue_IsDirty = true;
            }
            get
            {
                return m_CategoryValue;
            }
        }
        #endregion


        // Start of class implementation
        //=======================================================
        // Class Constructor
        //------------------------------------------------------------
        public ConfigureUEDefaultCapability(DLSMain instance)
        {
            //Set the DLSRef of the Util
            DLSRef = instance;
            InitializeVars();
            // Setters mark fields dirty, so the defaults from InitializeVars must be cleared
            // afterwards; otherwise a Commit with nothing set would still push them to the
            // instrument.
            this.SetDirtyBits(false);
        }



        /// <summary>
        /// Sets or clears both dirty flags at once; the constructor passes false so that a fresh
        /// step is clean.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CategoryEnum_IsDirty = DirtyBitState;
            m_CategoryValue_IsDirty = DirtyBitState;
        }
        //Default values to be set
        protected override void InitializeVars()
        {
            m_CategoryEnum = CategoryEnum.DLS_UE_DEFAULT_CAPABILITY_HSDSCH_CATEGORY;
            m_CategoryValue = 0;
        }


        public override DLSResultEnum Commit()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            //Go ahead only if dirty bit is set
            try
            {
                // Either field being dirty sends both, because the device call takes the category
                // and its value together; with neither dirty nothing is sent and the result is
                // still success.
                if ((m_CategoryEnum_IsDirty == true) || (m_CategoryValue_IsDirty == true))
                {
                    AAHSWrapper deviceWrapper = (AAHSWrapper)DLSRef.GetInstrumentHandleFromPlatform(DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    // The SR3420 API object is fetched but not used by the call below; only the UE
                    // object is needed.
                    AirAccessHSLib.AirAccessHSSR3420API pAABSeriesAPI = (AirAccessHSLib.AirAccessHSSR3420API)deviceWrapper.SR3420;
                    //Gather UE API object
                    AirAccessHSLib.AirAccessHSUEAPI ueObj = (AirAccessHSLib.AirAccessHSUEAPI)deviceWrapper.UE;
                    // The cast relies on CategoryEnum keeping the same integer values as
                    // AirAccessHSLib.UECategory (0, 1, 2), so reordering or renumbering the enum
                    // changes what is sent.
                    ueObj.SetDefaultCapability((AirAccessHSLib.UECategory)this.Category, this.CategoryValue);

                }
                rc = DLSResultEnum.DLS_SUCCESS;
                return rc;
            }
            catch (System.Exception exp)
            {
                // The exception message is appended directly after "Commit" with no separator, and
                // the inner exception is not kept.
                throw new DLSException("Error occurred during ConfigureUEDefaultCapability Commit" + exp.Message);
            }
        }
    }
} // end of namespace DevelopmentLibraryServices.SS.UMTS
