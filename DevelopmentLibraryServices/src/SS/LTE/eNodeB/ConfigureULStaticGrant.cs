using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class configures eNodeB with the ULStaticGrant Allocation Flag.
    /// e.g: DLSRef.LTE.eNodeB[1].ConfigureULStaticGrant.ULStaticGrantEnabled = true;
    /// This enables explicit scheduling on UpLink.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureULStaticGrant : BaseConfigurationStep
    {
        #region internal classes holders
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion

        #region private attribute holders

        /// <summary>
        /// The default is true, the same value that InitializeVars restores, so a new step enables
        /// the static grant if committed after any set.
        /// </summary>
        private bool m_ULStaticGrantEnabled = true;

        #endregion

        #region public attribute holders 

        /// <summary>
        /// Indicates whether or not UL static grant is enabled.
        /// </summary>
        /// <returns> true if Static U/L grant is enabled. false if semi-static grant is selected.</returns> 
        public bool ULStaticGrantEnabled
        {
            get
            {
                return m_ULStaticGrantEnabled;
            }
            set
            {
                m_ULStaticGrantEnabled = value;
                // Setting the same value again still marks the step dirty, so the next Commit
                // always sends it.
                m_ULStaticGrant_IsDirty = true;
            }
        }

        #endregion

        #region Dirty bits holders

        private bool m_ULStaticGrant_IsDirty = false;

        #endregion

        /// <summary>
        /// This method initializes the new instance of the ConfigureULStaticGrant class and assigns eNodeB instance to reference.
        /// </summary>
        public ConfigureULStaticGrant(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This method initializes the variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ULStaticGrant_IsDirty = false;

            m_ULStaticGrantEnabled = true;
        }

        /// <summary>
        /// This method commits the configured ULStaticGrant Allocation Flag and also returns the result.
        /// </summary>
        /// <returns>
        /// Returns the result if all the parameters are configured fine, otherwise an exception is thrown.
        /// </returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // This cast requires the selected platform to be C8100_BSeries; on any other
                // platform Commit throws, even when nothing is dirty.
                C8100_BSeries platform = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                eAirAccess.API.eAirAccessAPI instrumentHandle = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                if (m_ULStaticGrant_IsDirty)
                {
                    m_ULStaticGrant_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].ConfigureULStaticGrant: " + m_ULStaticGrantEnabled);
                    instrumentHandle.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureULStaticGrant(m_ULStaticGrantEnabled);
                    result = DLSResultEnum.DLS_SUCCESS;
                }

            }
            catch (Exception e)
            {
                // Success is returned whether or not anything was sent; callers cannot tell a
                // no-op commit from a real one.
                throw new DLSException(e);
            }

            // This unconditional assignment makes the dirty-branch assignment redundant, so the
            // method always returns DLS_SUCCESS.
            result = DLSResultEnum.DLS_SUCCESS;

            return result;
        }

        /// <summary>
        /// This method commits the UL StaticGrant Allocation Flag.
        /// </summary>
        /// <param name="ULStaticGrantEnabled">Boolean value.</param>
        public DLSResultEnum Commit(bool ULStaticGrantEnabled)
        {
            this.ULStaticGrantEnabled = ULStaticGrantEnabled;
            return this.Commit();
        }
    }
}
