/*
 * Notification and privacy choices numbered implicitly 0 to 5, so member order fixes each code and
 * NotIncluded is 5.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the privacy choice
    /// </summary>
    public enum NotifAndPrivacyTypesEnum
    {
        NoNotifNoVerif,
        UserNotifOnly,
        UserNotifAndVerifAllowedNA,
        UserNotifAndVerifDeniedNA,
        PrivacyOverride,
        NotIncluded
    };
}
