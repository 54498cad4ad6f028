using System;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The UTRAN core network settings every cell shares (WCDMA.CNDomainMgrRef, CNMobilityMgrRef,
    /// CNModeMgrRef): the cells' NAS steps write them here and Commit sends what changed through
    /// the RNC. Written from those callers; the calls mirror the GERAN NE's SetPacketDomainState
    /// and SetTimer.
    /// </summary>
    [Serializable]
    internal abstract class CNManager
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        protected CNManager(WCDMA instance)
        {
            WCDMARef = instance;
        }

        /// <summary>
        /// The RNC is looked up on every call, so each Commit reaches the instrument afresh.
        /// </summary>
        protected AirAccessHSRNCAPI GetRNC()
        {
            AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            return (AirAccessHSRNCAPI)wrap.RNC;
        }

        /// <summary>
        /// Sends only the settings written since the last successful Commit.
        /// </summary>
        internal abstract void Commit();
    }

    /// <summary>Whether the core network offers the packet switched domain.</summary>
    [Serializable]
    internal class CNDomainMgr : CNManager
    {
        /// <summary>
        /// Fields start at false and 0 with no dirty bit set, so a fresh manager's Commit sends
        /// nothing until a setter runs.
        /// </summary>
        private bool m_EnablePacketDomain;
        private bool m_EnablePacketDomain_IsDirty;

        internal CNDomainMgr(WCDMA instance) : base(instance) { }

        internal bool EnablePacketDomain
        {
            get { return m_EnablePacketDomain; }
            set
            {
                m_EnablePacketDomain = value;
                // Any write marks the setting dirty, even the same value, so the next Commit
                // resends it.
                m_EnablePacketDomain_IsDirty = true;
            }
        }

        internal override void Commit()
        {
            if (m_EnablePacketDomain_IsDirty)
            {
                AAHS_BOOL_ENABLED_DISABLED state = m_EnablePacketDomain ? AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED : AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED;
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetPacketDomainState", state);
                GetRNC().SetPacketDomainState(state);
                // The flag is cleared only after the RNC call returns. If the call throws, the
                // flag stays set and the next Commit retries.
                m_EnablePacketDomain_IsDirty = false;
            }
        }
    }

    /// <summary>The periodic location (T3212) and routing area (T3312) update timers, in minutes.</summary>
    [Serializable]
    internal class CNMobilityMgr : CNManager
    {
        private int m_LocationUpdateTimer;
        private bool m_LocationUpdateTimer_IsDirty;
        private int m_RoutingUpdateTimer;
        private bool m_RoutingUpdateTimer_IsDirty;

        internal CNMobilityMgr(WCDMA instance) : base(instance) { }

        internal int LocationUpdateTimer
        {
            get { return m_LocationUpdateTimer; }
            set
            {
                m_LocationUpdateTimer = value;
                m_LocationUpdateTimer_IsDirty = true;
            }
        }

        internal int RoutingUpdateTimer
        {
            get { return m_RoutingUpdateTimer; }
            set
            {
                m_RoutingUpdateTimer = value;
                m_RoutingUpdateTimer_IsDirty = true;
            }
        }

        internal override void Commit()
        {
            // T3212 goes before T3312. Each flag is cleared on its own, so if T3312 throws, T3212
            // is not resent.
            if (m_LocationUpdateTimer_IsDirty)
            {
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetCNTimer", AAHS_CN_TIMER_ENUM.AAHS_CN_T3212, m_LocationUpdateTimer);
                GetRNC().SetCNTimer(AAHS_CN_TIMER_ENUM.AAHS_CN_T3212, m_LocationUpdateTimer);
                m_LocationUpdateTimer_IsDirty = false;
            }
            if (m_RoutingUpdateTimer_IsDirty)
            {
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetCNTimer", AAHS_CN_TIMER_ENUM.AAHS_CN_T3312, m_RoutingUpdateTimer);
                GetRNC().SetCNTimer(AAHS_CN_TIMER_ENUM.AAHS_CN_T3312, m_RoutingUpdateTimer);
                m_RoutingUpdateTimer_IsDirty = false;
            }
        }
    }

    /// <summary>The network mode of operation: 0 is mode I (combined attach), 1 is mode II.</summary>
    [Serializable]
    internal class CNModeMgr : CNManager
    {
        private int m_NetworkMode;
        private bool m_NetworkMode_IsDirty;

        internal CNModeMgr(WCDMA instance) : base(instance) { }

        internal int NetworkMode
        {
            get { return m_NetworkMode; }
            set
            {
                m_NetworkMode = value;
                m_NetworkMode_IsDirty = true;
            }
        }

        internal override void Commit()
        {
            if (m_NetworkMode_IsDirty)
            {
                // The int is passed unchecked, so values other than 0 and 1 reach the RNC as they
                // stand.
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetNetworkOperationMode", m_NetworkMode);
                GetRNC().SetNetworkOperationMode(m_NetworkMode);
                m_NetworkMode_IsDirty = false;
            }
        }
    }
}
