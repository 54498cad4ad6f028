using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using DevelopmentLibraryServices;

namespace DLTestCase
{
    /// <summary>
    /// Base of every custom step: the action, configuration and query bases, composites, flow
    /// control and logging. A step knows its parent, through it the test case (TCRef) and
    /// DLSMain (DLSRef), and carries the run mode and error handling read from the test case XML.
    /// </summary>
    [Serializable]
    public class BaseStepEx : BaseStep, IStep, IElement, IPreemtive
    {
        /// <summary>
        /// Compiled expressions by text and variable names; cleared when a run is done.
        /// </summary>
        internal static Hashtable ExpressionMethods = new Hashtable();

        /// <summary>
        /// Not serialized: after deserialization the parent and test case are null, and TCRef and
        /// DLSRef return null until they are set again.
        /// </summary>
        [NonSerialized]
        protected internal object m_Parent = null;
        [NonSerialized]
        protected internal BaseDLTestCase m_TC = null;
        protected internal object[] m_Elements = new object[0];
        protected internal bool m_IsDone = false;
        /// <summary>
        /// A request to finish, kept apart from m_IsDone, which records that the step has finished.
        /// </summary>
        protected internal bool m_ToBeDone = false;
        protected internal bool m_IsSingleton = false;
        protected internal bool m_IsBlocking = true;
        protected internal bool m_IsPaused = false;
        protected internal Exception m_LastError = null;
        /// <summary>
        /// Recomputed on every read of OwnIndx, so a stale position is never returned.
        /// </summary>
        protected internal int m_OwnIndx = -1;
        private string m_Name = null;
        private string m_Description = "";
        private RunModeType m_RunMode = RunModeType.Normal;
        protected internal ErrorHandlingType m_Error_Handling = ErrorHandlingType.Fail;
        [NonSerialized]
        private object m_Tag = null;

        protected BaseStepEx()
        {
        }

