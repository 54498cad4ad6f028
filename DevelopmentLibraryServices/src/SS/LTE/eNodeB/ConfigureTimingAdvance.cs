/*
 * Sets the timing advance of one eNodeB on the E2010 network emulator. The value can be picked
 * from TimingAdvance_enum or set directly as an integer. Both routes store it through
 * TimingAdvanceValue, whose setter raises the integer dirty flag. Commit sends the value with
 * ConfigureTA only while that flag is set. A new step starts at 31 with the flag clear, so Commit
 * sends nothing until a value is assigned.
 */
using DevelopmentLibraryServices;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using eAirAccess;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.Serialization;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    #region ConfigureTimingAdvance class

    /// <summary>
    /// Configure parameters related to Timing in the eNodeB. <br></br>
    /// To set the offset value, configure the TimingAdvance. <br></br>
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureTimingAdvance : BaseConfigurationStep
    {
        /// <summary>
        /// Gives the eNodeB index and, through LTERef, the platform from which Commit takes the
        /// instrument.
        /// </summary>
        internal eNodeB eNodeBRef = null;
        /// <summary>
        /// Each member's number equals the value it maps to, e.g. TA_313 is 313.
        /// </summary>
        public enum TimingAdvance_enum
        {
            TA_2 = 2,
            TA_31 = 31,
            TA_313 = 313
        };
        private TimingAdvance_enum m_TimingAdvance = TimingAdvance_enum.TA_31;
        /// <summary>
        /// Hidden from browsing and XML serialization; only TimingAdvanceValue is saved and shown,
        /// and this setter forwards to it so the dirty flag is raised.
        /// </summary>
        [Browsable(false), System.Xml.Serialization.XmlIgnore, EditorBrowsable(EditorBrowsableState.Never), IgnoreDataMember]
        public TimingAdvance_enum TimingAdvance
        {
            get { return m_TimingAdvance; }
            set
            {
                m_TimingAdvance = value;

                // A value outside the three members leaves TimingAdvanceValue unchanged.
                switch (m_TimingAdvance)
                {
                    case TimingAdvance_enum.TA_2:
                        TimingAdvanceValue = 2;
                        break;
                    case TimingAdvance_enum.TA_31:
                        TimingAdvanceValue = 31;
                        break;
                    case TimingAdvance_enum.TA_313:
                        TimingAdvanceValue = 313;
                        break;
                }
            }
        }

        private int m_TimingAdvanceAsInt;
        /// <summary>
        /// Accepts any int; Commit casts it to uint, so -1 would be sent as 4294967295 unless
        /// checked arithmetic is on.
        /// </summary>
        public int TimingAdvanceValue
        {
            get { return m_TimingAdvanceAsInt; }
            set
            {
                m_TimingAdvanceAsInt = value;
                m_TimingAdvanceAsInt_IsDirty = true;
            }
        }

        private bool m_TimingAdvance_IsDirty = false;
        private bool m_TimingAdvanceAsInt_IsDirty = false;

        public ConfigureTimingAdvance(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            m_TimingAdvance = TimingAdvance_enum.TA_31;
            m_TimingAdvanceAsInt = 31;
            // False, so a new step sends nothing until a value is set.
            SetDirtyBits(false);
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_TimingAdvance_IsDirty = DirtyBitState;
            m_TimingAdvanceAsInt_IsDirty = DirtyBitState;
        }
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            try
            {
                // Taken inside the try, so a missing instrument or a failed cast reaches the
                // caller as a DLSException.
                eAirAccess.API.eAirAccessAPI e2010handle = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                #region m_TimingAdvanceAsInt

                // This flag alone decides whether ConfigureTA is sent.
                if (m_TimingAdvanceAsInt_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].ConfigureTA", TimingAdvanceValue);

                    // The first argument is true on every call.
                    e2010handle.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureTA(true, (uint)m_TimingAdvanceAsInt);

                    m_TimingAdvance_IsDirty = false;
                }

                #endregion
                retVal = DLSResultEnum.DLS_SUCCESS;

                return retVal;
            }
            catch (Exception e)
            {
                throw new DLSException(e);  // add another level of context to this exception
            }
        }
    }

    #endregion
}
