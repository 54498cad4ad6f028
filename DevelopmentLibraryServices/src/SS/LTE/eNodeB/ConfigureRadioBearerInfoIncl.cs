/*
 * Holds two flags for one eNodeB: whether SRB1 is included, and whether SRB2 and DRBs are
 * included. Commit sends them together through ConfigureReestBitCtrl. One dirty flag covers both;
 * setting either property marks it, and Commit clears it before sending. Both flags start false
 * with the dirty flag set, so the first Commit sends them. If the instrument interface lacks the
 * needed member, Commit logs that and reports success instead of failing.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using DevelopmentLibraryServices.Instruments;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureRadioBearerInfoIncl : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef;
        /// <summary>
        /// The index is copied once at construction, and Commit uses this copy.
        /// </summary>
        private int m_eNodeBIndex;
        private bool m_SRB1Incl;
        private bool m_SRB2DRBIncl;
        private bool m_SRBIncl_IsDirty;

        public ConfigureRadioBearerInfoIncl(eNodeB instance)
        {
            this.eNodeBRef = instance;
            this.m_eNodeBIndex = instance.eNodeBIndex;
            this.InitializeVars();
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_SRBIncl_IsDirty = DirtyBitState;
        }
        protected override void InitializeVars()
        {
            this.m_SRB1Incl = false;
            this.m_SRB2DRBIncl = false;
            this.SetDirtyBits(true);
        }

        [Description("Set the Enabled of SRB2 / DRBs in RRCConnectionReconfiguration")]
        public bool SRB2DRBIncl
        {
            get
            {
                return this.m_SRB2DRBIncl;
            }
            set
            {
                this.m_SRB2DRBIncl = value;
                this.m_SRBIncl_IsDirty = true;
            }
        }

        [Description("Set the Enabled of SRB1 in RRCConnectionReestablishment")]
        public bool SRB1Incl
        {
            get
            {
                return this.m_SRB1Incl;
            }
            set
            {
                this.m_SRB1Incl = value;
                this.m_SRBIncl_IsDirty = true;
            }
        }

        public override DLSResultEnum Commit()
        {
            // The instrument lookup and cast sit outside the try. A missing or wrong-type
            // instrument therefore escapes unwrapped, not as a DLSException.
            eAirAccessAPI m_eAAObj = ((CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                if (this.m_SRBIncl_IsDirty)
                {
                    // Cleared before the call. If the call throws, even in the missing-member case
                    // treated as success, later Commits send nothing until a property is set
                    // again.
                    this.m_SRBIncl_IsDirty = false;
                    DLSLogging.Trace("eAAObject.LTE.eNodeB[m_eNodeBIndex].ConfigureReestBitCtrl");
                    m_eAAObj.LTE.eNodeB[this.m_eNodeBIndex].ConfigureReestBitCtrl(this.m_SRB1Incl, this.m_SRB2DRBIncl);
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                // MissingFieldException and MissingMethodException both derive from
                // MissingMemberException. Any missing member in the interop call is therefore
                // treated as an unsupported API and reported as success.
                if (((exception is MissingFieldException)) || ((exception is MissingMemberException)) || ((exception is MissingMethodException)))
                {
                    DLSLogging.Trace("API not supported in this CS8IT version, ignoring exception");
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    throw new DLSException(exception);
                }
            }
            return result;
        }
    }
}
