/*
 * Holds three emergency-attach settings for the network emulator and pushes only the changed ones
 * to its first MME. Each property setter stores a value and raises a matching dirty flag. Commit
 * sends each changed group and clears its flags. Authentication and security travel in one
 * instrument call, and rejecting on authentication failure travels in another. The constructor
 * resets every value to false and every flag to clear, so a fresh object's Commit sends nothing
 * until a property has been set.
 */
using System;
using System.Runtime.InteropServices;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureEmergencyAttachRequestResponse : BaseConfigurationStep
    {
        /// <summary>
        /// Commit uses this to reach the emulator handle. Because it is not serialized, it is not
        /// restored with the step.
        /// </summary>
        [NonSerialized()]
        internal NAS NASRef;

        #region member variables
        private bool m_PerformNASAuthentication;
        private bool m_PerformSecurity;

        private bool m_RejectAttachOnAuthFailure;

        #endregion member variables

        #region properties
        public bool PerformNASAuthentication
        {
            set
            {
                m_PerformNASAuthentication = value;
                m_IsPerformNASAuthentication_IsDirty = true;
            }
            get
            {
                return m_PerformNASAuthentication;
            }
        }

        public bool PerformSecurity
        {
            set
            {
                m_PerformSecurity = value;
                m_IsPerformSecurity_IsDirty = true;
            }
            get
            {
                return m_PerformSecurity;
            }
        }

        public bool RejectAttachOnAuthFailure
        {
            set
            {
                m_RejectAttachOnAuthFailure = value;
                m_IsRejectAttachOnAuthFailure_IsDirty = true;
            }
            get
            {
                return m_RejectAttachOnAuthFailure;
            }
        }
        #endregion properties
        /// <summary>
        /// Sets every value to false and then clears the flags, so these defaults are never sent on
        /// their own.
        /// </summary>
        protected override void InitializeVars()
        {
            m_PerformNASAuthentication = false;
            m_PerformSecurity = false;

            m_RejectAttachOnAuthFailure = false;

            SetDirtyBits(false);
        }

        #region DirtyBits

#pragma warning disable 414

        private bool m_IsPerformNASAuthentication_IsDirty = false;
        private bool m_IsPerformSecurity_IsDirty = false;
        private bool m_IsRejectAttachOnAuthFailure_IsDirty = false;
#pragma warning restore 414

        /// <summary>
        /// Raises or clears every flag together. Passing true makes the next Commit resend both
        /// groups, whatever was set.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_IsPerformNASAuthentication_IsDirty = DirtyBitState;
            m_IsPerformSecurity_IsDirty = DirtyBitState;
            m_IsRejectAttachOnAuthFailure_IsDirty = DirtyBitState;
        }

        #endregion DirtyBits

        #region constructors
        public ConfigureEmergencyAttachRequestResponse(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        #endregion constructors

        public enum ExtendedServiceRequestResponseEnum
        {
            ExtendedServiceRequestResponse_DefaultSignaling = 0,
            ExtendedServiceRequestResponse_NoResponse = 1,
            ExtendedServiceRequestResponse_ServiceReject = 2
        }
        #region public methods
        /// <summary>
        /// Failures in the handle lookup or in either instrument call are rethrown wrapped in
        /// DLSException.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            try
            {
                eAirAccessAPI eAA = (eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
                DLSMain.InstrumentAPITrace("ConfigureEmergencyAttachRequestResponse");
                
                // Either flag sends both values, because the instrument takes them as a pair.
                // Setting only PerformSecurity=true still resends the stored
                // PerformNASAuthentication.
                if (m_IsPerformNASAuthentication_IsDirty || m_IsPerformSecurity_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("ConfigureEmergencyAttachRequestResponse commit PerformNASAuthentication: {0}; PerformSecurity{1}", m_PerformNASAuthentication, m_PerformSecurity);
                    // Flags are cleared before the call. If that call throws, a later Commit does
                    // not resend the value unless its property is set again.
                    m_IsPerformNASAuthentication_IsDirty = false;
                    m_IsPerformSecurity_IsDirty = false;
                    eAA.CoreNetwork.MME[0].ConfigPerformNASAuthSecurity4EmgAttach(m_PerformNASAuthentication, m_PerformSecurity);
                }

                if (m_IsRejectAttachOnAuthFailure_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("ConfigureEmergencyAttachRequestResponse commit RejectAttachOnAuthFailure: {0}", m_RejectAttachOnAuthFailure);
                    m_IsRejectAttachOnAuthFailure_IsDirty = false;
                    eAA.CoreNetwork.MME[0].ConfigRejEmgAttach4NASAuthFail(m_RejectAttachOnAuthFailure);
                }
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Sets all three properties through their setters, which raises every flag. Both
        /// instrument calls are therefore always made, even when the values are unchanged.
        /// </summary>
        public DLSResultEnum Commit(bool bPerformNASAuthentication, bool bPerformSecurity,
            bool bRejectAttachOnAuthFailure)
        {
            this.PerformNASAuthentication = bPerformNASAuthentication;
            this.PerformSecurity = bPerformSecurity;
            this.RejectAttachOnAuthFailure = bRejectAttachOnAuthFailure;
            return Commit();
        }
        #endregion public methods
    }
}
