using System;
using System.IO;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibrary.Tests
{
    // The jobs left over from the first checks, through the platform as DLSUtilities and DLSMain join them.
    public partial class DLSCoreTests
    {
        [Fact]
        public void AntennaMapping_FromTheUEFile_SetsTheTCUPath_AndThePathLossOfEachConnectionFollowsIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
            string sections = Path.Combine(dir, "Session Context", "UE Parameter Sections");
            Directory.CreateDirectory(sections);
            File.WriteAllText(Path.Combine(sections, "UE AntennaMapping.xml"),
                "<UE><Antenna_x0020_Mapping><EnableAntennaMapping>True</EnableAntennaMapping>" +
                "<AntennaMappingData>SR8078_LTE_DEDICATED_MODE</AntennaMappingData></Antenna_x0020_Mapping></UE>");
            // the dedicated-mode path (calibration step 6) loses 20 dB
            string cal = Path.Combine(dir, "cal.xml");
            File.WriteAllText(cal, "<Calibration><CalibrationStep><ID>6</ID>" +
                "<DataPoint><Frequency>700</Frequency><ActualPow>-30</ActualPow><PathLoss>-20.0</PathLoss></DataPoint>" +
                "<DataPoint><Frequency>2700</Frequency><ActualPow>-30</ActualPow><PathLoss>-20.0</PathLoss></DataPoint></CalibrationStep></Calibration>");
            var dls = new DLSUtilities();
            dls.Context = new Context();
            dls["Platform"] = "8100-B Series";
            dls["ResultFolder"] = dir;
            dls["PlatformFile"] = BSeriesFileWith("<SR8078_x0020_Enabled>False", "<SR8078_x0020_Enabled>True",
                "B-Series Platform Files/8100-BSeries-Calibration.xml", cal);
            var platform = (C8100_BSeries)dls.getSelectedPlatform();
            Assert.Equal(C8100_BSeries.TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE, platform.TCUPath);
            dls.Connect();
            var sys = dls.getSysObject();
            Assert.Equal(20.0, sys.ChannelEmulator.Channel[0].Attenuation.PrimaryRFAttenuation, 3);
            dls.Disconnect();
            Directory.Delete(dir, true);
        }
    }
}
