using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;



using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// If false, MAC layer will schedule downlink subframe SIB and PCH only with better performance
    /// On continuous downlink iperf throughput this value will cause to change
    /// C8100 or E2010 eNB: 400Mbps @2T2R and BW = 20Mhz with value equals to true      
    /// C8100 or E2010 eNB: 489Mbps @2T2R and BW = 20Mhz with value equals to false     
    /// C8100 or E2010 eNB:  26Mbps @2T2R and BW = 1.4Mhz with value equals to true      
    /// C8100 or E2010 eNB:  29Mbps @2T2R and BW = 1.4Mhz with value equals to false      
    /// </summary>

    /// <remarks>
    /// DLS for MIMO Throughput Optimization  user guide (sw-95862-r) 
    /// The DLS command to configure this parameter is as follows:
    /// DLSRef.SelectedPlaform.Cells(0).LTE.eNodeB.ConfigureDLDynamicAllSubframe.Commit (true)
    /// 
    /// Note: If the wrong value is chosen, it may greatly reduce the downlink throughput. 
    /// Make sure this parameter is configured by command. Setting it to the default value manually will not work.
    /// </remarks>

    [Serializable]
    [ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureDLDynamicAllSubframe : BaseConfigurationStep
    {


        #region Private Member
        /// <summary>
        /// Set only by the property setter and cleared by InitializeVars and Commit, so Commit
        /// sends the value to the emulator only after an explicit assignment.
        /// </summary>
        bool m_DLDynamicAllSubframeEnable_IsDirty = false;
        /// <summary>
        /// Defaults to true (all-subframe scheduling); a fresh instance committed without setting
        /// the property sends nothing, so the instrument keeps whatever it already has.
        /// </summary>
        bool m_DLDynamicAllSubframeEnabled = true;

        #endregion

        #region Public Property
        /// <summary>
        /// If false, MAC layer will schedule downlink subframe SIB and PCH only with better performance
        /// </summary>
        public bool DLDynamicAllSubframeEnabled
        {
            get
            {
                return m_DLDynamicAllSubframeEnabled;
            }
            set
            {
                m_DLDynamicAllSubframeEnabled = value;
                // Marks the value even when it equals the current one, so assigning the same value
                // still causes one write on the next Commit.
                m_DLDynamicAllSubframeEnable_IsDirty = true;
            }
        }

        #endregion

        #region Nonserialized Member Property
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion


        /// <summary>
        /// Constructor for ConfigureDLDynamicAllSubframe.
        /// </summary>
        /// <remarks>
        /// This class configures the Dl Dynamic Scheduler All Subframe of C8100/E2010 eNode B.
        /// </remarks>
        /// <param name="instance">Get the reference of type eNodeB.</param>
        /// <returns>Nothing</returns>
        /// <example>This sample demonstrates ConfigureDLDynamicAllSubframe class
        /// <code>
        /// DLSMain DLSRef = new DLSMain();
        /// DLSRef.InitSession();
        /// DLSRef.SelectPlatform(DLSSupportedPlatforms.PLATFORM_TAS7400);       
        /// eNodeB e = new eNodeB(DLSRef, 0);  
        /// ConfigureDLDynamicAllSubframe c1 = new ConfigureDLDynamicAllSubframe(e);             
        /// c1.Commit();
        /// DLSRef.DropSession();
        /// </code>
        /// </example>
        public ConfigureDLDynamicAllSubframe(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Resets to the default and clears the dirty flag; the constructor relies on this to
            // leave a new instance with nothing pending.
            m_DLDynamicAllSubframeEnabled = true;
            m_DLDynamicAllSubframeEnable_IsDirty = false;
        }

        /// <summary>
        /// Commits this instance.
        /// </summary>
        /// <remarks>
        /// Change the configuarion of the part based on its local attributes.
        /// </remarks>
        /// <returns>
        ///  DLSResultEnum.DLS_SUCCESS or DLSResultEnum.DLS_ERROR 
        /// </returns>
        /// <exception cref="DevelopmentLibraryServices.DLSException"> 
        /// exception e </exception>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // The casts assume the selected platform is a C8100_BSeries carrying an E2010
                // emulator; any other platform or a missing entry throws here, which is rethrown
                // as DLSException.
                DevelopmentLibraryServices.Platforms.C8100_BSeries tasPlaform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)tasPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // When nothing was assigned since the last Commit, no call reaches the emulator,
                // yet DLS_SUCCESS is still returned below.
                if (m_DLDynamicAllSubframeEnable_IsDirty)
                {
                    // Cleared before the instrument call, so if the call throws the value is not
                    // retried by a later Commit unless the property is set again.
                    m_DLDynamicAllSubframeEnable_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::" + "eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].ConfigureDLDynamicAllSubframe: "+ m_DLDynamicAllSubframeEnabled);
                    eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureDlDynamicSchedulerAllSubframeEnable(m_DLDynamicAllSubframeEnabled);
                    result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            // Overwrites any earlier value, so every path that does not throw returns DLS_SUCCESS;
            // DLS_ERROR is never returned.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }

        /// <summary>
        /// Commits this instance. 
        /// </summary>
        /// <param name="DLDynamicAllSubframeEnabled"> Get the DL Dynamic scheduler all subframe switch</param>
        /// <returns>  
        /// DLSResultEnum.DLS_SUCCESS or DLSResultEnum.DLS_ERROR 
        ///</returns>
        /// <exception cref="DevelopmentLibraryServices.DLSException"> 
        /// exception e </exception>
        /// <example>This sample demonstrates Commit
        /// <code>
        /// DLSMain DLSRef = new DLSMain();
        /// DLSRef.InitSession();
        /// DLSRef.SelectPlatform(DLSSupportedPlatforms.PLATFORM_TAS7400);  
        /// eNodeB e = new eNodeB(DLSRef, 0);  
        /// ConfigureDLDynamicAllSubframe c1 = new ConfigureDLDynamicAllSubframe(e);  
        /// c1.Commit(true);
        /// DLSRef.DropSession();
        /// </code>
        /// </example>

        public DLSResultEnum Commit(bool DLDynamicAllSubframeEnabled)
        {
            // Going through the property marks the value dirty, so this overload always writes
            // once, even when the value is unchanged.
            this.DLDynamicAllSubframeEnabled = DLDynamicAllSubframeEnabled;
            return Commit();
        } 
    }
}
