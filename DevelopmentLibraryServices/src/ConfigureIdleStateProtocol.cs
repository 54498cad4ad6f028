/*
 * Collects the enhanced idle state protocol settings for EVDO personality 1 and sends them to a
 * network emulator in one call. The settings are the protocol subtype, small slot cycle
 * permission, three slot cycles, two wake counts and an access hashing class mask. The setters
 * range-check the slot cycles and wake counts and raise one shared dirty flag, and Commit sends
 * only when that flag is set. Commit builds two parallel seven-entry arrays of attribute names and
 * string values and passes them, with the subtype, to the SR3452 handle on the Q-series platform
 * or to the E2010 wrapper otherwise.
 */
using System;
using E2010ManagerClass;
using eAirAccess.API;
using Miroria.AirAccessLib30;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace C2K
        {
            namespace eAN
            {

                /// <summary>
                /// Configure Enhanced Idle State Protocols
                /// </summary>
                [Serializable]
                [ClassInterface(ClassInterfaceType.AutoDual)]
                public class ConfigureIdleStateProtocol : BaseConfigurationStep
                {
                    /// <summary>
                    /// Not serialized, so a deserialized copy holds null here, and Commit
                    /// dereferences it to reach the platform.
                    /// </summary>
                    [NonSerialized]
                    private eAN eANRef = null;

                    /// <summary>
                    /// One flag covers every setting, so changing any single property causes the
                    /// subtype and all seven attributes to be sent together.
                    /// </summary>
                    bool ConfigureIdleStateProtocol_IsDirty = false;

                    //setter/getter variables.
                    /// AAIdleStateProtocolEnum (DefaultIdleState=22, EnhancedIdleState)
                    private AAIdleStateProtocolEnum idleStateProtocol = AAIdleStateProtocolEnum.AAProtocolSubtype_DefaultIdleState;
                    public AAIdleStateProtocolEnum IdleStateProtocol
                    {
                        get { return idleStateProtocol; }
                        set
                        {
                            idleStateProtocol = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    /// <summary>
                    /// The SlotCycle setters read this at assignment time, so it must be set before
                    /// the slot cycles; setting it back to false later does not recheck a stored
                    /// value of 5.
                    /// </summary>
                    bool smallSlotCycleAllowed = false;
                    public bool SmallSlotCycleAllowed
                    {
                        get { return smallSlotCycleAllowed; }
                        set
                        {
                            smallSlotCycleAllowed = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    /// <summary>
                    /// The initializer bypasses the setter, so the default 9 is not range-checked;
                    /// it lies inside both ranges.
                    /// </summary>
                    int slotCycle1 = 9;
                    public int SlotCycle1
                    {
                        get { return slotCycle1; }
                        set
                        {
                            // The lower bound is 6, or 5 when small slot cycles are allowed, and
                            // the upper bound is 12 either way. This setter does not compare
                            // against SlotCycle2, so raising SlotCycle1 above an already stored
                            // SlotCycle2 is accepted.
                            if (!SmallSlotCycleAllowed)
                            {
                                if (value < 6 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle1 Attribute Value Number [ range 6-12 ] ");
                                }
                            }
                            else
                            {
                                if (value < 5 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle1 Attribute Value Number [ range 5-12 ] ");
                                }
                            }

                            slotCycle1 = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    int slotCycle2 = 9;
                    public int SlotCycle2
                    {
                        get { return slotCycle2; }
                        set
                        {
                            if (!SmallSlotCycleAllowed)
                            {
                                // The value must also be no smaller than the stored slotCycle1;
                                // equal values pass because only value < slotCycle1 is rejected.
                                // With all cycles at 9, setting 8 throws, while 9 or 12 succeeds.
                                if (value < slotCycle1 || value < 6 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle2 Attribute Value Number [ range 6-12 and > SlotCycle1] ");
                                }
                            }
                            else
                            {
                                if (value < slotCycle1 || value < 5 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle2 Attribute Value Number [ range 5-12 and > SlotCycle1] ");
                                }
                            }
                            slotCycle2 = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    int slotCycle3 = 9;
                    public int SlotCycle3
                    {
                        get { return slotCycle3; }
                        set
                        {
                            if (!SmallSlotCycleAllowed)
                            {
                                // Same rule against slotCycle2, so to lower all three cycles, set
                                // SlotCycle1, then SlotCycle2, then SlotCycle3; for example 6, 7,
                                // 8 from the defaults of 9. Setting SlotCycle3 to 8 first would
                                // throw, since 8 < 9.
                                if (value < slotCycle2 || value < 6 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle3 Attribute Value Number [ range 6-12 and > SlotCycle2] ");
                                }
                            }
                            else
                            {
                                if (value < slotCycle2 || value < 5 || value > 12)
                                {
                                    throw new Exception("Invalid SlotCycle3 Attribute Value Number [ range 5-12 and > SlotCycle2] ");
                                }
                            }

                            slotCycle3 = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    int wakeCount1 = 0;
                    public int WakeCount1
                    {
                        get { return wakeCount1; }
                        set
                        {
                            // Range is 0 to 15 inclusive; an out-of-range value throws before
                            // assignment, leaving the stored value and dirty flag unchanged.
                            if (value < 0 || value > 15)
                            {
                                throw new Exception("Invalid WakeCount1 Attribute Value Number [ range 0-15 ] ");
                            }
                            wakeCount1 = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    int wakeCount2 = 0;
                    public int WakeCount2
                    {
                        get { return wakeCount2; }
                        set
                        {
                            if (value < 0 || value > 15)
                            {
                                throw new Exception("Invalid WakeCount2 Attribute Value Number [ range 0-15 ] ");
                            }

                            wakeCount2 = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    /// <summary>
                    /// No range check: any ushort from 0 to 65535 is accepted and sent as its
                    /// decimal text.
                    /// </summary>
                    ushort accessHashingClassMask = 0;
                    public ushort AccessHashingClassMask
                    {
                        get { return accessHashingClassMask; }
                        set
                        {
                            accessHashingClassMask = value;
                            ConfigureIdleStateProtocol_IsDirty = true;
                        }
                    }

                    /// Idle State Protocol Enumerations
                    public enum AAIdleStateProtocolEnum
                    {
                        /// <summary>
                        /// The explicit 22 fixes the first value; EnhancedIdleState follows
                        /// implicitly as 23.
                        /// </summary>
                        AAProtocolSubtype_DefaultIdleState = 22, ///< Default Idle State
                        AAProtocolSubtype_EnhancedIdleState, ///< Enhanced Idle State
                    }

                    public ConfigureIdleStateProtocol(eAN instance)
                    {
                        eANRef = instance;
                        InitializeVars();
                    }


                    protected override void InitializeVars()
                    {
                        // Only the dirty flag is reset; property values keep their initializers or
                        // earlier assignments, so a fresh instance commits nothing until a
                        // property is set.
                        ConfigureIdleStateProtocol_IsDirty = false;
                    }


                    /// Sets the Idle State Protocol state
                    internal void SetDirtyBits(bool DirtyBitState)
                    {
                        ConfigureIdleStateProtocol_IsDirty = DirtyBitState;
                    }


                    /// Commit the configured the  Idle State Protocol value.
                    public override DLSResultEnum Commit()
                    {
                        DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
                        try
                        {
                            string[] IdleStateProtocolAttributes = null;

                            if (ConfigureIdleStateProtocol_IsDirty == true)
                            {
                                // Cleared before the instrument call, so a later Commit does not
                                // retry a failed send unless a property is set again.
                                ConfigureIdleStateProtocol_IsDirty = false;

                                // New logic for configure idle state protocol
                                AA_IdleStateAttributeEnum[] IdleStateProtocolName = { AA_IdleStateAttributeEnum.AA_IdleState_SmallSlotCycleAllowed, AA_IdleStateAttributeEnum.AA_IdleState_SlotCycle1, 
																					AA_IdleStateAttributeEnum.AA_IdleState_SlotCycle2, AA_IdleStateAttributeEnum.AA_IdleState_SlotCycle3, AA_IdleStateAttributeEnum.AA_IdleState_WakeCount1,
                                                                                    AA_IdleStateAttributeEnum.AA_IdleState_WakeCount2, AA_IdleStateAttributeEnum.AA_IdleState_AccessHashingClassMask};

                                // DLS 5.9.1 This block added for Supporting MultiMode
                                if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == eANRef.C2KRef.DLSRef.m_PlatformType)
                                {
                                    // On the Q-series platform the settings go through the SR3452
                                    // AirAccess handle, personality index 1.
                                    object hndlr = eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                                    // Values follow IdleStateProtocolName entry for entry: the
                                    // small slot cycle flag as "1" or "0", slot cycles 1 to 3,
                                    // wake counts 1 and 2, then the mask. Reordering one array
                                    // without the other would pair values with the wrong
                                    // attributes.
                                    IdleStateProtocolAttributes = new string[] { (SmallSlotCycleAllowed) ? "1" : "0", SlotCycle1.ToString(), SlotCycle2.ToString(), SlotCycle3.ToString(), WakeCount1.ToString(), WakeCount2.ToString(), 
																						AccessHashingClassMask.ToString() };
                                    DLSMain.InstrumentAPITrace("eAA.EVDOPersonality[1].ConfigureIdleStateProtocol", IdleStateProtocol, IdleStateProtocolName, IdleStateProtocolAttributes);

                                    ((Miroria.AirAccessLib30.IAirAccessAPI)hndlr).Personality[1].ConfigureIdleStateProtocol(IdleStateProtocol, ref IdleStateProtocolName, ref IdleStateProtocolAttributes);

                                }
                                else
                                {
                                    // Every other platform builds the same two arrays and sends
                                    // them through the E2010 wrapper's CDMA EVDOPersonality[1].
                                    IdleStateProtocolAttributes = new string[] { (SmallSlotCycleAllowed) ? "1" : "0", SlotCycle1.ToString(), SlotCycle2.ToString(), SlotCycle3.ToString(), WakeCount1.ToString(), WakeCount2.ToString(), 
																						AccessHashingClassMask.ToString() };
                                    DLSMain.InstrumentAPITrace("eAA.EVDOPersonality[1].ConfigureIdleStateProtocol", IdleStateProtocol, IdleStateProtocolName, IdleStateProtocolAttributes);
                                    eAirAccessAPI eAAObj = ((CeAirAccess)eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                                    eAAObj.CDMA.EVDOPersonality[1].ConfigureIdleStateProtocol(IdleStateProtocol, ref IdleStateProtocolName, ref IdleStateProtocolAttributes);

                                }
                            }

                            // Success is also returned when nothing was dirty and no call was
                            // made.
                            ret = DLSResultEnum.DLS_SUCCESS;
                            return ret;

                        }
                        catch (Exception e)
                        {
                            // Failures are traced and rethrown as a plain Exception carrying only
                            // the original message, so this method never returns DLS_ERROR.
                            DLSMain.InstrumentAPITrace("Exception in Commit", e.Message);
                            throw new Exception("Exception in Commit" + e.Message);
                        }

                    }

                    /// Commit the configured  Idle State Protocol values.
                    public DLSResultEnum Commit(AAIdleStateProtocolEnum AAIdleStateProtocol, bool smallSlotCycleAllowed, int slotCycle1,
                        int slotCycle2, int slotCycle3, int wakeCount1, int wakeCount2, ushort accessHashingClassMask)
                    {

                        // The parameters share the field names, so "this." routes each value
                        // through its setter and validation. SmallSlotCycleAllowed is assigned
                        // before the slot cycles so that 5 is accepted when allowed. SlotCycle1 to
                        // SlotCycle3 go in sequence so each is checked against the new previous
                        // value. A range error stops the sequence partway, leaving earlier
                        // properties changed and the flag set, with nothing sent.
                        this.IdleStateProtocol = AAIdleStateProtocol;
                        this.SmallSlotCycleAllowed = smallSlotCycleAllowed;
                        this.SlotCycle1 = slotCycle1;
                        this.SlotCycle2 = slotCycle2;
                        this.SlotCycle3 = slotCycle3;
                        this.WakeCount1 = wakeCount1;
                        this.WakeCount2 = wakeCount2;
                        this.AccessHashingClassMask = accessHashingClassMask;

                        return Commit();

                    }

                }
            }
        }

    }
}
