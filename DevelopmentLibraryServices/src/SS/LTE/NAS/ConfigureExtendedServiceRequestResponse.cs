/*
 * Holds the settings for how the emulated core network's first MME answers an Extended Service
 * Request, and sends them to the network emulator instrument in one call. The constructor ties the
 * step to a NAS object and resets the defaults through InitializeVars. The properties store
 * values, and only the delay is range-checked. Commit reaches the instrument handle through NAS,
 * LTE and the DLS main object, then passes all four values together. The parameterized Commit
 * assigns through the properties first, so the same delay check applies there.
 */
using System;
using eAirAccess.API;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureExtendedServiceRequestResponse : BaseConfigurationStep
    {
        #region ExtendedServiceRequestResponseEnum
        /// <summary>
        /// Commit passes the enum value itself to the instrument call, and DefaultSignaling is the
        /// value InitializeVars restores.
        /// </summary>
        public enum ExtendedServiceRequestResponseEnum
        {
            ExtendedServiceRequestResponse_DefaultSignaling = 0,
            ExtendedServiceRequestResponse_NoResponse = 1,
            ExtendedServiceRequestResponse_ServiceReject = 2
        }
        #endregion


        /// <summary>
        /// This field is not serialized, so after deserialization it is null until set again, and
        /// Commit dereferences it on its first line.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef;
        /// <summary>
        /// To customize the response of MME for 
        /// Extended Service Request procedure to send custom EMM messages when a Extended Service Request message is received
        /// </summary>
        /// 
        ExtendedServiceRequestResponseEnum m_Customization;
        short m_RejectCause;
        int m_PRDelay;
        short m_Repetition;
        public ExtendedServiceRequestResponseEnum Customization { get { return m_Customization; } set { m_Customization = value; } }

        public short Cause
        {
            get { return m_RejectCause; }
            set
            {
                m_RejectCause = value;
            }
        }
        /// <summary>
        /// specifies the amount of time, in seconds, to delay the response to the Extended Service Request
        /// </summary>
        /// 
        public int PreResponseDelay
        {
            get
            {
                return m_PRDelay;
            }
            set
            {
                // Accepts 0 through 100 inclusive; for example 100 is stored, while 101 throws and
                // leaves the previous delay in place.
                if (value < 0 || value > 100)
                    throw new Exception("Illegal range for delay, must be between (0,100)");
                m_PRDelay = value;
            }
        }
        /// <summary>
        /// specifies the number of times the custom response will be sent
        /// </summary>
        /// 
        public short Repetition
        {
            get
            {
                return m_Repetition;
            }
            set
            {
                m_Repetition = value;
            }
        }

        protected override void InitializeVars()
        {
            m_Customization = ExtendedServiceRequestResponseEnum.ExtendedServiceRequestResponse_DefaultSignaling;
            m_PRDelay = 0;
            // Repetition starts at -1 and Cause at 0; neither setter checks its value, so whatever
            // is stored reaches the instrument call unchanged.
            m_Repetition = -1;
            m_RejectCause = 0;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        /// <summary>
        /// Internal Constructor
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureExtendedServiceRequestResponse(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        public override DLSResultEnum Commit()
        {
            try
            {
                eAirAccessAPI eAAObj = (eAirAccessAPI)NASRef.LTERef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
                // The trace records the same four values, in the same order, as the instrument
                // call below.
                DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.MME[0].CustomizeExtendedServiceRequestEvent", m_Customization, m_PRDelay, m_Repetition, m_RejectCause);
                eAAObj.CoreNetwork.MME[0].CustomizeExtendedServiceRequestEvent(m_Customization, m_PRDelay, m_Repetition, m_RejectCause);
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exp)
            {
                // Any failure is rethrown wrapped in DLSException, including a null reference or a
                // handle that does not cast to the API type, so DLS_SUCCESS is returned only after
                // the instrument call returns.
                throw new DLSException(exp);
            }
        }

        public DLSResultEnum Commit(ExtendedServiceRequestResponseEnum Customization, int PreresponseDelay, short Repetition, short RejectCause)
        {
            this.Customization = Customization;
            // The delay check runs here, so an out-of-range delay throws after Customization has
            // already changed and before Repetition, Cause or Commit are reached.
            this.PreResponseDelay = PreresponseDelay;
            this.Repetition = Repetition;
            this.Cause = RejectCause;
            return Commit();
        }
    }
}
