/*
 * Presents a single 8100 platform made of a B series and a Q series object, both built from the
 * same DLSMain at construction, plus an optional 8078 TCU kept in the inherited m_Instruments
 * table. Connect and Disconnect drive each series in turn, B before Q on connect and Q before B on
 * disconnect. While each series call runs, DLSReference's platform type and SelectedPlatform are
 * set to that series; afterwards, or on failure, they are set back to the combined type and the
 * platform saved at entry. Instrument presence lives in the nested CAvailableInstruments, whose
 * SR8078 flag routes to EnableTCU or DisableTCU on the owning platform.
 */
using System;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using System.Diagnostics;

namespace DevelopmentLibraryServices.Platforms
{
    [Serializable()]   
    public class C8100_BAndQSeries : BasePlatform
    {
        /// <summary>
        /// Stores the hard coded configuration for enabling the 8078 TCU configurations
        /// </summary>
        public enum TCUPathConfigEnum
        {
            /// <summary>
            /// Values after STANDALONE_MODE count up by one, so SR8078_LTE_DEDICATED_MODE is 1 and
            /// SR8078_CA_DT_CONFIG is 12.
            /// </summary>
            STANDALONE_MODE=0,
            SR8078_LTE_DEDICATED_MODE , 
            SR8078_LTE_COMBINED_MODE ,
            SR8068_B500C_LTE_WITHOUT_FILTER ,
            SR8078_SVDO_CONFIG_1 ,
            SR8078_SVDO_CONFIG_2 ,
            SR8078_SVDO_CONFIG_3 ,
            SR8078_SVDO_CONFIG_4 ,
            SR8078_SVDO_CONFIG_5 ,
            SR8078_SVDO_CONFIG_6 ,
            SR8078_SVDO_CONFIG_7 ,
            SR8078_SVDO_CONFIG_8 ,
            SR8078_CA_DT_CONFIG
            
        }
        
      
        
        /// <summary>
        /// To generalize TCU enabling mode for the combined platform
        /// </summary>
        public enum TCUModeEnum
        {
            /// <summary>
            /// TCU_ABSENT is 0, and TCU_8078_PRESENT follows as 1.
            /// </summary>
            TCU_ABSENT=0,
            /// <summary>
            /// SR8078 Enabled
            /// </summary>
            TCU_8078_PRESENT,
            
        }

        /// <summary>
        /// Exposure of the already known information about instruments present on the combined platform
        /// </summary>
        [Serializable()]
        public class CAvailableInstruments : CAvailableInstrumentsBase
        {
            /// <summary>
            /// The back reference is excluded from serialization and is assigned only by the
            /// constructor, so a deserialized copy holds null here.
            /// </summary>
            [NonSerialized()]
            private readonly  C8100_BAndQSeries m_platformRef = null;

            public CAvailableInstruments(int size, C8100_BAndQSeries PlatformRef)
                : base(size)
            {
                m_platformRef = PlatformRef;
            }
            public override bool this[AvailableInstrumentEnum Instrument]
            {
                get
                {
                    // The getter only reads the flag stored in the array; it does not query the
                    // platform or the instrument.
                    bool RetVal = m_IsPresentArray[(int)Instrument];
                    return RetVal;
                }
                set
                {
                    // The flag is stored before any side effect, so it keeps the new value even if
                    // the TCU call that follows throws.
                    m_IsPresentArray[(int)Instrument] = value;
                    DLSLogging.Trace("Instrument ", Instrument , "Presence:" , value );
                    DLSMain.InstrumentAPITrace("Instrument : " + Instrument + " Presence : " + value);
                    // SR8078 is the only instrument with a side effect; every other instrument
                    // just records its flag and writes the traces.
                    switch (Instrument)
                    {
                        case AvailableInstrumentEnum.SR8078:

                            // Setting true asks the platform to enable the 8078 TCU mode, while
                            // false disables the TCU and removes its entry from the platform's
                            // instrument table.
                            if (value == true)
                                m_platformRef.EnableTCU(TCUModeEnum.TCU_8078_PRESENT);
                            else
                                m_platformRef.DisableTCU(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU);

                            break;
                        default:
                            break;
                    }
                }
            }
            
        }//end CAvailableInstruments

        
        private readonly CAvailableInstruments m_AvailableInstrumentsPresent;
        /// <summary>
        /// IsInstrumentPresentEx and IsInstrumentPresent return the same object, typed as the
        /// derived class and as the base class respectively.
        /// </summary>
        public CAvailableInstruments IsInstrumentPresentEx
        {
            get { return m_AvailableInstrumentsPresent; }            
        }
        public override CAvailableInstrumentsBase IsInstrumentPresent
        {
            get { return m_AvailableInstrumentsPresent; } 
       }

