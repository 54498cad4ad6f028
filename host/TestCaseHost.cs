using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCase;
using Miroria.TestManager;

namespace Host
{
    // No argument: the test manager's part in running a test case. It sets up DLSUtilities (the
    // platform instrument) on the shipped B-series platform, gives the shipped example test case
    // its context, prints what the test case posts, then validates and runs it; the licence check
    // refuses, and the refusal is printed.
    // --edit [step type] [output file]: shows the test-case editor (design mode) in a window and
    // writes what OK saves to the output file (default: saved step.xml in the temp folder).
    static class TestCaseHost
    {
        const string TestCaseFile = "CS8 Developer Template.par";
        const string PlatformFile = "Platforms/8100-B Series.xml";

        public static int Run(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The test manager runs in its install folder: the platform file names its calibration file from there.
            Environment.CurrentDirectory = folder;
            if (args.Length > 0 && args[0] == "--edit")
                return Edit(args);

            string resultFolder = Path.Combine(Path.GetTempPath(), "DL2 results " + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            Directory.CreateDirectory(resultFolder);
            File.Copy(Path.Combine(folder, TestCaseFile), Path.Combine(resultFolder, TestCaseFile));
            HostContext context = new HostContext(Path.Combine(resultFolder, TestCaseFile));

            DLSUtilities dls = new DLSUtilities();
            dls["Platform"] = "8100-B Series";
            dls["PlatformFile"] = Path.Combine(folder, PlatformFile);
            dls["ResultFolder"] = resultFolder;
            dls.Context = context;
            dls.Connect();
            context.Instruments = new IInstrument[] { dls };

            BaseDLTestCase testCase = new BaseDLTestCase();
            testCase.Context = context;
            Console.WriteLine("test case loaded from " + context.ParameterFile.FullName);
            int status = 0;
            try
            {
                Console.WriteLine("Validate: " + testCase.Validate());
                testCase.Main();
            }
            catch (Exception e)
            {
                Console.WriteLine("refused: " + e.Message);
                status = 1;
            }
            dls.Disconnect();
            // The emulator wrapper's finalizer pumps window messages: let it run while the display is open.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return status;
        }

        static int Edit(string[] args)
        {
            StepType type = args.Length > 1 ? (StepType)Enum.Parse(typeof(StepType), args[1]) : StepType.Action;
            string output = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "saved step.xml");

            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = type;
            editor.Dock = DockStyle.Fill;
            Form form = new Form();
            form.Text = "CS8 Development Library UI - " + type + " step";
            form.ClientSize = editor.Size;
            form.Controls.Add(editor);
            Application.Run(form);

            string saved = (string)typeof(BaseTestCase).GetProperty("XmlContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor, null);
            if (string.IsNullOrEmpty(saved))
            {
                Console.WriteLine("nothing saved");
                return 1;
            }
            File.WriteAllText(output, saved);
            Console.WriteLine("saved to " + output);
            return 0;
        }

        // What the test manager gives a test case (and DLSUtilities): its instruments and
        // parameter file; everything posted is printed.
        class HostContext : ITestCaseContext, IInstrumentContext
        {
            public HostContext(string parameterFile)
            {
                ParameterFile = new FileInfo(parameterFile);
            }

            public IInstrument[] Instruments { get; set; }
            public FileInfo ParameterFile { get; private set; }

            public void PostMessage(TestManagerEventType type, string message)
            {
                Console.WriteLine(type + ": " + message);
            }

            public void PostSummaryResultMessage(string name, string description, string value)
            {
                Console.WriteLine("SUMMARY " + name + " [" + description + "]: " + value);
            }

            public void PostFinalStatus(int status)
            {
                Console.WriteLine("FINAL STATUS: " + status);
            }
        }
    }
}
