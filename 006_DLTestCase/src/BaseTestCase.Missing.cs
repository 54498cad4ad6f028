using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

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
        /// True when every peripheral the steps require is among the instruments the test
        /// manager handed over (Instruments after the first) or the selected platform's.
        /// </summary>
        protected bool ValidateHelper(HashSet<string> peripherals)
        {
            List<string> present = new List<string>();
            if (PeripheralsRef != null)
                foreach (Miroria.TestManager.IInstrument inst in PeripheralsRef)
                    if (inst != null && inst.InstrumentInstance != null)
                        present.Add(inst.InstrumentInstance.GetType().Name);
            foreach (string name in peripherals)
            {
                if (!present.Contains(name))
                {
                    PostMessage(eEvents.ERROR, "Required peripheral " + name + " is not present.");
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
