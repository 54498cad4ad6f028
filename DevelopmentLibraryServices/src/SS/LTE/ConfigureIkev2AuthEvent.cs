/*
 * Holds the settings for how the network emulator answers an IKEv2 authentication event and pushes
 * them to the emulator's LTE interface on Commit. Each of the three properties sets its value and
 * its own dirty flag. Commit sends all three values in one CustomizeIkev2AuthEvent call when any
 * flag is set, then clears the flags. The LTE reference given to the constructor is the path
 * Commit uses to reach the selected platform's E2010 emulator instrument.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureIkev2AuthEvent : BaseConfigurationStep
    {
        [NonSerialized]
        internal LTE lteRef = null;

        private short m_nTimer;

        ///<summary>Enum for IKEv2 Authentication response</summary>
        public enum Ikev2AuthenticationResponseEnum
        {
            Ikev2AuthenticationResponse_None,
            Ikev2AuthenticationResponse_Ignore,
            Ikev2AuthenticationResponse_Reject
        };

        private Ikev2AuthenticationResponseEnum m_Ikev2AuthenticationResponse;

        private short m_Repetition;

        private short m_NotifyType;

        private bool m_bIsDirty_Ikev2AuthenticationResponse = false;
        private bool m_bIsDirty_Repetition = false;
        private bool m_bIsDirty_NotifyType = false;

        public ConfigureIkev2AuthEvent(LTE instance)
        {
            lteRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Sets the defaults and marks every field dirty, so the first Commit after construction
        /// sends the defaults (None, 255, 36) even if no property was set.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Ikev2AuthenticationResponse = Ikev2AuthenticationResponseEnum.Ikev2AuthenticationResponse_None;
            m_Repetition = 255;
            m_NotifyType = 36;
            m_bIsDirty_Ikev2AuthenticationResponse = true;
            m_bIsDirty_Repetition = true;
            m_bIsDirty_NotifyType = true;
        }


        public Ikev2AuthenticationResponseEnum Ikev2AuthenticationResponse
        {
            get { return m_Ikev2AuthenticationResponse; }
            set { m_Ikev2AuthenticationResponse = value; m_bIsDirty_Ikev2AuthenticationResponse = true; }
        }
        public short Repetition
        {
            get { return m_Repetition; }
            set { m_Repetition = value; m_bIsDirty_Repetition = true; }
        }
        public short NotifyType
        {
            get { return m_NotifyType; }
            set { m_NotifyType = value; m_bIsDirty_NotifyType = true; }
        }

        /// <summary>
        /// IKEv2 customization commit function
        /// </summary>
        /// <returns>DLSMain.DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            // Resolved before the try block, so a failure in this lookup reaches the caller as the
            // raw exception rather than a DLSException.
            eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)lteRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            try
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "ConfigureIkev2AuthEvent: "
                    + "Ikev2AuthenticationResponse= " + m_Ikev2AuthenticationResponse.ToString()
                    + ", Repetition= " + m_Repetition.ToString()
                    + ", NotifyType= " + NotifyType.ToString()

                );

                // One call carries all three values, so a change to any single field also resends
                // the current values of the other two.
                if (m_bIsDirty_Ikev2AuthenticationResponse
                    || m_bIsDirty_Repetition
                    || m_bIsDirty_NotifyType)
                {
                    eAAObj.LTE.CustomizeIkev2AuthEvent(
                        m_Ikev2AuthenticationResponse,
                        m_Repetition,
                        m_NotifyType
                    );

                    // Cleared only after the call returns; if it throws, the flags stay set and
                    // the next Commit sends again.
                    m_bIsDirty_Ikev2AuthenticationResponse = false;
                    m_bIsDirty_Repetition = false;
                    m_bIsDirty_NotifyType = false;
                }
                tmp = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, e.ToString());
                throw new DLSException(e);
            }
            return tmp;
        }
    }
}
