/*
 * Holds one static session binding setting for the core network and pushes it to the network
 * emulator's first PGW on Commit. The value is kept locally with a dirty flag. The constructor
 * sets the value to 1 and marks it dirty, the SessionBinding setter marks it dirty again, and
 * Commit writes it only while it is dirty and clears the flag after the write. Commit(Int32) sets
 * the value and commits it in one call.
 */
using System;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// Contains methods for static session binding configuration
    /// </summary>
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    Serializable
    ]
    public class ConfigureStaticSessionBinding : BaseConfigurationStep
    {
        //Reference to the Core network
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;

        /// <summary>
        /// Stored as given; the setter does no range check, so any int reaches the instrument on
        /// the next Commit.
        /// </summary>
        private int m_sessionbinding;
        private bool m_sessionbind_IsDirty;

        #region Constructor
        public ConfigureStaticSessionBinding(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }
        #endregion

        #region Properties
        [
        System.ComponentModel.Description("Sets the Session binidng: 0[Takes the IP Address change] or 1."),
        System.ComponentModel.Category("Configuration Session binding to set Different IP Address to selected APN")
        ]
        public int SessionBinding
        {
            get
            {
                return m_sessionbinding;
            }
            set
            {
                m_sessionbinding = value;
                // Any assignment, even of the current value, makes the next Commit write to the
                // instrument.
                m_sessionbind_IsDirty = true;
            }
        }
        #endregion

        #region Methods

        protected override void InitializeVars()
        {
            m_sessionbinding = 1;
            // Because the flag is set here, the first Commit after construction sends the default
            // of 1 even if SessionBinding was never assigned.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Sets/ ReSet Dirty bit for the whole ConfigureStaticSessionBinding
        /// </summary>
        /// <param name="DirtyBitState">Sets/ Resets the IsDirty Bit </param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_sessionbind_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// The instrument lookup runs before the try, so a failure there propagates as it is rather
        /// than as a DLSException.
        /// </summary>
        public override DLSResultEnum Commit()
        {

            //Reference to the Selected Platform
            eAirAccessAPI oEA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)
                                                      coreNetworkRef.DLSRef.SelectedPlaform.Instruments
                                                      [DevelopmentLibraryServices.DLSMain.SupportedInstruments.
                                                      INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DevelopmentLibraryServices.DLSResultEnum eResult = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_sessionbind_IsDirty)
                {
                    //Trace the output
                    DevelopmentLibraryServices.DLSLogging.Trace("eAA.CoreNetwork.ConfigureStaticSessionBinding", m_sessionbinding);
                    oEA.CoreNetwork.PGW[0].ConfigureStaticSessionBinding = m_sessionbinding;
                    // The flag is cleared only after the write returns; if the write throws, it
                    // stays true and the next Commit tries again.
                    m_sessionbind_IsDirty = false;
                }
                // A Commit with nothing dirty also returns DLS_SUCCESS, without touching the
                // instrument.
                eResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return (eResult);
        }

        /// <summary>
        /// Commits All the settings made for ConfigureStaticSessionBinding
        /// </summary>
        /// <returns>DLS_SUCCESS or DLS_ERROR status</returns>
        public DLSResultEnum Commit(Int32 SessionBinding)
        {
            // Assigning through the property marks the value dirty, so this overload always
            // writes, even when the value has not changed.
            this.SessionBinding = SessionBinding;
            return (Commit());
        }
        #endregion
    }// Ends ConfigureStaticSessionBinding
}// Ends DevelopmentLibraryServices.SS.CoreNetwork
