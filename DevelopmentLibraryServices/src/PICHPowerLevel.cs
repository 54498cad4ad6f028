/*
 * Stores eight CDMA forward channel gains for BTS 1 of BSC 1 and sends them together on Commit.
 * Only the PICH gain can be changed from outside. The Sync, PCH, QPCH, FCH minimum, maximum and
 * initial, and SCH0 gains keep the values InitializeVars sets. Changing PICHGain raises the dirty
 * flag, and Commit then traces all values and writes them in one SetChannelGains call. It uses the
 * SR3452 handle on the Q-series platform and the E2010 wrapper otherwise.
 */
using System;
using eAirAccess.API;
using E2010ManagerClass;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace C2K
        {
            namespace BSC
            {
                namespace BTS
                {

                    #region public class PICHPowerLevel
                    /// <summary>
                    /// Configure the PICH Power Level
                    /// </summary>
                    [Serializable]
                    [ClassInterface(ClassInterfaceType.AutoDual)]
                    public class PICHPowerLevel : BaseConfigurationStep
                    {
                        private double m_PichGain;       ///< Used to store the PICH Gain
                        private double m_SyncGain;       ///< Used to store the Sync Gain
                        private double m_PCHGain;        ///< Used to store the PCH Gain
                        /// <summary>
                        /// An int, unlike the other gains, and passed to SetChannelGains as an
                        /// integer.
                        /// </summary>
                        private int m_QPCHGain;         ///< Used to store the QPCH Gain
                        private double m_MaxFCHGain;     ///< Used to store the FCH Max Gain
                        private double m_MinFCHGain;     ///< Used to store the FCH Min Gain
                        private double m_InitialFCHGain; ///< Used to store the FCH Initial Gain
                        private double m_SCH0Gain;       ///< Used to store the SCH0 Gain
                        /// <summary>
                        /// The only dirty flag; because only PICHGain sets it, the other gains are
                        /// resent only together with a PICH change.
                        /// </summary>
                        private bool m_PichGain_IsDirty;

                        /// <summary>
                        /// Not serialized, so a deserialized copy holds null here; Commit
                        /// dereferences it while tracing inside the try, and the failure surfaces
                        /// as the wrapped exception.
                        /// </summary>
                        [NonSerialized]
                        private BTS BTSRef = null;

                        /// Access property for the PIC Gain variable
                        public double PICHGain
                        {
                            get { return m_PichGain; }
                            // Assigning any value, even the current one, marks the gains for
                            // sending.
                            set { m_PichGain = value; m_PichGain_IsDirty = true; }
                        }

                        /// <summary>
                        /// Initialize variables, called on "Prep Device" or instantiation
                        /// </summary>
                        public PICHPowerLevel(BTS instance)
                        {
                            BTSRef = instance;
                            InitializeVars();
                        }

                        /// <summary>
                        /// Initialize variables to a know state
                        /// </summary>
                        protected override void InitializeVars()
                        {
                            // Defaults for all eight gains. No setter exists for the other seven,
                            // so Commit always sends these fixed values alongside the PICH gain.
                            m_PichGain = -7;
                            m_SyncGain = -13;
                            m_PCHGain = -11;
                            m_QPCHGain = 0;
                            m_MinFCHGain = -63;
                            m_MaxFCHGain = -7;
                            m_InitialFCHGain = -15;
                            m_SCH0Gain = -15;
                            // Cleared, so a new or re-initialized instance sends nothing until
                            // PICHGain is assigned.
                            m_PichGain_IsDirty = false;
                        }

                        /// <summary>
                        /// Commit all configuration request for the PICH power level
                        /// </summary>
                        public override DLSResultEnum Commit()
                        {
                            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
                            try
                            {
                                if (m_PichGain_IsDirty == true)
                                {
                                    // Cleared before the send, so if SetChannelGains throws, the
                                    // next Commit does not retry unless PICHGain is set again.
                                    m_PichGain_IsDirty = false;

                                    DLSMain.InstrumentAPITrace("PICH gain configured " + m_PichGain); // acetrace
                                    DLSMain.InstrumentAPITrace("pichgain " + m_PichGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_SyncGain " + m_SyncGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_PCHGain " + m_PCHGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_QPCHGain " + m_QPCHGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_MaxFCHGain " + m_MaxFCHGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_MinFCHGain " + m_MinFCHGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_InitialFCHGain " + m_InitialFCHGain); // acetrace
                                    DLSMain.InstrumentAPITrace("m_SCH0Gain " + m_SCH0Gain); // acetrace
                                    // BSCIndex is only traced; the instrument calls below always
                                    // address BSC[1].BTS[1].
                                    DLSMain.InstrumentAPITrace("BTSRef " + BTSRef.BSCRef.BSCIndex); // acetrace
                                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == BTSRef.BSCRef.C2KRef.DLSRef.m_PlatformType)
                                    {
                                        object hndlr = BTSRef.BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                                        Miroria.AirAccessLib30.IAirAccessAPI _AirAccessAPI = (Miroria.AirAccessLib30.IAirAccessAPI)hndlr;
                                        // The argument order puts the FCH minimum before the
                                        // maximum, the reverse of the field declarations; with the
                                        // defaults that is -63, then -7.
                                        _AirAccessAPI.BSC[1].BTS[1].SetChannelGains(m_PichGain, m_SyncGain, m_PCHGain, m_QPCHGain, m_MinFCHGain, m_MaxFCHGain, m_InitialFCHGain, m_SCH0Gain);

                                    }
                                    else
                                    {
                                        CeAirAccess eAAInstr = (CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                                        eAirAccessAPI eAAObj = eAAInstr.m_eAAObj;
                                        eAAObj.CDMA.BSC[1].BTS[1].SetChannelGains(m_PichGain, m_SyncGain, m_PCHGain, m_QPCHGain, m_MinFCHGain, m_MaxFCHGain, m_InitialFCHGain, m_SCH0Gain);
                                    }
                                }
                                // Also returned when the flag was clear and nothing was sent.
                                ret = DLSResultEnum.DLS_SUCCESS;
                            }
                            catch (Exception e)
                            {
                                DLSMain.InstrumentAPITrace("DLS exception " + e.Message);
                                // The failure is traced first, then rethrown as a plain Exception
                                // with the original's full text appended, so the method never
                                // returns DLS_ERROR.
                                throw new Exception("Exception while Configuring CDMA PICH" + e);
                            }
                            return ret;
                        }

                        /// <summary>
                        /// Convience function for the test developer, can configure vars and commit to API
                        /// </summary>
                        public DLSResultEnum Commit(double PICHGain)
                        {
                            // Goes through the property, so the gains are always sent, even when
                            // the value is unchanged.
                            this.PICHGain = PICHGain;
                            return Commit();
                        }
                    }
                    #endregion

                }

            }

        }	
    }
}