        private C8100_QSeries m_QSeriesObject = null;
        private C8100_BSeries m_BSeriesObject = null;
        private DLSMain DLSReference = null;

        private String m_TestConfiguration;
        private TCUModeEnum m_TCUMode;
        private TCUPathConfigEnum m_TCUPath;

        /// <summary>
        /// Pass along of variables to the other C8100 (B,Q) Series Objects
        /// </summary>
        /// <param name="DLSRef"></param>
        public C8100_BAndQSeries(DLSMain DLSRef)
        {
            // Both series objects get the same DLSMain, and DLSReference keeps it so Connect and
            // Disconnect can switch its selected platform.
            Trace.WriteLine("B and Q Series constructor");
            m_QSeriesObject = new C8100_QSeries(DLSRef);
            m_BSeriesObject = new C8100_BSeries(DLSRef);
            DLSReference = DLSRef;
            m_Instruments = new System.Collections.Hashtable();
            // The presence array gets one slot per value of AvailableInstrumentEnum, which the
            // indexer addresses by casting the enum to int.
            int noInstrs = Enum.GetValues(typeof(AvailableInstrumentEnum)).Length;
            m_AvailableInstrumentsPresent = new CAvailableInstruments(noInstrs, this);
        }

        ~C8100_BAndQSeries()
        {
            m_QSeriesObject = null;
            m_BSeriesObject = null;
            m_Instruments = null;
        }


