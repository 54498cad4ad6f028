/*
 * Holds the CFI value for one eNodeB and writes it to the network emulator only when it has
 * changed. Assigning the CFI property stores the value and marks it dirty. Commit writes a dirty
 * value to the cell chosen by the PHY's eNodeB index and then clears the flag. Commit(int) assigns
 * and commits in one call. Instrument errors are rethrown wrapped in DLSException.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ConfigureCFI : BaseConfigurationStep
    {

        private int m_CFI;
        private bool m_CFI_IsDirty;
        public int CFI
        {
            get
            {
                return m_CFI;
            }
            set
            {
                m_CFI = value;
                m_CFI_IsDirty = true;
            }
        }

        
        internal PHY PHYRef = null;

        public ConfigureCFI(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();

        }
        protected override void InitializeVars()
        {
            // The value starts dirty, so the first Commit sends the default of 2 even if CFI was
            // never assigned.
            m_CFI = 2;
            SetDirtyBits(true);
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CFI_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI eAADev = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // A clean value skips the instrument entirely, and DLS_SUCCESS is returned in both
                // cases.
                if (this.m_CFI_IsDirty == true)
                {
                    String Command = "Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].CFI";
                    DLSMain.InstrumentAPITrace(Command, m_CFI);
                    eAADev.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].CFI = m_CFI;

                    Result = DLSResultEnum.DLS_SUCCESS;
                    // The flag is cleared only after the write returns. If the write throws, the
                    // value stays dirty and is sent again on the next Commit.
                    this.m_CFI_IsDirty = false;
                }
                Result = DLSResultEnum.DLS_SUCCESS;
                return Result;
            }
            catch (Exception ExceptionInfo)
            {
                throw new DLSException(ExceptionInfo);
            }
        }

        public DLSResultEnum Commit(int CFI)
        {
            // Assigning through the property marks the value dirty, so this overload always writes
            // to the instrument.
            this.CFI = CFI;
            return (Commit());
        }
    };
}
