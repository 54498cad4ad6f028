namespace DLTestCase
{
    /// <summary>
    /// Code templates: CodeString fills the editor's code tab, CodeString4 starts Interactive.cs
    /// (the steps recorded in break mode go above its divider line).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The TRACE define compiles the Trace.WriteLine call in; without it the conditional Trace
        /// methods are left out of the compiled step.
        /// </summary>
        internal const string CodeString =
            "#define TRACE\n" +
            "using System;\n" +
            "using DevelopmentLibraryServices;\n" +
            "using DLTestCase;\n" +
            "\n" +
            "namespace DLTestCase\n" +
            "{\n" +
            "    public class ExternalStep : CAction\n" +
            "    {\n" +
            "        public ExternalStep(object parent) : base(parent) { }\n" +
            "\n" +
            "        public override DLSResultEnum Invoke()\n" +
            "        {\n" +
            "            base.Invoke();\n" +
            "            System.Diagnostics.Trace.WriteLine(\"ExternalStep executed\");\n" +
            "            return DLSResultEnum.dlsSUCCESS;\n" +
            "        }\n" +
            "    }\n" +
            "}\n";

        /// <summary>
        /// Recorded steps go above the tab-indented divider, after DL2 and DLS are set and before
        /// the return, so they can use both and run before success is reported.
        /// </summary>
        internal const string CodeString4 =
            "using System;\n" +
            "using DevelopmentLibraryServices;\n" +
            "using DLTestCase;\n" +
            "\n" +
            "namespace DLTestCase\n" +
            "{\n" +
            "    public class Interactive : CAction\n" +
            "    {\n" +
            "        public Interactive(object parent) : base(parent) { }\n" +
            "\n" +
            "        public override DLSResultEnum Invoke()\n" +
            "        {\n" +
            "            BaseDLTestCase DL2 = TCRef;\n" +
            "            DLSMain DLS = DLSRef;\n" +
            "\t\t\t/////////////////////////////////\n" +
            "            return DLSResultEnum.dlsSUCCESS;\n" +
            "        }\n" +
            "    }\n" +
            "}\n";
    }
}
