using System;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>   
    /// This class configures waiting for uplink NAS signalling during handover re-establishment.  <para />     
    /// The Target eNB will wait for any NAS signalling during handover + reestablishment Evolved Packet System (EPS) procedure .     
    /// </summary>    

    /// <remarks>
    /// This parameter should be configured before initializing eNodeB.
    /// </remarks> 

    /// <example> 
    /// The DLS command to configure this parameter is as follows: 
    /// <para />
    /// DLSRef.SelectedPlaform.eNodeB.ConfigureWaitUlNasDuringHOReestablish.EnableWaitUlNasDuringHOReestablish = true <para />
    /// DLSRef.SelectedPlaform.eNodeB.ConfigureWaitUlNasDuringHOReestablish.Commit()  <para />
    /// </example> 
    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureWaitUlNasDuringHOReestablish : BaseConfigurationStep
    {
        #region Private Members

        /// <summary>
        /// Marked NonSerialized while the dirty flag and index are not, so after deserialization
        /// the flag may be dirty while the value has reset to false.
        /// </summary>
        [NonSerialized]
        private bool m_EnabledWaitUlNasDuringHOReestablish; //false (Default) or True
        private bool m_EnabledWaitUlNasDuringHOReestablish_IsDirty;
        private eNodeB m_eNBRef;
        /// <summary>
        /// Captured at construction but Commit reads the index from m_eNBRef each time, so a later
        /// index change on the eNodeB is followed.
        /// </summary>
        private int m_eNBIndex;

        #endregion

        #region Public Members

        /// <summary>
        /// If true, the Target eNB will wait for any NAS signalling during handover + reestablishment Evolved Packet System (EPS) procedure . 
        /// </summary>
        public bool EnableWaitUlNasDuringHOReestablish
        {
            get
            {
                return m_EnabledWaitUlNasDuringHOReestablish;
            }
            set
            {
                m_EnabledWaitUlNasDuringHOReestablish = value;
                // Any assignment, including the same value, schedules one write on the next
                // Commit.
                m_EnabledWaitUlNasDuringHOReestablish_IsDirty = true;
            }
        }
        #endregion

        /// <summary>
        /// Constructor for ConfigureWaitUlNasDuringHOReestablish.
        /// </summary>
        /// <remarks>
        /// This class configures waiting for uplink NAS during handover re-establishment of C8100/E2010 eNode B.
        /// </remarks>
        /// <param name="instance">Get the reference of type eNodeB.</param>
        /// <returns>Nothing</returns>
        /// <example>This sample demonstrates ConfigureWaitUlNasDuringHOReestablish()
        /// <code>
        /// DLSMain DLSRef = new DLSMain();
        /// DLSRef.InitSession();
        /// DLSRef.SelectPlatform(DLSSupportedPlatforms.PLATFORM_TAS7400);
        /// eNodeB e = new eNodeB(DLSRef, 0);  
        /// ConfigureWaitUlNasDuringHOReestablish c1 = new ConfigureWaitUlNasDuringHOReestablish(e);  
        /// c1.Commit();
        /// DLSRef.DropSession();
        /// </code>
        /// </example>
        public ConfigureWaitUlNasDuringHOReestablish(eNodeB instance)
        {
            m_eNBRef = instance;
            // Dereferences instance, so a null eNodeB fails here instead of at Commit.
            m_eNBIndex = instance.eNodeBIndex;
            InitializeVars();
        }

        protected override void InitializeVars()
        {       
            m_EnabledWaitUlNasDuringHOReestablish = false;
            m_EnabledWaitUlNasDuringHOReestablish_IsDirty = false;      
        }

        /// <summary>
        /// Commits the wait configuration attributes to selected wtsPlatform.
        /// </summary>
        /// <remarks>
        /// Change the configuration of the eNodeB based on its local attributes to the Platform.
        /// </remarks>
        /// <returns> DLSResultEnum.DLS_SUCCESS or DLSResultEnum.DLS_ERROR  </returns>
        /// <exception cref="DevelopmentLibraryServices.DLSException"> exception e </exception>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {

                // With nothing pending the emulator is not contacted, and success is still
                // returned below.
                if ( m_EnabledWaitUlNasDuringHOReestablish_IsDirty)
                {
                    // Cleared before the call, so a failed write is not retried by the next Commit
                    // without a fresh assignment.
                    m_EnabledWaitUlNasDuringHOReestablish_IsDirty = false;


                    DLSMain.InstrumentAPITrace("Enbale no reply to TAU from Target eNB during Handover: ConfigureWaitUlNasDuringHOReestablish =" + m_EnabledWaitUlNasDuringHOReestablish.ToString());
                    // The handle is looked up only when a write is pending, so a missing emulator
                    // is noticed only when the value has changed.
                    eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAAObj.LTE.eNodeB[m_eNBRef.eNodeBIndex].WaitUlNasDuringHOReestablishEnabled = m_EnabledWaitUlNasDuringHOReestablish;

                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            // Every path that does not throw ends with DLS_SUCCESS.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }
    }
}