        public BaseStepEx(object parent)
        {
            m_Parent = parent;
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public BaseDLTestCase TCRef
        {
            get
            {
                // An explicitly set test case wins; otherwise the parent chain is walked up
                // through composite steps until a test case or a step without a parent is reached.
                if (m_TC != null)
                    return m_TC;
                if (m_Parent is BaseTestCase)
                    return (BaseDLTestCase)m_Parent;
                if (m_Parent is BaseStepEx)
                    return ((BaseStepEx)m_Parent).TCRef;
                return null;
            }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public DLSMain DLSRef
        {
            get
            {
                // A step whose parent is DLSMain itself gets it directly; every other step goes
                // through its test case.
                if (m_Parent is DLSMain)
                    return (DLSMain)m_Parent;
                BaseDLTestCase tc = TCRef;
                return tc == null ? null : tc.DLSRef;
            }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public string Name
        {
            // Falls back to the type name while no name is set; assigning null restores that
            // fallback.
            get { return m_Name ?? GetType().Name; }
            set { m_Name = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public RunModeType RunMode
        {
            get { return m_RunMode; }
            set { m_RunMode = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public ErrorHandlingType ErrorHandling
        {
            get { return m_Error_Handling; }
            set { m_Error_Handling = value; }
        }

        /// <summary>
        /// Position of this step in its parent's Steps, -1 when it is not there.
        /// </summary>
        [Browsable(false), XmlIgnore, IgnoreDataMember]
        protected internal int OwnIndx
        {
            get
            {
                m_OwnIndx = -1;
                CCompositeStep parent = m_Parent as CCompositeStep;
                if (parent != null && parent.Steps != null)
                    m_OwnIndx = Array.IndexOf(parent.Steps, this);
                return m_OwnIndx;
            }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public override object[] Elements
        {
            get { return m_Elements; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public override Exception LastException
        {
            get { return m_LastError; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual bool Blocking
        {
            get { return m_IsBlocking; }
            set { m_IsBlocking = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual bool Singleton
        {
            get { return m_IsSingleton; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual bool Pause
        {
            get { return m_IsPaused; }
            set { m_IsPaused = value; }
        }

        /// <summary>
        /// Reads whether the step has finished; writing true asks a running step to finish.
        /// </summary>
        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual bool Done
        {
            get { return m_IsDone; }
            // Writing true does not make Done read true; only the step sets m_IsDone. Writing
            // false withdraws the request.
            set { m_ToBeDone = value; }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual bool Valid
        {
            get { return true; }
        }

        /// <summary>
        /// The peripherals named by the step class's RequiredPeripherals attribute.
        /// </summary>
        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public virtual string[] RequiredPeripherals
        {
            get
            {
                // Attributes on base classes count too (inherit is true); only the first one found
                // is used.
                object[] attrs = GetType().GetCustomAttributes(typeof(DevelopmentLibraryServices.RequiredPeripherals), true);
                if (attrs.Length > 0 && ((DevelopmentLibraryServices.RequiredPeripherals)attrs[0]).Names != null)
                    return ((DevelopmentLibraryServices.RequiredPeripherals)attrs[0]).Names;
                // Never null, so callers can iterate without a check.
                return new string[0];
            }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public object[] Composites
        {
            get { return ElementsOf(typeof(CCompositeStep)); }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public object[] Active
        {
            get { return ElementsOf(typeof(IActionStep)); }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public object[] Queries
        {
            get { return ElementsOf(typeof(IQueryStep)); }
        }

        [Browsable(false), XmlIgnore, IgnoreDataMember]
        public ILoggingStep[] Logs
        {
            // ToArray(Type) yields a typed ILoggingStep[]; the cast cannot fail because ElementsOf
            // kept only ILoggingStep instances.
            get { return (ILoggingStep[])new ArrayList(ElementsOf(typeof(ILoggingStep))).ToArray(typeof(ILoggingStep)); }
        }

        private object[] ElementsOf(Type t)
        {
            List<object> found = new List<object>();
            // Keeps the order of m_Elements and skips null entries.
            if (m_Elements != null)
                foreach (object o in m_Elements)
                    if (o != null && t.IsInstanceOfType(o))
                        found.Add(o);
            return found.ToArray();
        }

        /// <summary>
        /// The object that holds the last member of a path such as
        /// "DLS.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP" (DLS = DLSMain, DL2 = the test case,
        /// otherwise this step), or null when the path does not resolve.
        /// </summary>
        public object GetPublicProperty(string path)
        {
            int dot = path.LastIndexOf('.');
            // A path without a dot holds its only member on this step; "DLS.SS.LTE" yields the
            // value of "DLS.SS".
            return dot < 0 ? this : GetPublicPropertyValue(path.Substring(0, dot));
        }

        /// <summary>
        /// The value at the end of a path (see GetPublicProperty), or null.
        /// </summary>
        public object GetPublicPropertyValue(string path)
        {
            object o = this;
            string[] parts = path.Split('.');
            // Stops as soon as a member yields null, and null is returned.
            for (int i = 0; i < parts.Length && o != null; i++)
            {
                // Each part is an identifier with at most one non-negative index, such as
                // "eNodeB[0]"; any other form makes the whole path null.
                Match m = Regex.Match(parts[i].Trim(), @"^(\w+)(?:\[(\d+)\])?$");
                if (!m.Success)
                    return null;
                string name = m.Groups[1].Value;
                // DLS, DLSMain and DL2 are special only as the first part; later parts of those
                // names are ordinary members.
                if (i == 0 && (name == "DLS" || name == "DLSMain"))
                    o = DLSRef;
                else if (i == 0 && name == "DL2")
                    o = TCRef;
                else
                {
                    // A public property is preferred; a field is tried only when no property has
                    // the name, so an indexed property of that name hides a field and the path
                    // yields null.
                    PropertyInfo pi = o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                    FieldInfo fi = pi == null ? o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public) : null;
                    if (pi != null && pi.GetIndexParameters().Length == 0)
                        o = pi.GetValue(o, null);
                    else if (fi != null)
                        o = fi.GetValue(o);
                    else
                        return null;
                }
                // The index applies to the member's value, which must be an IList; another type or
                // an index out of range throws instead of giving null.
                if (m.Groups[2].Success && o != null)
                    o = ((IList)o)[int.Parse(m.Groups[2].Value)];
            }
            return o;
        }

        /// <summary>
        /// Compiles a C# expression into a static method taking (DL2 = the test case, DLS =
        /// DLSMain, Parent = the composite, then one parameter per variable, named as the
        /// variable) and returning the expression's value. "DL2.Step[n]" is step n of the
        /// composite, "#" the step at ownIndex. Returns null for an empty expression.
        /// </summary>
        internal static MethodInfo Parse(string expr, int ownIndex, CCompositeStep.Variable[] vars)
        {
            // Null or whitespace gives null, which callers must treat as no expression.
            if (expr == null || expr.Trim() == "")
                return null;
            // "Step[#]" is replaced first, so "DL2.Step[#]" with ownIndex 3 becomes
            // "Parent.Steps[3]".
            expr = expr.Replace("Step[#]", "Step[" + ownIndex + "]").Replace("DL2.Step[", "Parent.Steps[");
            StringBuilder parms = new StringBuilder();
            List<string> names = new List<string>();
            if (vars != null)
                foreach (CCompositeStep.Variable v in vars)
                {
                    names.Add(v.m_Name);
                    // Variables are passed as dynamic, so their members are bound at run time;
                    // that needs the System.Core and Microsoft.CSharp references added below.
                    parms.Append(", dynamic " + v.m_Name);
                }
            // Variable names are part of the key because the same text compiles to a different
            // signature with other variables, e.g. "x+1|x" and "x+1|x,y".
            string key = expr + "|" + string.Join(",", names.ToArray());
            // Compiling inside the lock keeps two threads from building the same expression twice.
            lock (ExpressionMethods)
            {
                if (ExpressionMethods.Contains(key))
                    return (MethodInfo)ExpressionMethods[key];

                // The expression is wrapped in "return (...);", so it must be a single expression,
                // not statements.
                string code = "using System;\nusing DLTestCase;\nusing DevelopmentLibraryServices;\n" +
                    "public static class DL2Expression {\n" +
                    "  public static object Evaluate(BaseDLTestCase DL2, DLSMain DLS, CCompositeStep Parent" + parms + ") {\n" +
                    "    return (" + expr + ");\n  }\n}\n";
                CompilerParameters cp = new CompilerParameters();
                // Each compiled expression loads a new assembly that stays loaded for the process;
                // the cache avoids that for repeated expressions until it is cleared.
                cp.GenerateInMemory = true;
                cp.ReferencedAssemblies.Add("System.dll");
                cp.ReferencedAssemblies.Add("System.Core.dll");
                cp.ReferencedAssemblies.Add("Microsoft.CSharp.dll");
                cp.ReferencedAssemblies.Add("System.Xml.dll");
                cp.ReferencedAssemblies.Add("System.Drawing.dll");
                cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                // Referenced by location so the generated code can name the test case and step
                // types.
                cp.ReferencedAssemblies.Add(typeof(Miroria.TestManager.ITestCase).Assembly.Location);
                cp.ReferencedAssemblies.Add(typeof(BaseStepEx).Assembly.Location);
                cp.ReferencedAssemblies.Add(typeof(BaseStep).Assembly.Location);
                CompilerResults cr;
                using (CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp"))
                    cr = provider.CompileAssemblyFromSource(cp, code);
                if (cr.Errors.HasErrors)
                {
                    StringBuilder sb = new StringBuilder("Expression \"" + expr + "\" does not compile:");
                    foreach (CompilerError ce in cr.Errors)
                        sb.Append(" " + ce.ErrorText);
                    // All compiler messages go into one exception; a failed expression is not
                    // cached and is compiled again on the next call.
                    throw new Exception(sb.ToString());
                }
                MethodInfo mi = cr.CompiledAssembly.GetType("DL2Expression").GetMethod("Evaluate");
                ExpressionMethods[key] = mi;
                return mi;
            }
        }
    }
}
