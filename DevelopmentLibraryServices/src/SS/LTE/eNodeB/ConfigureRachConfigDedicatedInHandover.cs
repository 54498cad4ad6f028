/*
 * Holds one eNodeB's dedicated RACH settings for handover and writes them to the network emulator
 * on Commit. The settings are an inclusion flag, a preamble index and a PRACH mask index. Each
 * property has its own dirty flag. Commit sends when the inclusion flag changed, or when inclusion
 * is on and either index changed, and then clears all three flags. Defaults are not included,
 * preamble index 0x3f and mask index 0, with every flag dirty so the first Commit sends them.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using DevelopmentLibraryServices.Instruments;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.ComponentModel;
    using System.Runtime.Remoting;

    [Serializable]
    public class ConfigureRachConfigDedicatedInHandover : BaseConfigurationStep
    {
        public const int RA_PREAMBLE_INDEX_DEFAULT_VALUE = 0x3f;
        public const int RA_PRACH_MASK_INDEX_DEFAULT_VALUE = 0;
        [NonSerialized]
        internal eNodeB eNodeBRef;
        /// <summary>
        /// The index is copied once at construction; Commit uses this copy, not the eNodeB's
        /// current index.
        /// </summary>
        private int m_eNodeBIndex;
        private bool m_RachDedicatedIncluded;
        private short m_RaPreambleIndex;
        private short m_RaPrachMaskIndex;
        private bool m_RachDedicatedIncluded_IsDirty;
        private bool m_RaPreambleIndex_IsDirty;
        private bool m_RaPrachMaskIndex_IsDirty;

        public ConfigureRachConfigDedicatedInHandover(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.m_eNodeBIndex = instance.eNodeBIndex;
            this.InitializeVars();
        }
        /// <summary>
        /// Sets all three flags together: true at initialization, false after a successful send.
        /// </summary>
        internal void setDirtyBit(bool value)
        {
            this.m_RachDedicatedIncluded_IsDirty = value;
            this.m_RaPreambleIndex_IsDirty = value;
            this.m_RaPrachMaskIndex_IsDirty = value;
        }
        /// <summary>
        /// Restores the default values but leaves the dirty flags alone, so calling this by itself
        /// does not cause a send.
        /// </summary>
        internal void InitializeRachDedicated()
        {
            this.m_RachDedicatedIncluded = false;
            // These are the same values as the RA_PREAMBLE_INDEX_DEFAULT_VALUE and
            // RA_PRACH_MASK_INDEX_DEFAULT_VALUE constants, written as literals.
            this.m_RaPreambleIndex = 0x3f;
            this.m_RaPrachMaskIndex = 0;
        }
        protected override void InitializeVars()
        {
            this.InitializeRachDedicated();
            this.setDirtyBit(true);
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI m_eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // For example, with inclusion off and only the preamble index changed, nothing is
                // sent. The index flag stays dirty until inclusion is turned on and a later Commit
                // sends it.
                if ((this.m_RachDedicatedIncluded_IsDirty || (this.RachDedicatedIncluded && (this.m_RaPreambleIndex_IsDirty || this.m_RaPrachMaskIndex_IsDirty))))
                {
                    // Both the inclusion property and ConfigureRachDedicated receive the inclusion
                    // flag. All three current values go out even if only one of them changed.
                    m_eAAObj.LTE.eNodeB[this.m_eNodeBIndex].RachCfgDedicatedIncluded = this.RachDedicatedIncluded;
                    m_eAAObj.LTE.eNodeB[this.m_eNodeBIndex].ConfigureRachDedicated(this.RachDedicatedIncluded, this.RaPreambleIndex, this.RaPrachMaskIndex);
                    // Cleared only after both writes succeed, so a failure leaves the flags dirty
                    // and the next Commit tries again.
                    this.setDirtyBit(false);
                }
                // Also reached when nothing needed to be sent, so an empty Commit reports success.
                result = DLSResultEnum.DLS_SUCCESS;
                return result;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        [Description("Support rach-ConfigDedicated included in MobilityControlInfo ")]
        public bool RachDedicatedIncluded
        {
            get
            {
                return this.m_RachDedicatedIncluded;
            }
            set
            {
                this.m_RachDedicatedIncluded = value;
                this.m_RachDedicatedIncluded_IsDirty = true;
            }
        }

        [Description("Explicitly signalled PRACH Mask Index for RA Resource selection")]
        public short RaPreambleIndex
        {
            get
            {
                return this.m_RaPreambleIndex;
            }
            set
            {
                // No range check is made; any short value is stored and later sent as given.
                this.m_RaPreambleIndex = value;
                this.m_RaPreambleIndex_IsDirty = true;
            }
        }

        [Description("Explicitly signalled Random Access Preamble for RA Resource selection")]
        public short RaPrachMaskIndex
        {
            get
            {
                return this.m_RaPrachMaskIndex;
            }
            set
            {
                this.m_RaPrachMaskIndex = value;
                this.m_RaPrachMaskIndex_IsDirty = true;
            }
        }
    }
}
