/*
 * GPS scenario choices numbered implicitly from 0, so member order sets each code and Min_Perform
 * is 5.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum GPSScenarioTypesEnum
    {
        TS_3GPP_Scenario1,
        TS_3GPP_Scenario2,
        TS_3GPP_Scenario3,
        Tokyo_Scenario,
        Custom,
        Min_Perform
    }
}
