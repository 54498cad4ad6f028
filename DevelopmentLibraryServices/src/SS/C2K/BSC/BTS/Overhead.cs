//DevStudio - DLS Naming Rule Begin
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    #region System Parameters
    /// <summary>
    /// <para>
    /// This class provides methods to get and set the System Parameters of BTS.
    /// </para><para>
    /// It is used to configure/ change the System Parameters of BTS in E2010 CDMA.
    /// If the CDMA is running and BTS requires changes in these configurations,
    /// BaseStop method should be called before calling methods to configure this class.
    /// <example>
    /// DevelopmentLibraryServices.SS.C2K.BSC.BTS.ConfigureSystemParameters configureSystemParameters =
    /// new DevelopmentLibraryServices.SS.C2K.BSC.BTS.ConfigureSystemParameters(this.BTSRef.Instance);
    /// </example>
    /// </para>
    /// </summary>
    /// <seealso cref="DevelopmentLibraryServices.SS.C2K.BSC.BTS.BTS"/>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SystemParameters : BaseConfigurationStep
    {
        // System Parameters
        /// <summary>
        /// Property corresponding to MAX_SLOT_CYCLE_INDEX.
        /// </summary>
        private int m_MAX_SLOT_CYCLE_INDEX;

        /// <summary>
        /// Property corresponding to HOME_REG.
        /// </summary>
        private int m_HOME_REG;

        /// <summary>
        /// Property corresponding to FOR_SID_REG.
        /// </summary>
        private int m_FOR_SID_REG;

        /// <summary>
        /// Property corresponding to FOR_NID_REG.
        /// </summary>
        private int m_FOR_NID_REG;

        /// <summary>
        /// Property corresponding to POWER_UP_REG.
        /// </summary>
        private int m_POWER_UP_REG;

        /// <summary>
        /// Property corresponding to POWER_DOWN_REG.
        /// </summary>
        private int m_POWER_DOWN_REG;

        /// <summary>
        /// Property corresponding to PARAMETER_REG.
        /// </summary>
        private int m_PARAMETER_REG;

        /// <summary>
        /// Property corresponding to REG_PRD.
        /// </summary>
        private int m_REG_PRD;

        /// <summary>
        /// Property corresponding to REG_DIST.
        /// </summary>
        private int m_REG_DIST;

        /// <summary>
        /// Boolean property used to determine whether the data is dirty
        /// and needs to be committed.
        /// </summary>
        private bool m_SystemParameters_IsDirty;

        /// <summary>
        /// Indicates slotted mode cycle index.
        /// </summary>		
        public int MAX_SLOT_CYCLE_INDEX
        {
            // Writes only the local copy and marks it dirty; nothing reaches the instrument until
            // Commit.
            get { return m_MAX_SLOT_CYCLE_INDEX; }
            set
            {
                m_MAX_SLOT_CYCLE_INDEX = value;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Indicates the registration period.
        /// </summary>
        public int REG_PRD
        {
            get
            {
                return m_REG_PRD;
            }
            set
            {
                m_REG_PRD = value;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station must register in Home system.
        /// </summary>
        public bool HOME_REG
        {
            // Stored as 1 or 0 because SetField receives ints. Only the exact value 1 reads as
            // true.
            get { return m_HOME_REG == 1; }
            set
            {
                m_HOME_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to register in unknown SID.
        /// </summary>
        public bool FOR_SID_REG
        {
            get { return m_FOR_SID_REG == 1; }
            set
            {
                m_FOR_SID_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to register in unknown NID.
        /// </summary>
        public bool FOR_NID_REG
        {
            get { return m_FOR_NID_REG == 1; }
            set
            {
                m_FOR_NID_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to register on power-up.
        /// </summary>
        public bool POWER_UP_REG
        {
            get { return m_POWER_UP_REG == 1; }
            set
            {
                m_POWER_UP_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to register on power-down.
        /// </summary>
        public bool POWER_DOWN_REG
        {
            get { return m_POWER_DOWN_REG == 1; }
            set
            {
                m_POWER_DOWN_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to use distance based registration.
        /// </summary>
        public bool REG_DIST
        {
            get { return m_REG_DIST == 1; }
            set
            {
                m_REG_DIST = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// Determines if mobile station is required to use parameter changed registration.
        /// </summary>
        public bool PARAMETER_REG
        {
            get { return m_PARAMETER_REG == 1; }
            set
            {
                m_PARAMETER_REG = value ? 1 : 0;
                m_SystemParameters_IsDirty = true;
            }
        }

        /// <summary>
        /// BTS Instance.
        /// </summary>		
        [NonSerialized]
        private BTS BTSRef = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instance">BTS</param>
        public SystemParameters(BTS instance)
        {
            // Commit follows BTSRef through BSCRef and C2KRef to DLSMain, so a null instance makes
            // it throw at that point.
            BTSRef = instance;
            // Initialize System parameters data with default values.
            this.InitializeVars();
        }

        /// <summary>
        /// Initialize the member variables.
        /// </summary>
        protected override void InitializeVars()
        {
            // System Parameter default values - Every setting 
            // should correspond to the default value in GUI.
            m_MAX_SLOT_CYCLE_INDEX = 7;
            // These defaults are meant to match the GUI's default settings, so change both
            // together.
            m_HOME_REG = 1; // True
            m_FOR_SID_REG = 1; // True
            m_FOR_NID_REG = 1; // True
            m_POWER_UP_REG = 0; // False
            m_POWER_DOWN_REG = 0; // False
            m_PARAMETER_REG = 0; // False
            m_REG_PRD = 0;
            m_REG_DIST = 0;
            // Initially, the dirty bits will be true for all setting types.
            this.SetDirtyBits(true);
        }

        /// <summary>
        /// This method is used to set Dirty Bit state.
        /// Only Configuration classes can set the dirty bits.
        /// </summary>
        /// <param name="DirtyBitState">Dirty Bit state.</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SystemParameters_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// This method commits the local values of BTS System Parmaters to E2010.
        /// </summary>
        /// <returns>True if the configuration is correct
        /// else false.</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // This dereference is outside the try block, so a broken reference chain throws
            // NullReferenceException directly instead of the wrapped exception.
            DLSMain DLSRef = BTSRef.BSCRef.C2KRef.DLSRef;
            try
            {
                // Get the instrument handle.
                object Instrument = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                // If instrument handle is null, then return error.
                if (Instrument == null) throw new Exception("Could not get valid Instrument Handle ");

                // If any settings were performed for BTS System Parameters, apply the settings.
                if (m_SystemParameters_IsDirty == true)
                {
                    // The instrument collections are 1-based, so zero-based indices get 1 added,
                    // e.g. BSCIndex 0 becomes BSC[1].
                    int BSCNdx = BTSRef.BSCRef.BSCIndex + 1;
                    int BTSNdx = BTSRef.BTSIndex + 1;
                    // The 8100 B-series goes through the eAirAccess wrapper. Other platforms use
                    // the AirAccessLib30 COM object returned for the SR3452 emulator.
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        SetSystemParametersViaEairAccessWrapper(BSCNdx, BTSNdx);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + BSCNdx.ToString() + "].BTS[" + BTSNdx.ToString() + "].GetOverHeadMessage",
                        new object[] { Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters });
                        // Reads the current System Parameters overhead message and overwrites only
                        // the nine fields below, so its other fields keep their instrument values.
                        Miroria.AirAccessLib30.CDMAMessage SetCDMAOverHeadMessageObj =
                        ((Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABTSCollection)((Miroria.AirAccessLib30.IAABSC)((Miroria.AirAccessLib30.IAABSCCollection)
                        ((Miroria.AirAccessLib30.IAirAccessAPI)Instrument).BSC)[BSCNdx]).BTS)[BTSNdx]).GetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters);

                        // Every field gets the same four trailing arguments of 1. Their meaning is
                        // defined by the AirAccess SetField API.
                        SetCDMAOverHeadMessageObj.SetField(m_MAX_SLOT_CYCLE_INDEX, "MAX_SLOT_CYCLE_INDEX", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_HOME_REG, "HOME_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_FOR_SID_REG, "FOR_SID_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_FOR_NID_REG, "FOR_NID_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_POWER_UP_REG, "POWER_UP_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_POWER_DOWN_REG, "POWER_DOWN_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_PARAMETER_REG, "PARAMETER_REG", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_REG_PRD, "REG_PRD", 1, 1, 1, 1);
                        SetCDMAOverHeadMessageObj.SetField(m_REG_DIST, "REG_DIST", 1, 1, 1, 1);
                        ((Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABTSCollection)((Miroria.AirAccessLib30.IAABSC)((Miroria.AirAccessLib30.IAABSCCollection)
                        ((Miroria.AirAccessLib30.IAirAccessAPI)Instrument).BSC)[BTSRef.BSCRef.BSCIndex + 1]).BTS)[BTSRef.BTSIndex + 1]).SetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters, SetCDMAOverHeadMessageObj);
                    }
                    // Since the Settings are applied, 
                    // reset the Dirty bits to false.
                    m_SystemParameters_IsDirty = false;
                } //End of if(m_SystemParameters_IsDirty == true)

                // The System Parameters configuration is success.
                result = DLSResultEnum.DLS_SUCCESS;
            }// End of try block.

            // Catch the exception.
            catch (Exception e)
            {
                // The inner exception is kept only as text in the message.
                throw new Exception("Exception while Configuring CDMA BTS LAYER3" + e);
            }

            // Return the result to caller.
            return result;
        }

        /// <summary>
        /// Set system parameters via eAirAccess wrapper
        /// </summary>
        /// <param name="BSCNdx">BSCNdx</param>
        /// <param name="BTSNdx">BTSNdx</param>
        private void SetSystemParametersViaEairAccessWrapper(int BSCNdx, int BTSNdx)
        {
            // The handle comes from the E2010 instrument, not the SR3452 handle that Commit checks
            // for null, so this path can still fail if the E2010 entry is missing.
            eAirAccess.API.eAirAccessAPI Instrument =
                ((CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + BSCNdx.ToString() + "].BTS[" + BTSNdx.ToString() + "].GetOverHeadMessage",
            new object[] { Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters });
            Miroria.AirAccessLib30.CDMAMessage SetCDMAOverHeadMessageObj =
            ((Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABTSCollection)((Miroria.AirAccessLib30.IAABSC)Instrument.CDMA.BSC[BSCNdx]).BTS)[BTSNdx]).GetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters);

            SetCDMAOverHeadMessageObj.SetField(m_MAX_SLOT_CYCLE_INDEX, "MAX_SLOT_CYCLE_INDEX", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_HOME_REG, "HOME_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_FOR_SID_REG, "FOR_SID_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_FOR_NID_REG, "FOR_NID_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_POWER_UP_REG, "POWER_UP_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_POWER_DOWN_REG, "POWER_DOWN_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_PARAMETER_REG, "PARAMETER_REG", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_REG_PRD, "REG_PRD", 1, 1, 1, 1);
            SetCDMAOverHeadMessageObj.SetField(m_REG_DIST, "REG_DIST", 1, 1, 1, 1);
            ((Miroria.AirAccessLib30.IAABTS)((Miroria.AirAccessLib30.IAABTSCollection)((Miroria.AirAccessLib30.IAABSC)Instrument.CDMA.BSC[BTSRef.BSCRef.BSCIndex + 1]).BTS)[BTSRef.BTSIndex + 1]).SetOverheadMessage(Miroria.AirAccessLib30.AAOverheadMsgEnum.eSystemParameters, SetCDMAOverHeadMessageObj);
        }

        /// <summary>
        /// This method commits the local values of BTS System Parmaters to E2010
        /// with the specified parameters.
        /// </summary>
        /// <param name="SLOT_CYCLE_INDEX">Indicates slotted mode cycle index.</param>
        /// <param name="HOME_REG">Determines if mobile station must register in Home system.</param>
        /// <param name="FOR_SID_REG">Determines if mobile station is required to register in unknown SID.</param>
        /// <param name="FOR_NID_REG">Determines if mobile station is required to register in unknown NID.</param>
        /// <param name="POWER_UP_REG">Determines if mobile station is required to register on power-up.</param>
        /// <param name="POWER_DOWN_REG">Determines if mobile station is required to register on power-down.</param>
        /// <param name="PARAMETER_REG">Determines if mobile station is required to use parameter changed registration.</param>
        /// <param name="REG_PRD">Indicates the registration period.</param>
        /// <param name="REG_DIST">Determines if mobile station is required to use distance based registration.</param>
        /// <returns>True if the configuration is correct
        /// else false.</returns>
        public DLSResultEnum Commit(int SLOT_CYCLE_INDEX, int HOME_REG, int FOR_SID_REG, int FOR_NID_REG, int POWER_UP_REG, int POWER_DOWN_REG, int PARAMETER_REG, int REG_PRD, int REG_DIST)
        {
            // Initialize all members based on parameters.
            MAX_SLOT_CYCLE_INDEX = SLOT_CYCLE_INDEX;
            // Only 1 maps to true. Any other input, including 2 or -1, is stored as 0.
            this.HOME_REG = (HOME_REG == 1) ? true : false;
            this.FOR_SID_REG = (FOR_SID_REG == 1) ? true : false;
            this.FOR_NID_REG = (FOR_NID_REG == 1) ? true : false;
            this.POWER_UP_REG = (POWER_UP_REG == 1) ? true : false;
            this.POWER_DOWN_REG = (POWER_DOWN_REG == 1) ? true : false;
            this.PARAMETER_REG = (PARAMETER_REG == 1) ? true : false;
            // REG_PRD and the slot cycle index are passed through unchanged, with no range check.
            this.REG_PRD = REG_PRD;
            this.REG_DIST = (REG_DIST == 1) ? true : false;

            // Commit the member variables.
            return Commit();
        }
    }//End of Class SystemParameters
    #endregion

    #region Configuration class
    /// <summary>
    /// <para>
    /// This class extends the SystemParameters class.
    /// <example>
    /// To use this class one needs to create instances of <b>ConfigureSystemParameters</b>.
    ///
    /// DevelopmentLibraryServices.SS.C2K.BSC.BTS.ConfigureSystemParameters configureSystemParameters =
    ///     new DevelopmentLibraryServices.SS.C2K.BSC.BTS.ConfigureSystemParameters(this.BTSRef.Instance);
    ///
    ///     and call<b>ConfigureSystemParameters.Commit()</b>
    ///     Other methods specific to configuration should be called depending on the requirement.
    ///     eg: FOR_SID_REG()
    ///
    /// </example>
    /// </para>
    /// </summary>
    /// <seealso cref="DevelopmentLibraryServices.SS.C2K.BSC.BTS.SystemParameters"/>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class ConfigureSystemParameters : SystemParameters
    {
        // Public Methods.

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instance">BTS</param>
        public ConfigureSystemParameters(BTS instance)
            : base(instance)
        {
        }
    }//End of class ConfigureSystemParameters
    #endregion
}
