/*
 * Configures PHR on one eNodeB of the network emulator: whether UE reports are enabled, their
 * periodic and prohibit timers, the downlink pathloss change threshold, and whether results are
 * displayed. Each property setter records its value and sets its own dirty flag. Commit sends only
 * the dirty settings: first the display switch, then the enable flag, and, when PHR is enabled,
 * the three timer parameters in one SetPHRParameters call. Defaults are loaded clean, so a new
 * step's Commit sends nothing.
 */
using System;
using System.ComponentModel;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigurePHR : BaseConfigurationStep
    {
        public enum PHRPeriodicTimerEnum
        {
            sf10,
            sf20,
            sf50,
            sf100,
            sf200,
            sf500,
            sf1000,
            infinity
        };
        public enum PHRProhibitTimerEnum
        {
            sf0,
            sf10,
            sf20,
            sf50,
            sf100,
            sf200,
            sf500,
            sf1000
        };
        public enum DLPathlossChangeEnum
        {
            dB1,
            dB3,
            dB6,
            infinity
        };

        private PHRPeriodicTimerEnum m_PhrPeriodicTimer;
        private PHRProhibitTimerEnum m_PhrProhibitTimer;
        private DLPathlossChangeEnum m_DlPathlossChange;
        private bool m_PhrEnabled;
        private bool m_PhrResultDisplayEnabled;

        internal eNodeB eNodeBRef = null;

        private bool m_PhrPeriodicTimer_IsDirty = false;
        private bool m_PhrProhibitTimer_IsDirty = false;
        private bool m_DlPathlossChange_IsDirty = false;
        private bool m_PhrEnabled_IsDirty = false;
        private bool m_PhrResultDisplayEnabled_IsDirty = false;

        [CategoryAttribute("Set PHR parameters")]
        public PHRPeriodicTimerEnum PhrPeriodicTimer
        {
            get { return m_PhrPeriodicTimer; }
            set { m_PhrPeriodicTimer = value; m_PhrPeriodicTimer_IsDirty = true; }
        }

        [CategoryAttribute("Set PHR parameters")]
        public PHRProhibitTimerEnum PhrProhibitTimer
        {
            get { return m_PhrProhibitTimer; }
            set { m_PhrProhibitTimer = value; m_PhrProhibitTimer_IsDirty = true; }
        }

        [CategoryAttribute("Set PHR parameters")]
        public DLPathlossChangeEnum DlPathlossChange
        {
            get { return m_DlPathlossChange; }
            set { m_DlPathlossChange = value; m_DlPathlossChange_IsDirty = true; }
        }

        [CategoryAttribute("Enable UE PHR")]
        public bool PhrEnabled
        {
            get { return m_PhrEnabled; }
            set { m_PhrEnabled = value; m_PhrEnabled_IsDirty = true; }
        }

        [CategoryAttribute("Enable PHR result display")]
        public bool PhrResultDisplayEnabled
        {
            get { return m_PhrResultDisplayEnabled; }
            set { m_PhrResultDisplayEnabled = value; m_PhrResultDisplayEnabled_IsDirty = true; }
        }
        /// <summary>
        /// Assigns through the setters, which set dirty flags, then clears those flags with
        /// SetDirtyBits(false); PhrResultDisplayEnabled is not assigned here and keeps its default
        /// of false.
        /// </summary>
        protected override void InitializeVars()
        {
            PhrPeriodicTimer = PHRPeriodicTimerEnum.sf200;
            PhrProhibitTimer = PHRProhibitTimerEnum.sf1000;
            DlPathlossChange = DLPathlossChangeEnum.infinity;
            PhrEnabled = false;
            SetDirtyBits(false);
        }
        /// <summary>
        /// Does not touch the result-display flag, which is set only by its property setter and
        /// cleared only by Commit.
        /// </summary>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_PhrPeriodicTimer_IsDirty = DirtyBitState;
            m_PhrProhibitTimer_IsDirty = DirtyBitState;
            m_DlPathlossChange_IsDirty = DirtyBitState;
            m_PhrEnabled_IsDirty = DirtyBitState;
        }
        public ConfigurePHR(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                //First the result display if wanted
                if (m_PhrResultDisplayEnabled_IsDirty)
                {
                    m_PhrResultDisplayEnabled_IsDirty = false;
                    DLSLogging.Trace("Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].PHRReportL1MACEnabled = " + PhrResultDisplayEnabled);
                    DLSLogging.Trace("Set::eAA.LTE.EnablePHRReport = " + PhrResultDisplayEnabled);
                    // The per-eNodeB L1/MAC report flag and the LTE-wide EnablePHRReport get the
                    // same value, so turning display off here turns off both.
                    eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].PHRReportL1MACEnabled = PhrResultDisplayEnabled;//Seems to be needed to display results in UDM and to set them.
                    //Only display results, but no additional configurations done on eAA, same as checkbox "enable PHR result display" in UDM
                    eAAObj.LTE.EnablePHRReport = PhrResultDisplayEnabled;
                }
                // && binds tighter than ||, so this reads m_PhrEnabled_IsDirty || (PhrEnabled &&
                // any timer dirty). Example: with PhrEnabled false, setting only PhrProhibitTimer
                // = sf500 sends nothing and its flag stays set. A later PhrEnabled = true then
                // sends PHREnabled and SetPHRParameters with sf500 and the other current values.
                if (m_PhrEnabled_IsDirty || PhrEnabled && (m_PhrPeriodicTimer_IsDirty || m_PhrProhibitTimer_IsDirty || m_DlPathlossChange_IsDirty))
                {
                    //Supports adjusting timers only if phr report was enabled before with the configuration below
                    m_PhrEnabled_IsDirty = false;
                    m_PhrPeriodicTimer_IsDirty = false;
                    m_PhrProhibitTimer_IsDirty = false;
                    m_DlPathlossChange_IsDirty = false;
                    DLSLogging.Trace("Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].PHREnabled = " + PhrEnabled);
                    // Sent even when only a timer changed, so PHREnabled is always rewritten
                    // before the timer parameters.
                    eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].PHREnabled = PhrEnabled;
                    // Disabling sends only PHREnabled = false; the timer values stay local and are
                    // sent on the next commit that enables PHR.
                    if (PhrEnabled)
                    {
                        DLSLogging.Trace("PHR enable. Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].SetPHRParameters");
                        DLSLogging.Trace("PhrPeriodicTimer = ,PhrProhibitTimer = ,DlPathlossChange = ", PhrPeriodicTimer, PhrProhibitTimer, DlPathlossChange);
                        eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].SetPHRParameters(PhrPeriodicTimer, PhrProhibitTimer, DlPathlossChange);
                    }
                }
                tmp = DLSResultEnum.DLS_SUCCESS;
                return tmp;
            }
            catch (Exception e)
            {
                // Every failure inside the try, including the instrument lookup, is rethrown
                // wrapped in DLSException, so the only normal return is DLS_SUCCESS.
                throw new DLSException(e);
            }
        }
    }
}
