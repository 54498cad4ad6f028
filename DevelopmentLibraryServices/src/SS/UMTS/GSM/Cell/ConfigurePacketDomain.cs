/*
 * Step that enables or disables the GERAN packet domain on the network emulator.
 * EnablePacketDomain holds the wanted state and marks it dirty. Commit looks up the SR3420
 * instrument wrapper, and that wrapper's control application picks the route: the AAHS GERANNE API
 * directly, or the eAA GERAN API of the E2010 instrument through CalleAirAccessSetPacketDomain.
 * Either route sends the state only while dirty and clears the flag after the call succeeds.
 * Commit(bool) sets the property and commits in one call.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using AirAccessHSLib;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /*
     * The ConfigurePacketDomain class sends a command to enable or disable the packet domain.
     * */
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigurePacketDomain : BaseConfigurationStep
    {
        #region EnablePacketDomain
        bool m_PacketDomainEnable;
        bool m_PacketDomainEnable_IsDirty;
        /// <summary>
        /// Gets and sets the EnablePacketDomain to enable/disable the packet domain.
        /// </summary>
        public bool EnablePacketDomain
        {
            get
            {
                return m_PacketDomainEnable;
            }
            set
            {
                m_PacketDomainEnable = value;
                m_PacketDomainEnable_IsDirty = true;
            }
        }
        #endregion EnablePacketDomain
        /// <summary>
        /// Not serialized. After deserialization it is null, Commit's lookup fails, and the catch
        /// turns that failure into a DLSError.
        /// </summary>
        [NonSerialized]
        internal Cell BTSRef = null;

        /// <summary>
        /// Constuctor for Class
        /// </summary>
        /// <param name="instance">Cell</param>
        public ConfigurePacketDomain(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        #region Private Methods
        /// <summary>
        /// Initialization for the Class
        /// </summary>
        protected override void InitializeVars()
        {
            m_PacketDomainEnable = false;
            SetDirtyBits(true);
        }

        /// <summary>
        /// Set the Dirty bit for each propery.
        /// </summary>
        /// <param name="DirtyBitState">bool</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PacketDomainEnable_IsDirty = false;
        }
        #endregion Private Methods

        #region Execute the commands
        private void CalleAirAccessSetPacketDomain()
        {
            // The E2010 instrument is reached through the cell's GSM, UMTS and DLS parents. Any
            // failure here propagates to Commit's catch.
            eAirAccess.API.eAirAccessAPI aa = ((DevelopmentLibraryServices.Instruments.CeAirAccess)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            if (m_PacketDomainEnable)
            {
                DLSLogging.Trace("eAA.GERAN.SetPacketDomainState((AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED)");
                aa.GERAN.SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED);
            }
            else
            {
                DLSLogging.Trace("eAA.GERAN.SetPacketDomainState((AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED)");
                aa.GERAN.SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED);
            }

        }

        /// <summary>
        /// execute the command to enable or disable the
        /// packet domain
        /// </summary>
        /// <returns>enum</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum _Result = DLSResultEnum.DLS_ERROR;
            try
            {
                // If the platform returns something other than an AAHSWrapper, the cast throws and
                // Commit reports it as a DLSError.
                AAHSWrapper aahs = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // Only the AAHS and EAIRACCESS control applications send anything. Any other value
                // falls to default, returns DLS_SUCCESS and leaves the dirty flag as it was.
                switch (aahs.m_ControlApp)
                {
                    case AAHSWrapper.AAHSControlApplicationEnum.AAHS:
                        GERANNEAPI gApiNe = (GERANNEAPI)aahs.GERANNE;

                        if (m_PacketDomainEnable_IsDirty)
                        {
                            if (m_PacketDomainEnable)
                            {
                                DLSLogging.Trace("AA.GERANNE.SetPacketDomainState(AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED)");
                                gApiNe.SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED);
                            }
                            else
                            {
                                DLSLogging.Trace("AA.GERANNE.SetPacketDomainState(AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED)");
                                gApiNe.SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED);
                            }
                            // Cleared after the call. A call that throws leaves the flag set, so
                            // the next Commit sends the state again.
                            m_PacketDomainEnable_IsDirty = false;
                        }
                        break;
                    case AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS:
                        if (m_PacketDomainEnable_IsDirty)
                        {
                            CalleAirAccessSetPacketDomain();
                            // The eAA route follows the same rule: the flag is cleared only once
                            // CalleAirAccessSetPacketDomain returns.
                            m_PacketDomainEnable_IsDirty = false;
                        }
                        break;
                    default:
                        break;
                }
                _Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Every failure, including lookup and cast errors, leaves as a DLSError with the
                // original exception inside. The DLS_ERROR starting value is therefore never
                // returned.
                throw new DLSError("Error in configuring Packet Domain State ", e);
            }
            return _Result;
        }
        #endregion

        /// <param name="EnablePacketDomain"></param>
        /// <returns></returns>
        public new DLSResultEnum Commit(bool EnablePacketDomain)
        {
            // Setting through the property marks the state dirty, so this overload always sends
            // the value when the control application is AAHS or EAIRACCESS.
            this.EnablePacketDomain = EnablePacketDomain;

            return this.Commit();
        }
    }
}
