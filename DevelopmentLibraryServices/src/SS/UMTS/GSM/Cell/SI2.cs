using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.GSM;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    //<DLSCRIPT_CLASS_DESCRIPTION>This class defines the configuration parameters for SI2.  SI2 is part of the Beacon frequency.</DLSCRIPT_CLASS_DESCRIPTION>
    //< USAGE>
    // Usages
    //       Example@#
    //		power=
    //        <PrimarySync>  
    //           bcchChannel = 5; 
    //           <SI2>  
    //              RACHControlParameters.CELL_BARRED = 1; 
    //           </SI2>
    //        </PrimarySync>@
    // Usages@
    // Summary
    //  Configuration of the SI2 defines the current status of the SI2 characteristics    
    // Summary@
    //(See section PrimarySync.)
    // attributes: 
    // Attributes:@
    // SIBField. Corresponds to an SI2 configuration item. For the available items, see section PrimarySync to the section <SI2> for available options.	
    // Attributes@
    // elements:
    // empty
    //(See section PrimarySync.)
    // Elements@
    // NOTES
    // placeholding GERAN has no return for all
    ///NOTES@
    //default value empty
    // @</USAGE>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    [global::System.ComponentModel.Browsable(false)]
    public class SI2 : BaseConfigurationStep
    {

        //<DLSCRIPT_CLASS_ATTRIBUTES>
        //</DLSCRIPT_CLASS_ATTRIBUTES>
        //<DLSCRIPT_CLASS_METHODS>
        //</DLSCRIPT_CLASS_METHODS>

        #region Private Data Members
        private string m_SI2Field;
        /// <summary>
        /// Field name and value share one dirty flag, because they are sent together as one
        /// InsertSibFieldValue call.
        /// </summary>
        private int m_FieldValue;

        private bool m_SIBField_IsDirty;

        #endregion

        #region Public Configurable Parameters

        /// <summary> 
        /// SI2 Field
        /// </summary>   
        public string SIBField
        {            
            get
            {
                return this.m_SI2Field;
            }
            set
            {
                this.m_SI2Field = value;
                this.m_SIBField_IsDirty = true;
            }
        }
        /// <summary> 
        /// SI2 Field Value
        /// </summary>  
        public int FieldValue
        {
            
            get
            {
                return this.m_FieldValue;
            }
            set
            {
                this.m_FieldValue = value;
                this.m_SIBField_IsDirty = true;
            }
        }
       
       
        # endregion   
        [NonSerialized]
        internal Cell BTSRef = null;
        public SI2(Cell instance)
        {
            this.BTSRef = instance;
            this.InitializeVars();

        }

        #region Base Method Implementation

        /// <summary>
        /// Initializes the variables declared in the child class.
        /// </summary>
        protected override void InitializeVars()
        {
            // Starts clean, unlike the HICH step, so Commit sends nothing until a field or value
            // is assigned.
            this.m_SIBField_IsDirty = false;
            this.m_SI2Field = string.Empty;
            this.m_FieldValue = 0;
        }

        /// <summary>
        /// This function is used to commit the configuration.   
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;
          
            // Nothing is sent when the step is clean, and success is still reported.
            if(m_SIBField_IsDirty)
            {
                AAHSWrapper WrapperObj = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.GERANNEBSC GERANAAPICtrl = (AirAccessHSLib.GERANNEBSC)WrapperObj.GERANNEBSC;

                // The instrument's BTS collection is indexed one higher than BTSIndex. For
                // example, BTSIndex 0 addresses BTS[1].
                DLSMain.InstrumentAPITrace("AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1).ToString() + "].InsertSibFieldValue", (AirAccessHSLib.GERAN_SIB_TYPE)DevelopmentLibraryServices.SS.UMTS.GSM.GERAN_SIB_TYPE.GERAN_SIB2, m_SI2Field, m_FieldValue);
                ((AirAccessHSLib.IGERANNEBTS)GERANAAPICtrl.BTS[(BTSRef.BTSIndex + 1)]).InsertSibFieldValue((AirAccessHSLib.GERAN_SIB_TYPE)DevelopmentLibraryServices.SS.UMTS.GSM.GERAN_SIB_TYPE.GERAN_SIB2, m_SI2Field, m_FieldValue);

                m_SIBField_IsDirty = false;

            }
            // Instrument exceptions are not caught here; they propagate, and the dirty flag stays
            // set.
            status = DLSResultEnum.DLS_SUCCESS;
            return status;
        }

        /// <summary>
        /// This function is used to commit the configuration.   
        /// </summary>
        public DLSResultEnum Commit(String SIBField, Int32 Value)
        {
            // Assigning both properties marks the step dirty, even when the values are unchanged,
            // so the field is always sent.
            this.SIBField = SIBField;
            this.FieldValue = Value;

            return Commit();
        }
        #endregion    

    }
    /// <summary>
    /// Corresponds to <SIB2> tag in the script file.
    /// </summary>
    //<DLSCRIPT_CLASS_DESCRIPTION>This class defines the configuration parameters for SI2.  SI2 is part of the Beacon frequency.</DLSCRIPT_CLASS_DESCRIPTION>
    //< USAGE>
    // Usages
    //       Example@#
    //		power=
    //        <PrimarySync>  
    //           bcchChannel = 5; 
    //           <SIB2>  
    //              RACHControlParameters.CELL_BARRED = 1; 
    //           </SIB2>
    //        </PrimarySync>@
    // Usages@
    // Summary
    //  Configuration of the SIB2 defines the current status of the SI2 characteristics    
    // Summary@
    //(See section PrimarySync.)
    // attributes: 
    // Attributes:@
    // SIBField. Corresponds to an SI2 configuration item. For the available items, see section PrimarySync to the section <SIB2> for available options.	
    // Attributes@
    // elements:
    // empty
    //(See section PrimarySync.)
    // Elements@
    // NOTES
    // placeholding GERAN has no return for all
    ///NOTES@
    //default value empty
    // @</USAGE>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    //<DLSCRIPT_CLASS_ATTRIBUTES>
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [global::System.ComponentModel.Browsable(true)]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    //</DLSCRIPT_CLASS_ATTRIBUTES>
    //<DLSCRIPT_CLASS_METHODS>
    //</DLSCRIPT_CLASS_METHODS>
   public class ConfigureSIB2 : SI2
   {
       /// <summary>
       /// The base constructor already sets BTSRef; this repeats the assignment. The class only
       /// exposes SI2 under a script-visible name.
       /// </summary>
       public ConfigureSIB2(Cell instance):base(instance)
        {
            this.BTSRef = instance;            
        }      
   }
}
