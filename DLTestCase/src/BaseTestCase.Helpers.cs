using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace DLTestCase
{
    public partial class BaseTestCase
    {
        /// <summary>
        /// Kinds of message a step posts. PostMessage forwards DEBUG, INFORMATION, WARNING, ERROR
        /// and RESULT to the test manager.
        /// </summary>
        public enum eEvents
        {
            DEBUG,
            INFORMATION,
            WARNING,
            ERROR,
            RESULT,
            RESULT_LIMIT,
            EVENT,
            TestStep,
            USERINFO,
            ERRORBOXSHOW,
            Verbose
        }

        /// <summary>
        /// A one-shot watchdog: Start records the calling thread in Tag, which the Elapsed
        /// handler (watchdog_Elapsed) aborts; Stop forgets it.
        /// </summary>
        public class TimerEx : System.Timers.Timer
        {
            public string Name = "";
            public bool bIsThrown = false;
            public Thread Tag = null;

            public TimerEx()
            {
                AutoReset = false;
            }

            public void Start(string name)
            {
                Name = name;
                bIsThrown = false;
                Tag = Thread.CurrentThread;
                base.Start();
            }

            public new void Stop()
            {
                Tag = null;
                base.Stop();
            }
        }

        /// <summary>
        /// The folder the library runs from, where the step assemblies and CoolGraphDLS.dll are
        /// installed beside it.
        /// </summary>
        internal static readonly string InstallFolder = System.IO.Path.GetDirectoryName(typeof(BaseTestCase).Assembly.Location);

        internal delegate void del_voidVoid();
        internal delegate void del_voidTreeNode(TreeNode node);
        internal delegate void del_voidString(string text);

        /// <summary>
        /// True when the selected platform holds the network emulator each name stands for
        /// (E2010S_NE, SR3420 and SR3452_1, the names CCompositeStep gives the SS steps' needs).
        /// </summary>
        protected bool ValidateHelper(HashSet<string> peripherals)
        {
            Dictionary<string, DLSMain.SupportedInstruments> emulators = new Dictionary<string, DLSMain.SupportedInstruments>
            {
                { "E2010S_NE", DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR },
                { "SR3420", DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR },
                { "SR3452_1", DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR }
            };
            foreach (string name in peripherals)
            {
                if (!emulators.ContainsKey(name) || m_DevLibSvcsRef.SelectedPlaform == null || m_DevLibSvcsRef.SelectedPlaform.Instruments[emulators[name]] == null)
                {
                    PostMessage(eEvents.ERROR, "The platform has no " + name + ".");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Readies DLSMain for the run: the status the run's end clears.
        /// </summary>
        protected void MainHelper()
        {
            m_DevLibSvcsRef.TestExecutionStatus = "Running";
        }
    }
}
