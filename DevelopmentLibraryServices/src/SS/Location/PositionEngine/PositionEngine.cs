using System;
using System.Windows.Forms;


using System.Runtime.InteropServices;


using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Enables to configure Position engine
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class PositionEngine : BaseConfigurationStep
    {
        #region Class Variables
        /// <summary>
        /// Each settings group is created once for the step and given the same DLSMain reference.
        /// </summary>
        ConfigureGlonassInfoElements m_ConfigureGlonassInfoElements;
        ConfigureGPSAssistanceData m_ConfigureGPSAssistanceData;
        ConfigureLocationEngine m_ConfigureLocationEngine;
        ConfigurePositionEngine m_ConfigurePositionEngine;
        ConfigureSUPLProperties m_ConfigureSUPLProperties;
        ConfigureSUPLV2Properties m_ConfigureSUPLV2Properties;

        [NonSerialized]
        internal DLSMain DLSRef;
        #endregion

        #region Class Properties

        /// <summary>
        /// Shows the current set of Configuration parameters for the instruction.
        /// </summary>
        public ConfigureGlonassInfoElements ConfigureGlonassInfoElements
        {
            get { return m_ConfigureGlonassInfoElements; }

        }

        /// <summary>
        /// Shows the current set of Configuration parameters for the instruction.
        /// </summary>
        public ConfigureGPSAssistanceData ConfigureGPSAssistanceData
        {
            get { return m_ConfigureGPSAssistanceData; }

        }

        /// <summary>
        /// Shows the current set of Configuration parameters for the instruction.
        /// </summary>
        public ConfigureLocationEngine ConfigureLocationEngine
        {
            get { return m_ConfigureLocationEngine; }

        }

        public ConfigurePositionEngine ConfigurePositionEngine
        {
            get { return m_ConfigurePositionEngine; }

        }

        /// <summary>
        /// Shows the current set of Configuration parameters for the instruction.
        /// </summary>
        public ConfigureSUPLProperties ConfigureSUPLProperties
        {
            get { return m_ConfigureSUPLProperties; }

        }

        /// <summary>
        /// Shows the current set of Configuration parameters for the instruction.
        /// </summary>
        public ConfigureSUPLV2Properties ConfigureSUPLV2Properties
        {
            get { return m_ConfigureSUPLV2Properties; }

        }
        #endregion

        #region Class Constructors
        /// <summary>
        /// Default class constructor 
        /// </summary>		
        public PositionEngine(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        #endregion

        #region Class Methods

        /// <summary>
        /// This runs from the constructor after DLSRef is assigned, so every group receives that
        /// instance.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ConfigureGlonassInfoElements = new ConfigureGlonassInfoElements(this.DLSRef);
            m_ConfigureGPSAssistanceData = new ConfigureGPSAssistanceData(this.DLSRef);
            m_ConfigureLocationEngine = new ConfigureLocationEngine(this.DLSRef);
            m_ConfigurePositionEngine = new ConfigurePositionEngine(this.DLSRef);
            m_ConfigureSUPLProperties = new ConfigureSUPLProperties(this.DLSRef);
            m_ConfigureSUPLV2Properties = new ConfigureSUPLV2Properties(this.DLSRef);
        }


        /// <summary>
        ///If Position Server Instrument is present.Issues the configured settings tot he Position Engine. This function configures the location engine.
        /// </summary>
        public override DLSResultEnum Commit()
        {

            DLSResultEnum DlsEnumRet = DLSResultEnum.DLS_ERROR;
            // Nothing is sent unless the platform reports a position server. The cast means
            // SelectedPlaform must be a C8100_BSeries, otherwise an InvalidCastException is
            // thrown.
            if (((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.PosServer])
            {

                DLSMain.InstrumentAPITrace("PositionEngine Commit fucntion is Exceuted as Position Server instrurment availability is :", ((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.PosServer]);
                // Of the six groups, only the location engine settings are committed directly; the
                // others are not committed here.
                this.ConfigureLocationEngine.Commit();
                DlsEnumRet = base.Commit();

            }
            // This overwrites what base.Commit returned, so the method reports DLS_SUCCESS whether
            // or not a position server exists and whatever the base commit gave.
            DlsEnumRet = DLSResultEnum.DLS_SUCCESS;
            return DlsEnumRet;
        }
        #endregion
    }
}
