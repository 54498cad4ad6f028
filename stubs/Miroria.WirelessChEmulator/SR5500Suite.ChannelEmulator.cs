// Stand-in for the SR5500 channel emulator driver (Miroria.WirelessChEmulator): the suite base
// type and its config file, the DEE play mode and the DEE compile status the SS.ChannelEmulator
// steps use. A suite here is always an SR5500 suite; its base hands out the SR5500 suite's parts.
using System;

namespace Miroria.WirelessChEmulator
{
    public enum DEEPlayModeType { DEE_PLAY_MODE_CONTINUOUS, DEE_PLAY_MODE_NUMLOOPS }

    public enum DEECompileStatusType { Idle = 0, Compiling = 1, Done = 2, Failed = 0x00010000 }

    public class Suite
    {
        public SuiteDEEObj SuiteDEE { get { return ((SR5500Suite)this).SuiteDEE; } }
        public SuiteEmulationObj SuiteEmulation { get { return ((SR5500Suite)this).SuiteEmulation; } }
        public SR5500 get_Unit(int index) { return ((SR5500Suite)this).get_Unit(index); }
        public SuiteFileObj SuiteFile = new SuiteFileObj();
    }

    public class SuiteFileObj
    {
        public string ConfigFile { get; private set; }
        public string ConfigName { get; private set; }
        public void LoadConfigFile(string file, string name) { ConfigFile = file; ConfigName = name; }
    }

    public partial class SR5500Suite : Suite
    {
    }

    public partial class SuiteDEEObj
    {
        public DEEPlayModeType PlayMode { get; private set; }
        public int PlayNumLoops { get; private set; }
        public void SetSuiteDEEPlayMode(DEEPlayModeType mode) { PlayMode = mode; }
        public void SetSuiteDEEPlayNumLoops(int loops) { PlayNumLoops = loops; }
    }

    public partial class DriverFunction
    {
        public partial class DEECompileProgressEventArgs
        {
            public DEECompileStatusType CompileStatus;
            public string Message = "";
        }
    }

    public partial class DriverDEE
    {
        /// <summary>
        /// The last compile progress this unit reported.
        /// </summary>
        public DriverFunction.DEECompileProgressEventArgs CurrentCompileStatus = new DriverFunction.DEECompileProgressEventArgs();

        /// <summary>
        /// The progress StartCompile reports: a finished compile unless a test sets another.
        /// </summary>
        public DriverFunction.DEECompileProgressEventArgs CompileProgress = new DriverFunction.DEECompileProgressEventArgs { PercentComplete = 100 };

        public DriverDEE()
        {
            OnDEECompileProgressChange += delegate(object sender, DriverFunction.DEECompileProgressEventArgs e) { CurrentCompileStatus = e; };
        }
    }
}
