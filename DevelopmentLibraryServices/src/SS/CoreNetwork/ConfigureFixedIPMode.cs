/*
 * Holds a user-equipment IP allocation mode and writes it to the network emulator only when it has
 * changed since the last write. Setting the property marks it dirty. Commit pushes the value to
 * the first PGW of the emulator's eAirAccess object and clears the flag.
 */
using System;
using System.Xml.Serialization;
using eAirAccess.API;



namespace DevelopmentLibraryServices.SS.CoreNetwork
{

    [Serializable, System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureFixedIPMode : BaseConfigurationStep
    {
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;
        public enum IPAllocModeEnum
        {
            AUTO = 1,
            FIXED = 2
        }
        private IPAllocModeEnum m_ipAllocMode;
        /// <summary>
        /// Set by every assignment to IPAllocMode, even of the same value, and cleared by
        /// InitializeVars and Commit.
        /// </summary>
        private bool m_ipAllocMode_IsDirty;
        public IPAllocModeEnum IPAllocMode
        {
            get
            {
                return m_ipAllocMode;
            }
            set
            {
                m_ipAllocMode = value;
                m_ipAllocMode_IsDirty = true;
            }
        }
        //ctor
        public ConfigureFixedIPMode(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }
        //dtor
        ~ConfigureFixedIPMode()
        {

        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ipAllocMode_IsDirty = DirtyBitState;
        }

        protected override void InitializeVars()
        {
            // Defaults to AUTO without marking it dirty, so a Commit right after construction
            // writes nothing.
            m_ipAllocMode = IPAllocModeEnum.AUTO;
            SetDirtyBits(false);
        }

        public override DLSResultEnum Commit()
        {
            // This lookup is outside the try block, so a failure here is not wrapped in a
            // DLSException.
            eAirAccessAPI eAAObject = ((Instruments.CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_ipAllocMode_IsDirty)
                {
                    // Cleared before the write, so if the assignment throws, a later Commit skips
                    // the value unless the property is set again.
                    m_ipAllocMode_IsDirty = false;
                    DLSLogging.Trace("eAAObject.CoreNetwork.PGW[0].UEIPAddressAllocationMode", m_ipAllocMode);
                    eAAObject.CoreNetwork.PGW[0].UEIPAddressAllocationMode = m_ipAllocMode;
                }
                retCode = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception e)
            {
                DLSException dlsException = new DLSException(e);
                throw dlsException;
            }
            return retCode;
        }
        public DLSResultEnum Commit(IPAllocModeEnum IPAllocMode)
        {
            // Goes through the setter, so the mode is marked dirty and Commit always writes it.
            this.IPAllocMode = IPAllocMode;
            return Commit();
        }
    }
    
}
