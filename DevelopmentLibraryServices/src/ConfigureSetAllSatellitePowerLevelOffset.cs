/*
 * Shifts the power level of every active GPS channel, channels 1 through 24, on the simulator by
 * one offset. Assigning PowerLevelOffset raises a dirty flag, and Commit leaves the instrument
 * untouched unless that flag is set. Commit reads every channel twice. The first pass checks each
 * shifted level against the -175 to -75 range and throws before anything is written. The second
 * pass writes the shifted levels. A channel whose read level is -49 or lower counts as off and is
 * skipped in both passes. Any failure is traced and rethrown as a DLSException.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml.Schema;
using Miroria.Drivers.GPSSimulator;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace Location
        {
            namespace GNSS
            {
                public class ConfigureSetAllSatellitePowerLevelOffset : BaseConfigurationStep
                {
                    [NonSerialized]
                    internal DLSMain DLSRef;
                    /// <summary>
                    /// Offset added to each active channel's current level, together with the fixed
                    /// -130 term used in Commit.
                    /// </summary>
                    private double m_PowerLevelOffset;
                    /// <summary>
                    /// Set by the property setter and cleared by the constructor or by a successful
                    /// Commit.
                    /// </summary>
                    private bool m_PowerLevelOffset_IsDirty;
                    /// <summary>
                    /// PowerLevelOffset
                    /// </summary>
                    public double PowerLevelOffset
                    {
                        get
                        {
                            return m_PowerLevelOffset;
                        }
                        set
                        {
                            m_PowerLevelOffset_IsDirty = true;
                            m_PowerLevelOffset = value;
                        }
                    }

                    public ConfigureSetAllSatellitePowerLevelOffset(DLSMain instance)
                    {
                        DLSRef = instance;
                        InitializeVars();
                        SetDirtyBits(false);
                    }

                    protected override void InitializeVars()
                    {
                        // This resets only the value. The dirty flag is cleared separately by the
                        // constructor through SetDirtyBits.
                        m_PowerLevelOffset = 0;
                    }

                    internal void SetDirtyBits(Boolean DirtyBitState)
                    {
                        m_PowerLevelOffset_IsDirty = DirtyBitState;
                    }

                    public override DLSResultEnum Commit()
                    {
                        DLSResultEnum result = DLSResultEnum.DLS_ERROR;
                        GPSSimulator GnssHandle = null;
                        try
                        {
                            if (m_PowerLevelOffset_IsDirty == true)
                            {
                                // These outputs are reused across channels and are overwritten by
                                // every read.
                                short IsChannelActive = 0;
                                float SatPowerLevelFloat = 0;
                                double SatelliteOffsetPowerLevel = 0;
                                GnssHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                                // Every shifted level is checked before any channel is changed.
                                for (short ChannelNumber = 1; ChannelNumber < 25; ChannelNumber++)
                                {
                                    GnssHandle.GetPowerLevelByChannel(SIMGENDRVLib.VehicleType.GPS, ChannelNumber, ref SatPowerLevelFloat, ref IsChannelActive);
                                    // The new level is read level + offset - 130. For example, a
                                    // read level of -10 with an offset of 0 gives -140, which is
                                    // allowed, but an offset of 60 gives -80 and an offset of 70
                                    // gives -70, which fails the check.
                                    if (IsSatelliteOFF(SatPowerLevelFloat) == false && RangeCheckPowerLevel(SatPowerLevelFloat + m_PowerLevelOffset - 130) == false)
                                    {
                                        throw new DLSException("Power should be between -175 and -75");
                                    }
                                }
                                for (short ChannelNumber = 1; ChannelNumber < 25; ChannelNumber++)
                                {
                                    GnssHandle.GetPowerLevelByChannel(SIMGENDRVLib.VehicleType.GPS, ChannelNumber, ref SatPowerLevelFloat, ref IsChannelActive);
                                    // The second pass reads each level again, because nothing is
                                    // stored from the first pass.
                                    if (IsSatelliteOFF(SatPowerLevelFloat) == false)
                                    {
                                        // For example, a read level of -10 with an offset of 5
                                        // gives -10 + 5 - 130 = -135, which is then written.
                                        SatelliteOffsetPowerLevel = SatPowerLevelFloat + m_PowerLevelOffset - 130;
                                        if (RangeCheckPowerLevel(SatelliteOffsetPowerLevel) == true)
                                        {
                                            DLSMain.InstrumentAPITrace("GNSS.SetPowerLevelByChannel", SIMGENDRVLib.VehicleType.GPS, ChannelNumber, SatelliteOffsetPowerLevel);
                                            // The double is narrowed to float, because the driver
                                            // call takes a float level.
                                            GnssHandle.SetPowerLevelByChannel(SIMGENDRVLib.VehicleType.GPS, ChannelNumber, (float)SatelliteOffsetPowerLevel);
                                        }
                                        else
                                        {
                                            // All channels were range checked above before any
                                            // change was made.
                                            throw new DLSException("Power should be between -175 and -75");
                                        }
                                    }
                                }                               
                                // Reached only if every channel was written without error. Any
                                // exception leaves the flag set.
                                m_PowerLevelOffset_IsDirty = false;
                            }
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                        catch (Exception e)
                        {
                            // Traced before wrapping, so the failure is logged even when a range
                            // error thrown inside this method is the cause. That range error is
                            // then wrapped again.
                            DLSMain.InstrumentAPITrace("GNSS Engine Setting All Satellites Power Level offset Error");
                            throw new DLSException("GNSS Engine Setting All Satellites Power Level offset Failed: " + e.Message, e);
                        }
                        return (result);
                    }

                    /// <summary>
                    /// Sets All Satellites Power Level Offset - Same offset is applied to all satellites
                    /// </summary>
                    /// <param name="PowerLevelOffset"></param>
                    /// <returns></returns>
                    public DLSResultEnum Commit(double PowerLevelOffset)
                    {
                        // Assigned through the property so the dirty flag is raised before
                        // delegating.
                        this.PowerLevelOffset = PowerLevelOffset;                       
                        return (Commit());
                    }

                    /// <summary>
                    /// Power Level should be between -175 dBm and -75 dBm
                    /// </summary>
                    /// <param name="PowerLevel"></param>
                    /// <returns></returns>
                    internal bool RangeCheckPowerLevel(double PowerLevel)
                    {
                        // Both bounds are inclusive, so exactly -175 and exactly -75 pass.
                        if (PowerLevel < -175 || PowerLevel > -75)
                            return false;
                        return true;
                    }

                    internal bool IsSatelliteOFF(double SatOffsetPowerLevel)
                    {
                        // Compares the raw level read from the channel, before any offset. A level
                        // of exactly -49 counts as off, while -48.9 counts as on.
                        if (SatOffsetPowerLevel <= -49)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
        }
    }
}
