/*
 * Keeps a strict-priority flag for one BSC and writes it to the emulator on Commit, but only if it
 * was set since the last commit. The setter marks the flag dirty. Commit clears that mark, traces
 * the call, then picks the instrument: the SR3452 AirAccess API on the 8100 Q-series platform, or
 * the E2010 eAirAccess object on any other platform. The owning BSC supplies the index and,
 * through C2KRef.DLSRef, the platform.
 */
using System;
using System.Runtime.InteropServices;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureEnforceStrictPriorityOrder : BaseConfigurationStep
    {

        private bool m_EnableStrictPriority;
        private bool m_EnableStrictPriority_IsDirty;
        public bool EnableEnforceStrictPriorityOrder
        {
            get { return m_EnableStrictPriority; }
            // Any write marks the flag dirty, even one that repeats the current value.
            set { m_EnableStrictPriority = value; m_EnableStrictPriority_IsDirty = true; }
        }

        /// <summary>
        /// Left out of serialization, so a deserialized copy has a null BSCRef and Commit would
        /// fail on it.
        /// </summary>
        [NonSerialized]
        internal BSC BSCRef = null;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ConfigureEnforceStrictPriorityOrder(BSC instance)
        {
            this.BSCRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The default is true but not dirty, so a Commit with no prior set sends nothing to
            // the emulator.
            m_EnableStrictPriority = true;
            m_EnableStrictPriority_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Dirty bits
                if (m_EnableStrictPriority_IsDirty == true)
                {
                    // Cleared before the instrument call, so if that call throws, a later Commit
                    // skips the write until the property is set again.
                    m_EnableStrictPriority_IsDirty = false;
                    // The BSC collections are addressed as BSCIndex + 1, so BSCIndex 0 writes
                    // BSC[1].
                    DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + (this.BSCRef.BSCIndex + 1) + "].ConfigureEnforceStrictPriorityOrder", this.m_EnableStrictPriority);
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == this.BSCRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        Object aiBSCGroup;
                        aiBSCGroup = this.BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        ((IAABSC)((IAABSCCollection)((AirAccessAPI)aiBSCGroup).BSC)[(this.BSCRef.BSCIndex + 1)]).StrictPriorityEnabled = m_EnableStrictPriority;
                    }
                    else
                    {
                        eAirAccessAPI eAAObj = ((CeAirAccess)this.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        ((IAABSC)eAAObj.CDMA.BSC[(this.BSCRef.BSCIndex + 1)]).StrictPriorityEnabled = m_EnableStrictPriority;
                    }
                }
                // Success is also returned when nothing was dirty and no call was made.
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException e)
            {
                // Only DLSException is wrapped here; any other exception from the instrument calls
                // passes through unchanged.
                throw new DLSException("Exception while Enable Strict Priority Order  " + e);
            }
            return result;
        }
    }
}
