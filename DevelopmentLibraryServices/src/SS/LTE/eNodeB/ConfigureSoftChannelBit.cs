 using System;



using System.Runtime.InteropServices;  



using System.Diagnostics;

using eAirAccess.API;
using eAirAccessInterfaces;

using DevelopmentLibraryServices.Instruments;



namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configure eNodeB Total Number Of Soft Channel Bit parameter
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigureTotalNumOfSoftChannelBit: BaseConfigurationStep 
    {
        #region public inner enum type
        /// <summary>
        /// Public Enum TypeHarqProcess of LTE configure 
        /// </summary>
        public enum TotalNumOfSoftChannelBitEnum
        {
            /// <summary>
            /// 250368
            /// </summary>
            TotalNumOfSoftChannelBitEnum_N250368 = 0,
            /// <summary>
            /// 1237248
            /// </summary>
            TotalNumOfSoftChannelBitEnum_N1237248 = 1,
            /// <summary>
            /// 1827072
            /// </summary>
            TotalNumOfSoftChannelBitEnum_N1827072 = 2,
            /// <summary>
            /// 3667200
            /// </summary>
            TotalNumOfSoftChannelBitEnum_N3667200 = 3,
        }
        #endregion

        #region Private Internal Variables

        /// <summary>
        /// private int member for Total Number Of Soft Channel Bit 
        /// </summary>
        private TotalNumOfSoftChannelBitEnum m_TotalNumOfSoftChannelBit;

        /// <summary>
        /// private boolean member for SoftChannelBit dirty bit
        /// </summary>
        private bool m_ConfigureSoftChannelBitDirtyBit = false;

        /// <summary>
        /// Set/Get the Total Number Of Soft Channel Bit 
        /// </summary>
        public TotalNumOfSoftChannelBitEnum TotalNumOfSoftChannelBits
        {
            get
            {
                return m_TotalNumOfSoftChannelBit;
            }
            set
            {
                m_TotalNumOfSoftChannelBit = value;
                m_ConfigureSoftChannelBitDirtyBit = true;
            }

        }
        #endregion
        #region Variables
        [NonSerialized()]
        private eNodeB eNodeBRef = null;
        #endregion

        #region Constructor
        public ConfigureTotalNumOfSoftChannelBit(eNodeB instance)
        {
            eNodeBRef = instance;
            //Assign default values for all the variables  
            InitializeVars();

        }
        #endregion
        #region Internal Voids
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ConfigureSoftChannelBitDirtyBit = DirtyBitState;
        }
        #endregion


        #region Overriden voids

        protected override void InitializeVars()
        {
            //default set to eAATotalNumOfSoftChannelBitEnum_N1827072
            m_TotalNumOfSoftChannelBit = TotalNumOfSoftChannelBitEnum.TotalNumOfSoftChannelBitEnum_N1827072;  
            SetDirtyBits(false);
        }

        /// <summary>
        /// Commits LTE Configuration to the instrument
        /// </summary>
        /// <returns>Returns the status after committing DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            // Configuring the api with the link status obtained from the GUI
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            
            try
            {
                // The handle is fetched before the dirty check, so a missing emulator throws even
                // when there is nothing to send.
                eAirAccessAPI m_eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                
                // Only a changed value is sent; InitializeVars clears the flag, so the default is
                // never pushed to the instrument unless the property is set.
                if (m_ConfigureSoftChannelBitDirtyBit)
                {
                    // Cleared before the write, so if the instrument call throws, the value is not
                    // retried on the next Commit unless the property is set again.
                    m_ConfigureSoftChannelBitDirtyBit = false;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].TotalNumOfSoftChannelBit:,", m_TotalNumOfSoftChannelBit);
                    // Each local value is mapped by name onto the matching eAirAccess value, not
                    // by numeric cast, so the two enums can differ in ordinal order.
                    switch (m_TotalNumOfSoftChannelBit)
                    {
                        case TotalNumOfSoftChannelBitEnum.TotalNumOfSoftChannelBitEnum_N1237248:
                            m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].TotalNumOfSoftChannelBit = eAATotalNumOfSoftChannelBitEnum.eAATotalNumOfSoftChannelBitEnum_N1237248;
                            break;

                        case TotalNumOfSoftChannelBitEnum.TotalNumOfSoftChannelBitEnum_N1827072:
                            m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].TotalNumOfSoftChannelBit = eAATotalNumOfSoftChannelBitEnum.eAATotalNumOfSoftChannelBitEnum_N1827072;
                            break;

                        case TotalNumOfSoftChannelBitEnum.TotalNumOfSoftChannelBitEnum_N250368:
                            m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].TotalNumOfSoftChannelBit = eAATotalNumOfSoftChannelBitEnum.eAATotalNumOfSoftChannelBitEnum_N250368;
                            break;

                        case TotalNumOfSoftChannelBitEnum.TotalNumOfSoftChannelBitEnum_N3667200:
                            m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].TotalNumOfSoftChannelBit = eAATotalNumOfSoftChannelBitEnum.eAATotalNumOfSoftChannelBitEnum_N3667200;
                            break;
                        default:
                            // An undefined enum value is only traced; Commit still returns
                            // DLS_SUCCESS.
                            DLSMain.InstrumentAPITrace("Error in configure Total number of soft channel bit.");
                            break;
                    }
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception in configure Total number of soft channel bit, " + e.Message);
                // Rethrows as a plain Exception with only the message text, so the original type
                // and stack trace are lost to callers.
                throw new Exception(e.Message);
            }
            return result;
        }
        #endregion



    }
    /// <summary>
    /// Configure eNodeB MSG4 enablement parameter
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class ConfigureMSG4Enable : BaseConfigurationStep
    {
        #region Private Internal Variables
        /// <summary>
        /// The default is true (see InitializeVars), but that default is not sent to the instrument
        /// until EnableMSG4 is set.
        /// </summary>
        bool m_EnableMSG4;
		/// <summary>
        /// Private Boolean variable indicating if the MSG4 setting has been changed.
        /// </summary>
        bool m_EnableMSG4_IsDirty;
        #endregion
        #region Public Variables       
        
		/// <summary>
        /// Set/Get the MSG4 Enabled.
        /// </summary>
        public Boolean EnableMSG4
        {
            get
            {
                return m_EnableMSG4;                
            }
            set 
            {
                m_EnableMSG4 = value;
                //Ensure the SetDirty bit is set to indicate the variables are changed.
                m_EnableMSG4_IsDirty = true;
            }
        }

        #endregion

        #region Variables
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;
        #endregion

        #region Constructor
        public ConfigureMSG4Enable(eNodeB instance)
        {
            eNodeBRef = instance;
            //Assign default values for all the variables  
            InitializeVars();

        }
        #endregion
        #region Overriden voids
        
        protected override void InitializeVars()
        {
            m_EnableMSG4 = true; // Default value of Enable MSG 4 is true.
            SetDirtyBits(false);
        }
        #endregion
        #region Internal Voids
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_EnableMSG4_IsDirty = DirtyBitState;
        }
        #endregion


        /// <summary>
        /// Commits LTE Configuration to the instrument
        /// </summary>
        /// <returns>Returns the status after committing DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            // Configuring the API with the MSG4 enablement status obtained from the GUI
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccessAPI m_eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_EnableMSG4_IsDirty : ", m_EnableMSG4_IsDirty);

                //Check if the MSG4 setting has been changed and only then configure it
                if (m_EnableMSG4_IsDirty)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "m_EnableMSG4 : ", m_EnableMSG4);
                    m_eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].Msg4Enabled = m_EnableMSG4;
                    // Cleared only after a successful write, so a failed write is retried on the
                    // next Commit.
                    m_EnableMSG4_IsDirty = false;
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every instrument error is wrapped as DLSError and never returned as DLS_ERROR,
                // so the DLS_ERROR initial value is never returned.
                throw new DLSError(e);
            }
            return result;
        }
    }
}
