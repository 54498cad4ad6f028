/*
 * Holds a reference position (latitude, longitude, altitude) and an acquisition-assistance flag,
 * and sends them to the GNSS simulator instrument when Commit is called. All four setters raise
 * one shared dirty flag. The constructor zeroes the values and clears that flag, so the instrument
 * is left alone until a property has been assigned. Commit gets the simulator handle from the
 * platform, applies the assistance flag, passes the location to InitAssistanceData, and then
 * clears the flag. The four-argument Commit assigns all four properties and then delegates to the
 * plain Commit.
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
                public class ConfigureGPSAssistanceData : BaseConfigurationStep
                {
                    /// <summary>
                    /// Used only by Commit to look up the simulator handle. It is excluded from
                    /// runtime serialization.
                    /// </summary>
                    [NonSerialized]
                    internal DLSMain DLSRef;

                    private double m_RefLatitude;
                    public double RefLatitude
                    {
                        get
                        {
                            return m_RefLatitude;
                        }
                        set
                        {
                            // Any assignment marks the step dirty, even one that repeats the
                            // current value, so the next Commit sends all four values again.
                            GnssLocationValues_IsDirty = true;
                            m_RefLatitude = value;
                        }
                    }

                    private double m_RefLongitude;
                    public double RefLongitude
                    {
                        get
                        {
                            return m_RefLongitude;
                        }
                        set
                        {
                            GnssLocationValues_IsDirty = true;
                            m_RefLongitude = value;
                        }
                    }

                    private double m_RefAltitude;
                    public double RefAltitude
                    {
                        get
                        {
                            return m_RefAltitude;
                        }
                        set
                        {
                            GnssLocationValues_IsDirty = true;
                            m_RefAltitude = value;
                        }
                    }

                    private bool m_AdvanceAcquisitionAssistance;
                    public bool AdvanceAcquisitionAssistance
                    {
                        get
                        {
                            return m_AdvanceAcquisitionAssistance;
                        }
                        set
                        {
                            GnssLocationValues_IsDirty = true;
                            m_AdvanceAcquisitionAssistance = value;
                        }
                    }

                    /// <summary>
                    /// One flag covers all four properties, so changing any one of them causes the
                    /// whole set to be re-sent.
                    /// </summary>
                    private Boolean GnssLocationValues_IsDirty;

                    public ConfigureGPSAssistanceData(DLSMain instance)
                    {
                        DLSRef = instance;
                        InitializeVars();
                        // Clearing the flag here means a Commit straight after construction does
                        // not touch the instrument.
                        SetDirtyBits(false);
                    }

                    protected override void InitializeVars()
                    {
                        // Writes go to the backing fields directly and skip the setters, so the
                        // defaults alone never mark the step dirty.
                        m_RefLatitude = 0.00;
                        m_RefLongitude = 0.00;
                        m_RefAltitude = 0.00;
                        m_AdvanceAcquisitionAssistance = false;
                    }

                    internal void SetDirtyBits(Boolean DirtyBitState)
                    {
                        GnssLocationValues_IsDirty = DirtyBitState;
                    }

                    public override DLSResultEnum Commit()
                    {
                        GPSSimulator GnssHandle;
                        // The error value is never actually returned. Either the try block sets
                        // success, or the catch throws.
                        DLSResultEnum result = DLSResultEnum.DLS_ERROR;
                        try
                        {
                            // When nothing has changed, no instrument call is made and success is
                            // still returned.
                            if (GnssLocationValues_IsDirty == true)
                            {
                                // The trace records only the three coordinates, not the assistance
                                // flag.
                                DLSMain.InstrumentAPITrace("GNSS.SetLocation", m_RefLatitude, m_RefLongitude, m_RefAltitude);
                                GnssHandle = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                                GnssHandle.AdvanceAcquisitionAssistance = m_AdvanceAcquisitionAssistance;
                                GnssHandle.InitAssistanceData(m_RefLatitude, m_RefLongitude, m_RefAltitude, 5.00);
                                // The flag is cleared only after both instrument calls return. If
                                // either call throws, the step stays dirty and a later Commit
                                // tries again.
                                GnssLocationValues_IsDirty = false;
                            }
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                        catch (Exception e)
                        {
                            // Every failure, including a handle that cannot be cast to
                            // GPSSimulator, is wrapped in a DLSException that keeps the original
                            // as its inner exception.
                            throw new DLSException("GNSS Engine ConfigureGPSAssistanceData Failed. Error: " + e.Message, e);

                        }
                        return (result);
                    }
                    /// <summary>
                    /// This overload assigns through the property setters, so the flag is always
                    /// raised and the values are always sent.
                    /// </summary>
                    public DLSResultEnum Commit(double Latitude, double Longitude, double Altitude, bool AdvanceAcquisitionAssistance)
                    {
                        RefLatitude = Latitude;
                        RefLongitude = Longitude;
                        RefAltitude = Altitude;
                        // The parameter has the same name as the property, so "this." is needed to
                        // reach the property.
                        this.AdvanceAcquisitionAssistance = AdvanceAcquisitionAssistance;
                        return (Commit());
                    }
                }
            }
        }
    }
}