        public string TCUIPAddress
        {
            set
            {
                try
                {
                    // A null value is ignored without error; any other value needs a TCU entry
                    // already in m_Instruments.
                    if (value != null)
                    {
                        DLSMain.InstrumentAPITrace("Setting Platform 8078 TCU IP Address to ", value);
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                        {
                            ((C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).IPAddress = value;
                        }

                        else
                            throw new Exception("TCU object not created yet (Is TCU enabled as instrument?)");
                    }
                }
                catch (Exception e)
                {
                    // The "not created yet" exception thrown above is also caught here, so every
                    // failure reaches the caller wrapped in a DLSException.
                    throw new DLSException(e);
                }
            }
        }

        public string TestConfiguration
        {
            get { return m_TestConfiguration; }
            set
            {
                // The value is stored and traced as given, with no validation.
                m_TestConfiguration = value;
                DLSMain.InstrumentAPITrace("Setting Test Configuraiton", value);
            }
        }

        internal bool EnableTCU(TCUModeEnum Mode)
        {
            bool Result = false;

            return Result;
        }

        public bool CheckTCUPresence()
        {
            bool Result = false;

            try
            {
                // A Hashtable indexer returns null for a missing key, so a TCU is reported present
                // exactly when its key holds a non-null entry.
                if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                    Result = true;
            }
            catch (Exception excep)
            {
                throw new DLSException(excep);
            }

            return Result;
        }

        internal void DisableTCU(DLSMain.SupportedInstruments TCU)
        {
            // EnableTCU runs with TCU_ABSENT before the entry is removed, and Hashtable.Remove
            // does nothing if the key is missing, so disabling twice does not throw.
            EnableTCU(TCUModeEnum.TCU_ABSENT);
            m_Instruments.Remove(TCU);
        }

        /// <summary>
        /// <para>
        /// Connects to the 8100 and instantiates the instrument object.
        /// </para>
        /// </summary>
        /// <remarks>
        /// Uses the IP addresses and ports specified in the DLSMain constructor for the 
        /// instrument's standard and advanced APIs.
        /// </remarks>
        public override void Connect()
        {
            
            // The platform read here is the one restored after each series call, whether both
            // series succeed or either one throws.
            C8100_BAndQSeries PlatformRef = (C8100_BAndQSeries)DLSReference.SelectedPlaform;
            try
            {
                Trace.WriteLine("#### B Series Instrument connect!!");
                DLSMain.InstrumentAPITrace("#### B Series Instrument connect!!");
                // The type and selected platform are switched before the series call, so code
                // reached during that call sees the B series as the current platform.
                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                DLSReference.SelectedPlatform = m_BSeriesObject;

                // If the B series fails, the Q series is never attempted. The original exception
                // is dropped, and DLSReference is restored to the combined settings.
                m_BSeriesObject.Connect();

            }

            catch (Exception Excep)
            {
                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
                DLSReference.SelectedPlatform = PlatformRef;
                throw new DLSException("C8100_BSeries Platform Connect Error");

            }

            try
            {
                Trace.WriteLine("#### Q Series Instrument connect!!");
                DLSMain.InstrumentAPITrace("#### Q Series Instrument connect!!");

                // The Q series runs only after the B series connected without throwing, and it
                // sees itself as the selected platform.
                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                DLSReference.SelectedPlatform = m_QSeriesObject;

                m_QSeriesObject.Connect();
            

            }

            catch (Exception Excep)
            {

                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
                DLSReference.SelectedPlatform = PlatformRef;
                throw new DLSException("C8100_QSeries Platform Connect Error");

            }

            // The combined type and the saved platform are restored here after both series
            // connected; the catch blocks restore them when either series throws.
            DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
            DLSReference.SelectedPlatform = PlatformRef;

        }

        /// <summary>
        /// <para>
        /// Connect any additional instruments
        /// </para>
        /// </summary>
        public void ConnectAdditionalInstruments()
        {

            Instruments.IInstrument instr = null;
            // Every value in the table is cast to IInstrument; only C80x8TCU entries are
            // connected, and any other type is just traced.
            foreach (object instrument in m_Instruments.Values)
            {
                instr = (Instruments.IInstrument)instrument;

                if (instr is DevelopmentLibraryServices.Instruments.C80x8TCU)
                {
                    instr.Connect();
                }
                else
                {
                    // An unsupported entry is only written to the trace, and the loop moves on to
                    // the remaining entries.
                    Trace.WriteLine("Invalid instrument type : " + instr.ToString());
                }
            }

        }


        /// <summary>
        /// <para>
        /// Disonnect any additional instruments
        /// </para>
        /// </summary>
        public void DisconnectAdditionalInstruments()
        {

            Instruments.IInstrument instr = null;
            foreach (object instrument in m_Instruments.Values)
            {
                instr = (Instruments.IInstrument)instrument;

                if (instr is DevelopmentLibraryServices.Instruments.C80x8TCU)
                {
                    instr.Disconnect();
                }
                else
                {
                    Trace.WriteLine("Invalid instrument type : " + instr.ToString());
                }
            }

        }


        /// <summary>
        /// <para>
        /// Disconnects from the instrument and clears the instrument object.
        /// </para>
        /// </summary>
        public override void Disconnect()
        {
            // Disconnect runs in the reverse order of Connect, Q series first and then B series,
            // with the same switch and restore of DLSReference around each call.
            C8100_BAndQSeries PlatformRef = (C8100_BAndQSeries)DLSReference.SelectedPlaform;
            
            //disconnect Q series first and B series
            try
            {
                Trace.WriteLine("#### Q Series Instrument Disconnect!!");
                DLSMain.InstrumentAPITrace("#### Q Series Instrument Disconnect!!");

                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                DLSReference.SelectedPlatform = m_QSeriesObject;
                
                m_QSeriesObject.Disconnect();
            }

            catch (Exception Excep)
            {

                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
                DLSReference.SelectedPlatform = PlatformRef;
                // Unlike Connect, the disconnect errors carry the inner exception's text, so the
                // cause of a failed disconnect shows in the message.
                throw new DLSException("C8100_QSeries Platform DisConnect Error : " + Excep.ToString() );

            }

             try
            {
                Trace.WriteLine("#### B Series Instrument Disconnect!!");
                DLSMain.InstrumentAPITrace("#### B Series Instrument Disconnect!!");

                // The B series is disconnected only if the Q series disconnect did not throw.
                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                DLSReference.SelectedPlatform = m_BSeriesObject;

                m_BSeriesObject.Disconnect();

            }

            catch (Exception Excep)
            {
                DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
                DLSReference.SelectedPlatform = PlatformRef;
                throw new DLSException("C8100_BSeries Platform DisConnect Error : " + Excep.ToString());

            }

             // As in Connect, the combined state is restored here and in the catch blocks.
             DLSReference.m_PlatformType = DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED;
             DLSReference.SelectedPlatform = PlatformRef;
        }

        /// <summary>
        /// <para>Gets a reference to the C8100 Q Series object in 3.1</para>
        /// </summary>
        public C8100_QSeries GetQSeriesObject
        {
            // The returned Q series object is the one created in the constructor and used by
            // Connect and Disconnect.
            get { return m_QSeriesObject; }
        }

        /// <summary>
        /// <para>Gets a reference to the C8100 B Series object in 3.1</para>
        /// </summary>
        public C8100_BSeries GetBSeriesObject
        {
            // The returned B series object is the one created in the constructor, and Connect
            // drives it first.
            get { return m_BSeriesObject; }
        }

    }
}
