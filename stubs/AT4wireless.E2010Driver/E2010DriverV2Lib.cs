// Stand-in for the E2010 driver's V2 COM type library (E2010DriverV2Lib): the standard fading
// profile and connector enums the SS channel emulator steps name. A profile's number is the
// E2010's (the DLS FadingProfileEnum value less 50).
namespace E2010DriverV2Lib
{
    public enum e_standardFadingProfiles { PROF_OFF = 0, PROF_EPA5, PROF_EVA5, PROF_EVA70, PROF_ETU70, PROF_ETU300, PROF_CQI, PROF_HST, PROF_ETU30 = 16, PROF_EVA200 }

    public enum e_connector { _RF1 = 1, _RF2 = 2, _RF4 = 4, _RF5 = 5 }
}
