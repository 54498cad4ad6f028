/*
 * Configuration and action steps that drive a WCDMA cell on a network emulator through the Cell
 * passed to each constructor. ConfigurePacketDomain forwards a packet-domain flag to the cell's CN
 * domain manager and has that manager commit it. InitiateRRCConnectionRelease asks the emulator's
 * RNC to move the RRC state to idle and then blocks. CustomizeAttachRequestIntegrityProtection
 * builds a five-byte parameter block and sends it to one NodeB cell only when a property has
 * changed since the last send. Each Cell reference is non-serialized, so it does not survive
 * serialization, and each overloaded Commit sets properties before calling the parameterless one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.Network;
using DevelopmentLibraryServices.SS.UMTS.NAS;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using LoggingFactory;
using Microsoft.Win32;
using PacketDotNet;
using eAirAccess.API;
using SharpPcap;
using Miroria.AirAccessLib30;
using ATSerialControl;
using eAirAccessInterfaces;
using System.Timers;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePacketDomain : BaseConfigurationStep
    {
        /// <summary>
        /// The cell must be stored before InitializeVars, because the EnablePacketDomain setter
        /// dereferences CellRef; in the other order construction would throw a
        /// NullReferenceException.
        /// </summary>
        public ConfigurePacketDomain(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// There is no backing field: reads and writes go straight to the CN domain manager, so the
        /// value is shared with every other user of that manager.
        /// </summary>
        public bool EnablePacketDomain
        {
            get
            {
                return CellRef.WCDMARef.CNDomainMgrRef.EnablePacketDomain ;
            }
            set
            {
                CellRef.WCDMARef.CNDomainMgrRef.EnablePacketDomain = value;
            }
        }

        [NonSerialized]
        private Cell CellRef = null;

        protected override void InitializeVars()
        {
            // This writes true into the domain manager at construction, before any Commit is made.
            EnablePacketDomain=true ;
        }

        /// <summary>
        /// Has no effect here; Commit always forwards to the domain manager.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }

        public override DLSResultEnum Commit()
        {
            // RE becomes DLS_SUCCESS only if the manager's Commit returns; any exception is
            // wrapped in DLSError, so callers get either DLS_SUCCESS or an exception, never a
            // returned DLS_ERROR.
            DLSResultEnum RE=DLSResultEnum .DLS_ERROR ;
            try
            {
                CellRef.WCDMARef.CNDomainMgrRef.Commit();
                RE=DLSResultEnum .DLS_SUCCESS ;
            }
            catch(Exception e)
            {
                throw new DLSError("Error in configuring packet domain state", e);
            }
            return RE;
        }

        // Overloaded Version of Commit
        public DLSResultEnum Commit(bool PacketDomainEnabled)
        {
            // The flag reaches the manager before Commit runs, so it stays set even if Commit
            // throws.
            EnablePacketDomain = PacketDomainEnabled;
            return Commit();
        }
    }
}
#region Action Step Classes

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class InitiateRRCConnectionRelease : BaseActionStep
    {
        [NonSerialized]
        internal Cell CellRef;

        public InitiateRRCConnectionRelease(Cell instance)
        {
            CellRef = instance;
        }

        // Engine level API
        public override DLSResultEnum Invoke()
        {
            try
            {
                // The emulator handle is looked up anew on every Invoke through the DLS chain; a
                // failed lookup or cast is wrapped in DLSError below.
                AAHSWrapper UmtsInstrument = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.
                    GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.
                    INSTRUMENT_SR3420_NETWORK_EMULATOR);

                AirAccessHSLib.AirAccessHSRNCAPIClass UmtsInstrumentRNC = (AirAccessHSLib.
                AirAccessHSRNCAPIClass)UmtsInstrument.RNC;
                // An already idle connection counts as failure: the step traces the reason and
                // returns DLS_ERROR without touching the state.
                if (AirAccessHSLib.AAHS_RRC_STATE_ENUM.AAHS_RRC_STATE_IDLE == UmtsInstrumentRNC.GetRRCState())
                {
                    DLSMain.InstrumentAPITrace("Action Step - Release RRC Connection:RRC state is idle");
                    DLSMain.InstrumentAPITrace("Action Step - Release RRC Connection:Failed to release RRC Connection ");
                    return DLSResultEnum.DLS_ERROR;
                }
                else
                {
                    // After requesting idle, the calling thread blocks for ten seconds, and
                    // success is returned without reading the RRC state again.
                    UmtsInstrumentRNC.SetRRCState(AirAccessHSLib.AAHS_RRC_STATE_ENUM.AAHS_RRC_STATE_IDLE);
                    // Wait for the RRC release, the requirement is explicitly to wait
                    System.Threading.Thread.Sleep(10000);
                    return DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during ReleaseRRCConnection  Invoke", ex);
            }
        }
    }
}


#endregion


#region Customization and Configuration Function Block

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizeAttachRequestIntegrityProtection : BaseConfigurationStep
    {
        /// <summary>
        /// Holds the value sent as the fourth byte of the parameter block.
        /// </summary>
        private NAS.GMMCustomizeRequestResponseEnum m_Customization;
        /// <summary>
        /// Holds the value sent as the fifth byte of the parameter block.
        /// </summary>
        private NAS.GMMCustomizeRejectCauseEnum m_RejectCause;
        /// <summary>
        /// Set by either property setter and by InitializeVars, and cleared only after a completed
        /// instrument call; assigning an unchanged value still marks it dirty.
        /// </summary>
        private bool m_AttachReqIntegrityProtection_IsDirty;

        public NAS.GMMCustomizeRequestResponseEnum Customization
        {
            get
            {
                return m_Customization;
            }
            set
            {
                m_Customization = value;
                m_AttachReqIntegrityProtection_IsDirty = true;
            }
        }

        public NAS.GMMCustomizeRejectCauseEnum Cause
        {
            get
            {
                return m_RejectCause;
            }
            set
            {
                m_RejectCause = value;
                m_AttachReqIntegrityProtection_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            // With the flag left dirty by these defaults, the first Commit always sends them.
            m_Customization = NAS.GMMCustomizeRequestResponseEnum.RSP_ACCEPT;
            m_RejectCause = NAS.GMMCustomizeRejectCauseEnum.CONGESTION;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_AttachReqIntegrityProtection_IsDirty = DirtyBitState;
        }

        [NonSerialized]
        internal Cell CellRef = null;

        public CustomizeAttachRequestIntegrityProtection(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum RE = DLSResultEnum.DLS_ERROR;

            // The indexes are read outside the try, so failures here propagate unwrapped.
            int CellIndex = CellRef.GetAACellIndex();
            int NodeBIndex = CellRef.GetAANodeBIndex();
            try
            {
                DLSMain.InstrumentAPITrace("Enter API CustomizeAttachRequestIntegrityProtection");

                AAHSWrapper UmtsInstrument = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.AirAccessHSRNCAPI UmtsInstrumentRNC = (AirAccessHSLib.AirAccessHSRNCAPI)UmtsInstrument.RNC;

                // The first three bytes are fixed, and each enum is narrowed to a single byte for
                // the last two.
                byte[] value = new byte[5];
                value[0] = 0x02; // Integrity Protection Enabled
                value[1] = 0x03; // IMSI Applicability - Always Applicable
                value[2] = 0x05; // Customization Mode
                value[3] = (byte)m_Customization;
                value[4] = (byte)m_RejectCause;

                // When nothing is dirty, no call is made, but DLS_SUCCESS is still returned.
                if (m_AttachReqIntegrityProtection_IsDirty)
                {
                    // The trace names RNC index 1 together with the same NodeB and Cell indexes
                    // used in the call below.
                    String MsgStr = "AAHS.CN.RNC[1].NodeB[" + NodeBIndex.ToString() + "].Cell[" + CellIndex.ToString() + "].SetAdversarialModeParams";
                    DLSMain.InstrumentAPITrace(MsgStr, value[0], value[1], value[2], value[3], value[4]);
                    ((UmtsInstrumentRNC.NodeB[NodeBIndex]).Cell[CellIndex]).SetAdversarialModeParams(value);
                    // Cleared only after the call returns; if it throws, the flag stays set and
                    // the next Commit sends again.
                    m_AttachReqIntegrityProtection_IsDirty = false;
                }


                RE = DLSResultEnum.DLS_SUCCESS;
            }
            catch
            {
                //API Exception
                throw new Exception("Error occurred during UMTS.Cell.CustomizeAttachRequestIntegrityProtection");
            }
            return RE;
        }
        // Overloaded version of commit
        public DLSResultEnum Commit(NAS.GMMCustomizeRequestResponseEnum Customization, NAS.GMMCustomizeRejectCauseEnum Cause)
        {
            // Going through the properties marks the step dirty, so this overload always reaches
            // the instrument.
            this.Customization = Customization;
            this.Cause = Cause;
            return Commit();
        }
    }

    /// <summary>
    /// Has the same fields and Commit as its base, but it is COM-visible with an AutoDual class
    /// interface and shown to designers and the editor, while the base is hidden.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class ConfigureAttachRequestIntegrityProtection : CustomizeAttachRequestIntegrityProtection
    {
        public ConfigureAttachRequestIntegrityProtection(Cell instance)
            : base(instance)
        {
            // The base constructor has already stored the same instance and initialized the
            // values.
            CellRef = instance;
        }
    }
}
#endregion
