/*
 * Sets up how the network emulator's MME answers an EPS authentication step. The caller chooses a
 * customization, a pre-response delay and a repetition count, and Commit passes all three in one
 * call to the first MME of the eAirAccess core network. The values sit in fields with
 * range-checked setters, are reset by InitializeVars at construction, and are read only when
 * Commit runs, so the properties can be set in any order before committing.
 * ConfigureAuthenticationResponse exposes the same behaviour as a browsable, COM-visible type.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using SS = DevelopmentLibraryServices.SS.LTE.NAS;
using C8100 = DevelopmentLibraryServices.Platforms.C8100_BSeries;
using eAirAccessInterfaces;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizeAuthenticationResponse : BaseConfigurationStep
    {
        #region definitions

        /// <summary>
        /// Each member takes its value from the corresponding eAirAccess authentication response
        /// enum member.
        /// </summary>
        public enum AuthenticationResponseResponseEnum
        {
            DefaultSignaling = eAAAuthenticationResponseResponseEnum.eAAEPSAuthentication_DefaultSignaling,
            AuthenticationReject = eAAAuthenticationResponseResponseEnum.eAAEPSAuthentication_AuthenticationReject,
        }

        #endregion

        #region Vars

        /// <summary>
        /// This field is not serialized. Commit walks from it to the platform's network emulator
        /// instrument, so it must point at a live instance before Commit runs.
        /// </summary>
        [NonSerializedAttribute]
        internal NAS NASRef;               // LTE Object

        private AuthenticationResponseResponseEnum m_Customization;
        private int m_PRDelay;
        private Int16 m_Repetition;

        #endregion

        #region Properties

        #region Public

        public AuthenticationResponseResponseEnum Customization
        {
            get { return m_Customization; }
            set { m_Customization = value; }
        }

        public int PreResponseDelay
        {
            get
            {
                return m_PRDelay;
            }
            set
            {
                // Accepts 0 to 100 inclusive; any other value throws and leaves the previous value
                // in place.
                if (value < 0 || value > 100)
                    throw new Exception("Illegal range for delay, must be between (0,100)");
                m_PRDelay = value;
            }
        }

        public short Repetition
        {
            get
            {
                return m_Repetition;
            }
            set
            {
                // Accepts -1 through 254 inclusive; -1 is the value InitializeVars sets.
                if (value < -1 || value > 254)
                    throw new Exception("Illegal range for Repetition, must be between (0,254)");
                m_Repetition = value;
            }
        }
        #endregion
        #endregion

        protected override void InitializeVars()
        {
            m_Customization = AuthenticationResponseResponseEnum.DefaultSignaling;
            m_PRDelay = 0;
            m_Repetition = -1;
        }

        public CustomizeAuthenticationResponse(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Fetches the network emulator instrument, traces the call, then forwards the three stored
        /// fields unchanged. Any exception on the way, such as a failed cast or a missing
        /// instrument, is rethrown as DLSException, so the method either returns DLS_SUCCESS or
        /// throws.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess eAADLSObject = (CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI l_eAAObject = (eAirAccessAPI)eAADLSObject.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.CustomizeAuthenticationResponseEvent", this.m_Customization, this.m_PRDelay, this.m_Repetition);
                l_eAAObject.CoreNetwork.MME[0].CustomizeAuthenticationResponseEvent(this.m_Customization, this.m_PRDelay, this.m_Repetition);
                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch
            {
                throw new DLSException("Error occurred during CustomizeAuthenticationResponseEvent");
            }

            return Result;
        }

        public virtual DLSResultEnum Commit(AuthenticationResponseResponseEnum Customization, int PreResponseDelay, short Repetition)
        {
            // The values are assigned through the properties so the same range checks apply. If a
            // later setter throws, the values already assigned stay stored and nothing is sent.
            this.Customization = Customization;
            this.PreResponseDelay = PreResponseDelay;
            this.Repetition = Repetition;


            return this.Commit();
        }
    }

    /// <summary>
    /// Exposes the same behaviour to COM clients and designers; the base constructor has already
    /// stored the instance and reset the fields.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureAuthenticationResponse : CustomizeAuthenticationResponse
    {
        public ConfigureAuthenticationResponse(NAS instance)
            : base(instance)
        {
            NASRef = instance;
        }
    }
}
