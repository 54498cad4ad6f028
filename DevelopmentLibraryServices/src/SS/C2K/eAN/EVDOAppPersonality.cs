/*
 * Holds the stream number and RAN handoff value for an EVDO application personality and sends them
 * to a network emulator on Commit. Each property setter range-checks its value and marks the
 * object dirty. Commit sends only while the object is dirty, clears the flag, and picks the
 * instrument from the platform type it reaches through the eAN's C2K and DLS references. The
 * two-argument Commit sets both properties and then runs the parameterless Commit.
 */
using System;
using System.ComponentModel;

using DevelopmentLibraryServices.Instruments;

using Miroria.AirAccessLib30;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
    [Serializable()]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EVDOAppPersonality : BaseConfigurationStep
    {
        #region "Members"

        /// <summary>
        /// Stays 0 until StreamNumber is set, and the setter stores only 1 to 3; Commit passes it
        /// as the stream argument, not as an attribute.
        /// </summary>
        private int m_StreamNumber;
        private int m_RANHandoff;

        private bool EVDOPersonality_IsDirty;

        [NonSerialized()]
        private eAN eANRef = null;
        #endregion

        #region "Constructor"

        // Constructor
        public EVDOAppPersonality(eAN instance)
        {
            eANRef = instance;
            InitializeVars();
        }

        #endregion

        #region "Properties"

        public int StreamNumber
        {
            get
            {
                return m_StreamNumber;
            }
            set
            {
                if ((value < 1) || (value > 3))
                    throw new Exception("Invalid Stream Number [ range 1 - 3 ] ");
                m_StreamNumber = value;
                EVDOPersonality_IsDirty = true;
            }
        }

        public int RANHandOff
        {
            get
            {
                return m_RANHandoff;
            }
            set
            {
                if ((value < 0) || (value > 1))
                    throw new Exception("Invalid RANHandoff Attribute Value Number [ range 0-1 ] ");
                m_RANHandoff = value;
                EVDOPersonality_IsDirty = true;
            }
        }

        #endregion

        protected override void InitializeVars()
        {
            EVDOPersonality_IsDirty = false;
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            EVDOPersonality_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            try
            {
                if (EVDOPersonality_IsDirty)
                {
                    // The flag is cleared before the instrument call, so if that call throws, the
                    // flag stays false and a repeated Commit sends nothing until a property is set
                    // again.
                    EVDOPersonality_IsDirty = false;
                    // Only the RAN handoff attribute is sent; attributes and values are parallel
                    // arrays, so RANHandOff 1 sends AA_AppAttr_RANHandoff paired with "1".
                    AA_AppAttributeEnum[] attributes =
                        new AA_AppAttributeEnum[] {
                            AA_AppAttributeEnum.AA_AppAttr_RANHandoff,
                    };

                    string[] values =
                    new string[] {
                        m_RANHandoff.ToString()
                    };

                    DLSMain.InstrumentAPITrace("eAA.EVDOPersonality[1].ConfigureApplicationProtocol", m_StreamNumber, attributes, values);

                    // The 8100 Q-series reaches the personality through the SR3452 emulator
                    // handle, and every other platform uses the E2010 eAA object's CDMA
                    // personality; both address the personality named INSTANCE_1.
                    if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == this.eANRef.C2KRef.DLSRef.m_PlatformType)
                    {
                        object objAirAccessAPI = this.eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        ((IAirAccessAPI)(objAirAccessAPI)).Personality["INSTANCE_1"].ConfigureApplicationProtocol(
                            m_StreamNumber,
                            ref attributes,
                            ref values
                            );
                    }
                    else
                    {
                        eAirAccessAPI eAA = ((CeAirAccess)eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        eAA.CDMA.EVDOPersonality["INSTANCE_1"].ConfigureApplicationProtocol(
                            m_StreamNumber,
                            ref attributes,
                            ref values
                            );
                    }
                }

                // Reached both when nothing was dirty and after a send, so a clean object still
                // reports success.
                retVal = DLSResultEnum.DLS_SUCCESS;

                return retVal;
            }

            catch (Exception ex)
            {
                // Any failure is traced and rethrown as a plain Exception, so Commit never returns
                // DLS_ERROR.
                DLSMain.InstrumentAPITrace("Exception in Commit", ex.Message);
                throw new Exception("Exception in Commit" + ex.Message);
            }
        }

        public DLSResultEnum Commit(int StreamNumber, int RANHandoff)
        {
            // Goes through the property setters, so an out-of-range value throws before anything
            // is sent; a valid stream number set here stays stored and dirty even if the handoff
            // value then throws.
            this.StreamNumber = StreamNumber;
            this.RANHandOff = RANHandoff;
            return Commit();
        }
    }
}
