/*
 * Holds the Um PPP authentication user name, alternate user name and shared secret for the core
 * network AAA, and writes changed values to a network emulator on Commit. Each value has its own
 * dirty flag. Property setters set it, and so does InitializeVars through SetDirtyBits, so a
 * Commit writes only the values changed since the last one. The secret is kept in an ASCII form
 * and a hex form, and only the hex form is sent. Commit writes through the E2010 wrapper on the
 * B-series platform and through the SR3452 AirAccess handle on other platforms.
 */
using System;
using System.Diagnostics;
using eAirAccess.API;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices
{
    namespace SS
    {
        namespace C2K
        {
            [Serializable]
            [ClassInterface(ClassInterfaceType.AutoDual)]
            public class ConfigureAAA_Um_PPP_Authentication : BaseConfigurationStep
            {
                #region setter/getter variables.
                /// <summary>
                /// The External AAA authentication service user name.
                /// Note: LTE UE-only.
                /// </summary>
                private string m_UserName;
                private bool m_UserName_IsDirty;

                public string UserName
                {
                    get { return m_UserName; }
                    set { m_UserName = value; m_UserName_IsDirty = true; }
                }

                /// <summary>
                /// The alternate user name for External AAA authentication.
                /// </summary>
                private string m_AltUserName;
                private bool m_AltUserName_IsDirty;

                public string AltUserName
                {
                    get { return m_AltUserName; }
                    set { m_AltUserName = value; m_AltUserName_IsDirty = true; }
                }

                /// <summary>
                /// External AAA Authentication UM shared secret validation value for UM CHAP and PAP authentication methods.
                /// </summary>
                private string m_PasswordAscii;
                /// <summary>
                /// Hex form of the secret; this, not m_PasswordAscii, is the value Commit writes to
                /// the instrument.
                /// </summary>
                private string m_PasswordHex;
                /// <summary>
                /// One flag covers both password forms, because either setter marks the secret for
                /// sending.
                /// </summary>
                private bool m_Password_IsDirty;

                public string Password_ASCII
                {
                    get { return m_PasswordAscii; }
                    set
                    {
                        m_PasswordAscii = value;
                        // The hex form is recomputed on every ASCII assignment, so a Commit, which
                        // sends only the hex form, picks up the new secret.
                        m_PasswordHex = C2K.Data_Asc_Hex(m_PasswordAscii);
                        m_Password_IsDirty = true;
                    }
                }

                public string Password_HEX
                {
                    get { return m_PasswordHex; }
                    set
                    {
                        // Setting the hex form leaves m_PasswordAscii unchanged, so Password_ASCII
                        // keeps returning the earlier ASCII value afterwards.
                        m_PasswordHex = value;
                        DLSLogging.Trace("setting Um_PPP_Password");
                        m_Password_IsDirty = true;
                    }
                }
                #endregion

                /// <summary>
                /// Not serialized, so a deserialized copy holds null here and Commit fails until
                /// the reference is set again.
                /// </summary>
                [NonSerialized]
                internal C2K C2KRef = null;


                public ConfigureAAA_Um_PPP_Authentication(C2K instance)
                {
                    C2KRef = instance;

                    InitializeVars();
                }

                protected override void InitializeVars()
                {
                    // Both forms of the secret are assigned directly here rather than through
                    // Password_ASCII, so this code does not derive the hex default from the ASCII
                    // default.
                    m_UserName = "test";
                    m_AltUserName = "test";
                    m_PasswordAscii = "secret";
                    m_PasswordHex = "0x736563726574";
                    // All three flags are raised, so the first Commit after construction or
                    // re-initialization writes every value, defaults included.
                    SetDirtyBits(true);
                }

                internal void SetDirtyBits(bool DirtyBitState)
                {
                    m_UserName_IsDirty = DirtyBitState;
                    m_AltUserName_IsDirty = DirtyBitState;
                    m_Password_IsDirty = DirtyBitState;
                }

                public override DLSResultEnum Commit()
                {
                    DLSResultEnum ret = DLSResultEnum.DLS_ERROR;

                    try
                    {
                        DLSMain dlsRef = C2KRef.DLSRef;
                        // The SR3452 handle is fetched and checked on every platform, so Commit
                        // throws when it is null even on the B-series path, which writes through
                        // the E2010 wrapper instead.
                        object hndlr = dlsRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                        if (hndlr == null)
                            throw new Exception("Could not get valid Instrument Handle ");

                        if (m_UserName_IsDirty == true)
                        {
                            // The flag is cleared before the write, so if the write throws, the
                            // next Commit does not resend the value unless the property is
                            // assigned again.
                            m_UserName_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.AAA.UmPPPAuthenticationUserName ", m_UserName);
                            // This platform is used for MultiMode 
                            if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                                SetUmUserNameViaEairAccessWrapper();
                            else
                                ((Miroria.AirAccessLib30.IAirAccessAPI)hndlr).AAAuth.UmPPPAuthenticationUserName = m_UserName;

                        }

                        if (m_AltUserName_IsDirty == true)
                        {
                            m_AltUserName_IsDirty = false;
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.AAA.UmPPPAuthenticationAlternateUserName ", m_AltUserName);
                            if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                                SetUmAltUserNameViaEairAccessWrapper();
                            else
                                ((Miroria.AirAccessLib30.IAirAccessAPI)hndlr).AAAuth.UmPPPAuthenticationAlternateUserName = m_AltUserName;

                        }

                        if (m_Password_IsDirty == true)
                        {
                            m_Password_IsDirty = false;
                            // The secret is masked in the trace so its value does not reach the
                            // log.
                            DLSMain.InstrumentAPITrace("Set::CoreNetwork.AAA.UmPPPAuthenticationSecret ", "********");
                            if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                                SetUmPasswordViaEairAccessWrapper();
                            else
                                ((Miroria.AirAccessLib30.IAirAccessAPI)hndlr).AAAuth.UmPPPAuthenticationSecret = m_PasswordHex;

                        }

                        // Success is also returned when no flag was dirty and nothing was written.
                        ret = DLSResultEnum.DLS_SUCCESS;
                    }
                    catch (Exception e)
                    {
                        // Every failure, including the missing handle, reaches the caller wrapped
                        // in a DLSException, so this method never returns DLS_ERROR.
                        throw new DLSException(e);
                    }

                    return ret;

                }

                /// <summary>
                /// Used only on the B-series platform: it takes the E2010 instrument from the
                /// selected platform and writes the user name through its core network AAA object.
                /// </summary>
                void SetUmUserNameViaEairAccessWrapper()
                {
                    eAirAccessAPI eAAObj = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAAObj.CoreNetwork.AAA.UmPPPAuthenticationUserName = m_UserName;

                }

                void SetUmAltUserNameViaEairAccessWrapper()
                {
                    eAirAccessAPI eAAObj = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAAObj.CoreNetwork.AAA.UmPPPAuthenticationAlternateUserName = m_AltUserName;


                }

                void SetUmPasswordViaEairAccessWrapper()
                {
                    eAirAccessAPI eAAObj = ((CeAirAccess)C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    eAAObj.CoreNetwork.AAA.UmPPPAuthenticationSecret = m_PasswordHex;

                }

                /// <summary>
                /// Assigns through the properties, so all three dirty flags are set and Commit
                /// writes every value, even one equal to the current value. IsPasswordASCII chooses
                /// the setter: true runs Password_ASCII, which also builds the hex form, and false
                /// stores Password directly as the hex form.
                /// </summary>
                public DLSResultEnum Commit(string UserName, string AltUserName, bool IsPasswordASCII, string Password)
                {
                    this.UserName = UserName;
                    this.AltUserName = AltUserName;

                    if (IsPasswordASCII)
                        this.Password_ASCII = Password;
                    else
                        this.Password_HEX = Password;

                    return Commit();
                }

            }

        }
    }
}
