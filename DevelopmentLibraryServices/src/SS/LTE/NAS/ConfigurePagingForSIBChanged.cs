/*
 * Holds whether the network emulator's first MME pages when SIB content changes, and writes that
 * flag to the instrument on Commit. The setter stores the value and marks it dirty. Commit writes
 * it only while dirty. Construction defaults it to false and marks it dirty, so the first Commit
 * always writes. Commit(bool) assigns the value through the property and then commits, so it
 * always writes.
 */
namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    using System;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    using eAirAccess;
    using eAirAccess.API;

    using Instruments;
    
    /// <summary>
    /// ConfigurePagingForSIBChanged
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePagingForSIBChanged : BaseConfigurationStep
    {
        private bool m_PagingForSIBChangedEnabled;

        /// <summary>
        /// Set by every assignment to PagingForSIBChangedEnabled, even when the value is the same,
        /// and cleared by Commit.
        /// </summary>
        private bool m_PagingForSIBChangedEnabled_IsDirty;

        /// <summary>
        /// PagingForSIBChanged Enabled .
        /// </summary>
        public bool PagingForSIBChangedEnabled
        {
            get { return m_PagingForSIBChangedEnabled; }
            set
            {
                m_PagingForSIBChangedEnabled = value;
                m_PagingForSIBChangedEnabled_IsDirty = true;
            }
        }

        [NonSerialized]
        internal NAS NASRef = null;

        public ConfigurePagingForSIBChanged(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        
        protected override void InitializeVars()
        {
            m_PagingForSIBChangedEnabled = false;
            // Starting dirty makes the first Commit write the default of false to the instrument.
            SetDirtyBits( true );
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PagingForSIBChangedEnabled_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                var eAirObject = (eAirAccessAPI)this.NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(
                    DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);

                int index = 0;

                if (m_PagingForSIBChangedEnabled_IsDirty)
                {
                    // The flag is cleared before the instrument write. If the write throws, the
                    // next Commit sends nothing unless the property is assigned again.
                    m_PagingForSIBChangedEnabled_IsDirty = false;
                    DLSLogging.Trace("Set::eAA.CoreNetwork.MME[" + index.ToString() + "].PagingForSIBChangedEnabled",
                        m_PagingForSIBChangedEnabled);
                    eAirObject.CoreNetwork.MME[index].PagingWhenSIBChangedEnabled =
                         m_PagingForSIBChangedEnabled;
                }

                result = DLSResultEnum.DLS_SUCCESS;
            }

            catch (System.Exception e)
            {
                // Callers receive a plain Exception that carries only the message text of what was
                // caught.
                DLSLogging.Trace("Exception in LTE.NAS.Commit, " + e.Message);
                throw new System.Exception(e.Message);
            }

            return result;

        }
        /// <summary>
        /// Configures the eAA device by using the values specified for the properties and commit
        /// the configuration so it is active.
        /// </summary>
        /// <param name="PagingForSIBChangedEnabled">Paging for SIB changed enabled.</param>
        public DLSResultEnum Commit( bool PagingForSIBChangedEnabled)
        {            
            this.PagingForSIBChangedEnabled = PagingForSIBChangedEnabled;
            return Commit();            
        }
    }
}
