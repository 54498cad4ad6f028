/*
 * Sends a PDN disconnect to the network emulator for one PDN on the first packet gateway, choosing
 * between a plain disconnect and one that carries an ESM cause code. The step keeps the PDN
 * reference given at construction. When Invoke runs, it walks from that reference to the selected
 * platform's emulator instrument. InitiatePDNDisconnect exposes the same behaviour to COM and
 * designers, while the base class is hidden from them.
 */
namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    using System;
    using System.ComponentModel;

    using eAirAccess.API;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Action Step to Disconnect from PDN.
    /// </summary>
    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class DisconnectFromPDN : BaseActionStep
    {                
        /// <summary>
        /// Set the Reason Code for Disconnect.
        /// If set to 36 (Regular Deactivate), this means there is no reason to pass UE.
        /// </summary>
        [Category("Conditions"), Description("ESM Cause Code, Relative to DUT")]
        public byte ESMCauseCode
        {
            get
            {
                return m_esmCauseCode;
            }
            set
            {
                m_esmCauseCode = value;
            }
        }

        protected override void InitializeVars()
        {
        }


        /// <summary>
        /// The field initializer runs before the constructor body, so the default cause 36 is
        /// already in place when InitializeVars is called.
        /// </summary>
        private byte m_esmCauseCode = 36;

        #region Constructor

        /// <summary>
        /// Not serialized: after deserialization this is null, and Invoke then fails with a
        /// DLSException.
        /// </summary>
        [NonSerialized]
        internal PDN PDNRef;


        /// <summary>
        /// DisconnectFromPDN Constructor
        /// </summary>
        /// <param name="instance">PDN Reference</param>
        public DisconnectFromPDN(PDN instance)
        {
            PDNRef = instance;
            InitializeVars();
        }

        #endregion
        
        #region "Generic Functions"

        public override DLSResultEnum Invoke()
        {
            DLSResultEnum l_result = DLSResultEnum.DLS_ERROR;

            try
            {
                // Any failure along this chain, such as the emulator missing from the platform's
                // instrument table or being of another type, is caught below.
                eAirAccessAPI sClient = ((Instruments.CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex + "].Disconnect");
                
                // Cause 36 takes the plain Disconnect call, while any other value, e.g. 26, goes
                // out as DisconnectWithESM(26); the gateway is always index 0.
                if (m_esmCauseCode == 36)
                    sClient.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].Disconnect();
                else
                    sClient.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DisconnectWithESM(m_esmCauseCode);

                l_result = DLSResultEnum.DLS_SUCCESS;

            }
            catch (Exception e)
            {
                // Only the inner message is kept in the new exception's text.
                throw new DLSException("Error occurred during DisconnectFromPDN.Invoke() " + e.Message);
            }

            return l_result;
        }

        #endregion
    }

    /// <summary>
    /// Action Step to Disconnect from PDN.
    /// </summary>
    [Serializable,ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ComVisible(true)]
    public class InitiatePDNDisconnect : DisconnectFromPDN
    {
        /// <summary>
        /// InitiatePDNDisconnect Constructor
        /// </summary>
        /// <param name="instance">PDN Reference</param>
        public InitiatePDNDisconnect(PDN instance)
            : base(instance)
        {
            this.PDNRef = instance;
        }

    }
}
