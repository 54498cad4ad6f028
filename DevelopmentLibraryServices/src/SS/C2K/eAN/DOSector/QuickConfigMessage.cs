/*
 * Writes three other-RAT fields of one DO sector's QuickConfig overhead message to the network
 * emulator. The property setters store values and raise one shared dirty flag. Commit acts only
 * while that flag is set: it reads the message from the sector chosen by the parent access
 * network's index and the sector's own index, sets the three fields, and writes the message back.
 * The 8100 Q-series goes through the SR3452 handle, and every other platform goes through the
 * E2010 eAirAccess object. The overloads assign properties and then call Commit, and
 * ConfigureQuickConfigMessage exposes the same behaviour as a browsable, COM-visible type.
 */
using System;
using System.Runtime.InteropServices;

using eAirAccess.API;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.C2K.eAN;



namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
    /// <summary>
    /// Adds nothing beyond the base constructor. Its attributes make it browsable and COM-visible
    /// with an AutoDual interface, while the base type below is hidden from editors.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureQuickConfigMessage : QuickConfigMessage
    {
        public ConfigureQuickConfigMessage(DOSector instance)
            : base(instance)
        {
        }
    }
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class QuickConfigMessage : BaseConfigurationStep
    {
        #region Internal Member
        /// <summary>
        /// Through eANRef.C2KRef.DLSRef this gives Commit the platform type and instrument handles,
        /// and it also supplies the two indexes. It is marked NonSerialized, so only the field
        /// values are serialized.
        /// </summary>
        [NonSerialized]
        private DOSector DOSectorRef;
        #endregion //Internal Member


        #region Public Member
        /// <summary>
        /// All three setters raise the same flag, so a change to any one field makes Commit rewrite
        /// all three. Assigning an unchanged value still marks the message dirty, and no range is
        /// checked here.
        /// </summary>
        public int OtherRATAvailable
        {
            get { return m_OtherRATAvailable; }
            set
            {
                m_OtherRATAvailable = value;
                m_OtherRATParameters_IsDirty = true;
            }
        }

        public int OtherRATTxCycle
        {
            get { return m_OtherRATTxCycle; }
            set
            {
                m_OtherRATTxCycle = value;
                m_OtherRATParameters_IsDirty = true;
            }
        }

        public int OtherRATSignature
        {
            get { return m_OtherRATSignature; }
            set
            {
                m_OtherRATSignature = value;
                m_OtherRATParameters_IsDirty = true;
            }
        }
        #endregion //Public Member

        #region Private Member
        private int m_OtherRATAvailable;
        private int m_OtherRATTxCycle;
        private int m_OtherRATSignature;
        private bool m_OtherRATParameters_IsDirty;
        #endregion //Private Member

        public QuickConfigMessage(DOSector instance)
        {
            DOSectorRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_OtherRATAvailable = 0;
            // The transmit cycle defaults to 2 and the other two fields to 0.
            m_OtherRATTxCycle = 2;
            m_OtherRATSignature = 0;
            // Marked dirty from the start, so the first Commit always writes the message even when
            // nothing was set.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Passing false makes the next Commit skip the instrument write until a property is set
        /// again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_OtherRATParameters_IsDirty = DirtyBitState;

        }
        public override DLSResultEnum Commit()
        {
            DLSResultEnum b_Result = DLSResultEnum.DLS_ERROR;
            try
            {
                // When the flag is clear, nothing is sent and Commit still returns DLS_SUCCESS.
                if (m_OtherRATParameters_IsDirty == true)
                {
                    // The flag is cleared before the instrument calls, so a failed write is not
                    // retried on the next Commit unless a property changes.
                    m_OtherRATParameters_IsDirty = false;
                    object eAAObject;
                    CDMAMessage msg;
                    
                    // The platform type decides which instrument and which interop path carry the
                    // message. Both branches do the same read, set and write sequence.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DOSectorRef.eANRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        eAAObject = DOSectorRef.eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        // Reads the current QuickConfig message first so that SetField changes one
                        // field and the rest of the message is written back as it was.
                        msg = ((IAADOSector)((IAADOSectorCollection)((IAN)((IANCollection)((IAirAccessAPI)eAAObject).AN)[(DOSectorRef.eANRef.eANIndex + 1)]).DOSector)[(DOSectorRef.DOSectorIndex + 1)]).GetOverheadMessage(AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig);
                        msg.SetField(this.m_OtherRATAvailable, "OtherRATAvailable", 1, 1, 1, 1);
                        msg.SetField(this.m_OtherRATTxCycle, "OtherRATTxCycle", 1, 1, 1, 1);
                        msg.SetField(this.m_OtherRATSignature, "OtherRATSignature", 1, 1, 1, 1);
                        // Only OtherRATAvailable is traced, not the other two fields. For example,
                        // eANIndex 0 and DOSectorIndex 2 trace as eAN[1].DOSector[3].
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (DOSectorRef.DOSectorIndex + 1) + "].OtherRATAvailable",
                            this.m_OtherRATAvailable);
                        ((IAADOSector)((IAADOSectorCollection)((IAN)((IANCollection)((IAirAccessAPI)eAAObject).AN)[(DOSectorRef.eANRef.eANIndex + 1)]).DOSector)[(DOSectorRef.DOSectorIndex + 1)]).SetOverheadMessage(AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig, msg);
                    }
                    else
                    {
                        eAirAccessAPI eAA = ((CeAirAccess)DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        // Both the access network and sector collections are one-based, hence the
                        // added 1 on each index.
                        msg = ((IAADOSector)((IAADOSectorCollection)((IAN)eAA.CDMA.eAN[(DOSectorRef.eANRef.eANIndex + 1)]).DOSector)[(DOSectorRef.DOSectorIndex + 1)]).GetOverheadMessage(Miroria.AirAccessLib30.AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig);
                        msg.SetField(this.m_OtherRATAvailable, "OtherRATAvailable",1,1,1,1);
                        msg.SetField(this.m_OtherRATTxCycle, "OtherRATTxCycle",1,1,1,1);
                        msg.SetField(this.m_OtherRATSignature, "OtherRATSignature",1,1,1,1);
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" +(DOSectorRef.DOSectorIndex+1)+ "].OtherRATAvailable",
                            this.m_OtherRATAvailable);
                        ((IAADOSector)((IAADOSectorCollection)((IAN)eAA.CDMA.eAN[(DOSectorRef.eANRef.eANIndex + 1)]).DOSector)[(DOSectorRef.DOSectorIndex + 1)]).SetOverheadMessage(Miroria.AirAccessLib30.AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig, msg);

                    }
                }
                // Success covers both a completed write and a skipped one. Instrument failures
                // reach the caller only as exceptions from the catch below.
                b_Result = DLSResultEnum.DLS_SUCCESS;

            }

            catch (Exception e)
            {
                // The inner exception is joined into the message text, so its type is lost to
                // callers.
                throw new Exception("Exception while Configuring EVDO QuickConfigMessage Message" + e);
            }
            return b_Result;
        }

        /// <summary>
        /// Assigning through the property raises the dirty flag, so this overload always writes.
        /// For example, Commit(1) on a fresh object sends 1, 2 and 0, because the other two fields
        /// keep their current values.
        /// </summary>
        public DLSResultEnum Commit(int OtherRATAvailable)
        {
            this.OtherRATAvailable = OtherRATAvailable;
            return Commit();
        }

        /// <summary>
        /// Sets all three fields before the single Commit call, so they reach the instrument in one
        /// message write.
        /// </summary>
        public DLSResultEnum Commit(int OtherRATAvailable, int OtherRATTxCycle, int OtherRATSignature)
        {
            this.OtherRATAvailable = OtherRATAvailable;
            this.OtherRATTxCycle = OtherRATTxCycle;
            this.OtherRATSignature = OtherRATSignature;
            return Commit();

        }
    }
}
