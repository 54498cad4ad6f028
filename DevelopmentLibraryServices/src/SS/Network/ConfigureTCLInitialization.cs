/*
 * Holds three TCL-initialization parameters for a network step, records whether any has been set,
 * and on Commit sends them to the first IMS service of the network emulator's API object only when
 * something was set. Setters mark the step dirty. InitializeVars restores the defaults and clears
 * the flag. A successful send clears it too, so repeated commits with no new assignments make no
 * instrument call. The three-argument Commit assigns every value through the setters and then
 * takes the same path.
 */
using System;
using System.Diagnostics;

namespace DevelopmentLibraryServices.SS.Network
{
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [Serializable]
    public class ConfigureTCLInitialization : BaseConfigurationStep
    {
        #region Class_Member_Declarations

        /// <summary>
        /// Not written when the step is serialized; Commit reaches the emulator instrument through
        /// this reference.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        private int                     m_CommandGenEvalTcl;
        private string                  m_Script;
        private int                     m_ServerNum;
        /// <summary>
        /// Set by every parameter setter and cleared by InitializeVars, SetDirtyBits(false) or a
        /// successful Commit.
        /// </summary>
        private bool m_Parameter_IsDirty;
        #endregion Class_Member_Declarations

        #region Parameters

        /// <summary>
        /// Default value:  CommandGenEvalTcl = -1\n
        /// </summary>
        [System.ComponentModel.Category("TCLInitialization Parameters")]
        [System.ComponentModel.Description("Default value:  CommandGenEvalTcl = -1\n")]
        public int CommandGenEvalTcl
        {
            get { return m_CommandGenEvalTcl; }
            // Each setter marks the step dirty even when the value is unchanged, so assigning the
            // current value still triggers a send on the next Commit.
            set { m_CommandGenEvalTcl = value; m_Parameter_IsDirty = true; }
        }

        /// <summary>
        /// Default value:  sScript = "" \n
        /// </summary>
        [System.ComponentModel.Category("TCLInitialization Parameters")]
         [System.ComponentModel.Description("Default value:  sScript = \"\" \n")]
        public string Script
        {
            get { return m_Script; }
            set { m_Script = value; m_Parameter_IsDirty = true; }
        }

        /// <summary>
        /// Default value:  ServerNum = 1 \n
        /// </summary>
        [System.ComponentModel.Category("TCLInitialization Parameters")]
        [System.ComponentModel.Description("Default value:  ServerNum = 1 \n")]
        public int ServerNum
        {
            get { return m_ServerNum; }
            set { m_ServerNum = value; m_Parameter_IsDirty = true; }
        }
        #endregion Parameters

        #region Class_Constructor_Destructor
        /// <summary>
        /// Constructor of Step New Instance
        /// </summary>
        /// <param name="instance">Parent Network Instance</param>
        public ConfigureTCLInitialization(Network instance)
        {
            NetworkRef = instance;
            // The defaults leave the flag false, so committing a fresh step returns success
            // without calling the instrument.
            InitializeVars();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ConfigureTCLInitialization()
        {
        }
        #endregion Class_Constructor_Destructor

        #region Class_Internal_Methods

        /// <summary>
        /// Lets code in this assembly force or skip the next send without touching the parameter
        /// values.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Parameter_IsDirty = DirtyBitState;
        }
        #endregion Class_Internal_Methods


        #region Public_Common_Methods
        /// <summary>
        /// Initialize Class Variables
        /// </summary>
        protected override void InitializeVars()
        {
            m_CommandGenEvalTcl = -1;
            m_Script = "";
            m_ServerNum = 1;
            SetDirtyBits(false);
        }

        /// <summary>
        /// Commit the Current Settings
        /// </summary>
        /// <returns>DLSResult</returns>
        public override DLSResultEnum Commit()
        {
            // This lookup and cast sit outside the try, so their failures propagate unwrapped
            // rather than as DLSException.
            eAirAccess.API.eAirAccessAPI eAAObject = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            try
            {
                // When nothing changed, no call is made, but rc still becomes DLS_SUCCESS.
                if (m_Parameter_IsDirty)
                {
                    DLSLogging.Trace("eAAObject.Network.IMSService[0].ConfigureTCLInitialization  ", CommandGenEvalTcl, Script, ServerNum);
                    eAAObject.Network.IMSService[0].ConfigureTCLInitialization(CommandGenEvalTcl, Script, ServerNum);
                    // Cleared only after the call returns; if it throws, the flag stays true and
                    // the next Commit retries the send.
                    m_Parameter_IsDirty = false;

                }
                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Failures surface as a thrown DLSException, not as a DLS_ERROR return value.
                throw new DLSException(e);
            }
            return rc;
        }


        public DLSResultEnum Commit(Int32 iCommandGenEvalTcl, String iScript, Int32 iServerNum)
        {
            // Going through the setters marks the step dirty, so this overload always sends, even
            // for Commit(-1, "", 1), which matches the defaults.
            CommandGenEvalTcl = iCommandGenEvalTcl;
            Script = iScript;
            ServerNum = iServerNum;

            return Commit();
        }
        #endregion Public_Common_Methods

    }
}
