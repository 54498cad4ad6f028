/*
 * Configuration step that pushes an SrConfigIndex value to one eNodeB on the E2010 network
 * emulator. The property setter marks the value dirty. Commit writes the value to the eNodeB at
 * the PHY's eNodeB index only while it is dirty, then clears the flag. InitializeVars sets the
 * value to 0 and marks it dirty, so the first Commit writes 0 even if SRConfigIndex was never set.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class ConfigureSRConfigIndex : BaseConfigurationStep
    {
        private Int16 m_SRConfigIndex;
        public Int16 SRConfigIndex
        {
            get { return m_SRConfigIndex; }
            set { m_SRConfigIndex = value; m_SRConfigIndex_IsDirty = true; }
        }
        private bool m_SRConfigIndex_IsDirty;
        internal PHY PHYRef = null;

        public ConfigureSRConfigIndex(PHY instance)
        {
            PHYRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_SRConfigIndex = 0;
            SetDirtyBits(true);
        }

        /// <summary>
        /// Lets internal callers force the next Commit to write (true) or skip the write (false)
        /// without changing the value.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SRConfigIndex_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI eAARef = ((Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform
                   .Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // The flag is cleared only after the assignment succeeds, so if the write throws,
                // the next Commit tries again; the exception itself is rethrown as a DLSException.
                if (m_SRConfigIndex_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString()+ "].SrConfigIndex" , m_SRConfigIndex);
                    eAARef.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].SrConfigIndex = m_SRConfigIndex;
                    m_SRConfigIndex_IsDirty = false;
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
                return retVal;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }
        }
    }
}
