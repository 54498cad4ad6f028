/*
 * Rebuilds property-grid defaults for test steps from stored shadow XML and runs steps from the
 * UI. When a tree node is chosen, MakeStepDefaults rebuilds each public property value from its
 * XML element, and MakePropertyDefault writes it into the property descriptor's private default
 * and attributes by reflection. MakePropertyDefault also adds range, reference and type lines to
 * the description, using the xpath field that MakeStepDefaults sets first. One execute button runs
 * the selected tree step under a watchdog timer that can abort a thread; the other compiles a step
 * class from the text box at run time and runs it. The remaining handlers attach and detach the
 * control from its host form, push grid edits back to the selected step, and close the form on OK
 * or Cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Timer = System.Timers.Timer;
using NationalInstruments.TestStand.Interop.API;
using IProcess = Miroria.TestManager.ITestCase;

using DevelopmentLibraryServices;
using System.Timers;
using System.Threading;
using System.Data;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Serialization.Json;

namespace DLTestCase
{
    public partial class BaseTestCase : UserControl, IProcess, ICustomTypeDescriptor
    {
        #region 
        /// <summary>
        /// Expects a node whose Tag is the step object. An empty XPath changes nothing. If the
        /// shadow XML holds a value for a property, that value becomes the property's default. If
        /// there is no shadow content, every public property's default is reset to null. In both
        /// cases, two-dimensional array properties then get an array editor attached.
        /// </summary>
        private void MakeStepDefaults(TreeNode SelectedNode)
        {
            {
                object selectedObject = SelectedNode.Tag;

                // The xpath field is shared state: MakePropertyDefault reads it to build the
                // Reference line, so it must be set before any property is defaulted.
                this.xpath = GetXPathFromTreeNode(SelectedNode);
                if (xpath != "")
                {
                    // shadowXmlContent is keyed by XPath and holds the serialized shadow step as a
                    // string; a missing or empty entry takes the reset branch below.
                    string shObject = (string)shadowXmlContent[xpath];
                    if (shObject != null && shObject != "")
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(shObject);
                        // The first child is treated as the step element, and each property is
                        // looked up beneath it by its own name.
                        XmlNode root = doc.FirstChild;
                        if (root != null)
                        {
                            // set the selected step properties to the last shadow step
                            // an XMLNode for each Step property
                            foreach (PropertyInfo Property in selectedObject.GetType().GetProperties(
                                BindingFlags.Public |
                                BindingFlags.Instance))
                            {
                                XmlNode shpropNode = BaseStep.SelectSingleNode(root, Property.Name);
                                // A property with no matching element keeps its current default.
                                if (shpropNode != null)
                                {
                                    object val = null;
                                    string valstr = shpropNode.InnerText;
                                    Type type = Property.PropertyType;
                                    // The value is rebuilt by kind: strings verbatim, value types
                                    // by parsing, arrays and classes by construction plus
                                    // AssignValue. Any branch that fails or does not apply leaves
                                    // val null, so the default is not touched.
                                    if (type == typeof(string))// string
                                    {
                                        val = valstr;
                                    }
                                    else if (type.IsValueType)// value type
                                    {
                                        // Lookup order: a static Parse(string), then a static
                                        // FromName(string), then Enum.Parse for enums, and last a
                                        // parameterless constructor that ignores the text. For an
                                        // int property with text "42", Parse yields 42; text "abc"
                                        // makes Parse throw, the catch swallows it, and val stays
                                        // null.
                                        try
                                        {
                                            //get Parse() method on type and invoke it on XmlText value
                                            MethodInfo parse = type.GetMethod("Parse", new Type[] { typeof(string) });
                                            MethodInfo fromname = type.GetMethod("FromName", new Type[] { typeof(string) });
                                            ConstructorInfo construct = type.GetConstructor(
                                                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                                                null, Type.EmptyTypes, null);
                                            if (parse != null)
                                            {
                                                val = parse.Invoke(null, new object[] { valstr });
                                            }
                                            else if (fromname != null)
                                            {
                                                val = fromname.Invoke(null, new object[] { valstr });
                                            }
                                            else if (type.IsEnum)
                                            {
                                                val = Enum.Parse(type, valstr);
                                            }
                                            else if (construct != null)
                                            {
                                                val = construct.Invoke(null);
                                            }
                                        }
                                        catch (Exception ex3)
                                        {

                                        }
                                    }
                                    else if (type.IsArray)
                                    {
                                        try
                                        {
                                            // Two-dimensional arrays are detected by the type
                                            // name, e.g. "Double[,]". They start as 0 by 0;
                                            // AssignValue receives val by reference, so it may
                                            // replace that array with one of another size.
                                            if (type.Name.Contains("[,]"))
                                            {
                                                ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(int), typeof(int) });
                                                if (constructor != null)
                                                {
                                                    val = (Array)constructor.Invoke(new object[] { 0, 0 });
                                                    DevelopmentLibraryServices.BaseStep.AssignValue(ref val, shpropNode);
                                                }
                                            }
                                            else
                                            {
                                                // One-dimensional arrays are sized from the
                                                // element's child count. For example, three child
                                                // elements give a length-3 array before AssignValue
                                                // is given the node.
                                                ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(int) });
                                                if (constructor != null)
                                                {
                                                    val = (Array)constructor.Invoke(new object[] { shpropNode.ChildNodes.Count });
                                                    DevelopmentLibraryServices.BaseStep.AssignValue(ref val, shpropNode);
                                                }
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                        }
                                    }
                                    else if (type.IsClass)
                                    {
                                        try
                                        {
                                            // Classes need a parameterless constructor, public or
                                            // not; classes without one are skipped and keep their
                                            // default.
                                            ConstructorInfo construct = type.GetConstructor(
                                                BindingFlags.Public |
                                                BindingFlags.NonPublic |
                                                BindingFlags.Instance,
                                                null, System.Type.EmptyTypes, null);
                                            if (construct != null)
                                            {
                                                val = construct.Invoke(null); //instantiate using default construct;
                                                DevelopmentLibraryServices.BaseStep.AssignValue(ref val, shpropNode);
                                            }

                                        }
                                        catch (Exception ex2)
                                        {
                                        }
                                    }
                                    // Only a rebuilt value is applied; a null val means nothing
                                    // was rebuilt for this property.
                                    if (val != null)
                                    {
                                        MakePropertyDefault(selectedObject, Property.Name, val);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no shadow XML, each public property gets a null default.
                        // MakePropertyDefault then clears only the descriptor's defaultValue
                        // field, but still adds the description lines.
                        foreach (PropertyInfo Property in selectedObject.GetType().GetProperties(
                                BindingFlags.Public |
                                BindingFlags.Instance))
                        {
                            MakePropertyDefault(selectedObject, Property.Name, null);
                        }
                    }

                    // Every two-dimensional array property without an EditorAttribute gets one
                    // naming ArrayProxy as a UITypeEditor, so the grid has an editor to open for
                    // it.
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(selectedObject))
                    {
                        if (pd.PropertyType.Name.Contains("[,]"))
                        {
                            AttributeCollection attrs = pd.Attributes; //get attributes
                            EditorAttribute e = (EditorAttribute)attrs[typeof(EditorAttribute)];
                            if (e == null)
                            {
                                e = new EditorAttribute("DLTestCase.ArrayProxy, DLTestCase, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null",
                                    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");

                                // BaseType.BaseType walks two levels up from the concrete
                                // descriptor type to the type that declares the private attributes
                                // field.
                                Attribute[] attributes = (Attribute[])pd.GetType().BaseType.BaseType.GetField("attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pd);
                                // The array is grown by one and the editor placed last. It is then
                                // written back through the non-public AttributeArray setter rather
                                // than only edited in place.
                                Array.Resize(ref attributes, attributes.Length + 1);
                                attributes[attributes.Length - 1] = e;

                                MethodInfo Set_AttributeArray = pd.GetType().GetProperty("AttributeArray", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty).GetSetMethod(true);
                                Set_AttributeArray.Invoke(pd, new object[] { attributes });
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Makes value the default the property grid compares against. It writes the descriptor's
        /// private defaultValue field and adds or updates a DefaultValueAttribute. Once per
        /// property, it also extends the description with range, reference and type lines. Any
        /// exception, including a missing private field, makes it return silently, with whatever
        /// steps already ran left in place.
        /// </summary>
        private void MakePropertyDefault(object selectedObject, string propertyName, object value)
        {
            try
            {
                // get all properties for the selected object
                PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(selectedObject);

                // get the specific selected property
                PropertyDescriptor item = propertyDescriptorCollection[propertyName];
                {
                    // An unknown property name leaves everything unchanged.
                    if (item != null)
                    {
                        // fetch the attributes from the hiden method
                        // set the DefaultValueAttribute to 'value'
                        object orgval = item.GetType().GetField("defaultValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
                        // defaultValue is a private field of the concrete descriptor type; passing
                        // null clears it.
                        item.GetType().GetField("defaultValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(item, value);

                        AttributeCollection attrs = item.Attributes; //get attributes
                        DefaultValueAttribute def = (DefaultValueAttribute)attrs[typeof(DefaultValueAttribute)];
                        // Only a non-null value touches DefaultValueAttribute. An existing
                        // attribute has its private value field overwritten; otherwise a new
                        // attribute is appended the same way MakeStepDefaults appends the editor.
                        if (value != null)
                        {
                            if (def == null)
                            {
                                def = new DefaultValueAttribute(value);
                                Attribute[] attributes = (Attribute[])item.GetType().BaseType.BaseType.GetField("attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
                                Array.Resize(ref attributes, attributes.Length + 1);
                                attributes[attributes.Length - 1] = def;

                                MethodInfo Set_AttributeArray = item.GetType().GetProperty("AttributeArray", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty).GetSetMethod(true);
                                Set_AttributeArray.Invoke(item, new object[] { attributes });
                            }
                            else
                            {
                                def.GetType().GetField("value", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(def, value);
                            }
                        }

                        // The description is extended only when none of the three markers is
                        // present yet, so defaulting the same property on a later selection does
                        // not add the lines again.
                        DescriptionAttribute descr = (DescriptionAttribute)attrs[typeof(DescriptionAttribute)];
                        if (descr != null)
                        {
                            string newdesc = descr.Description;
                            if (!newdesc.Contains("Valid Range: ")
                                && !newdesc.Contains("Reference: ")
                                && !newdesc.Contains("Type: "))
                            {
                                MemberInfo[] members = selectedObject.GetType().GetMember(propertyName);
                                // A null result from GetRangeData leaves out the Valid Range line
                                // but not the others.
                                string RangeData = GetRangeData(members);
                                if (RangeData != null)
                                {
                                    newdesc = newdesc + "\nValid Range: " + RangeData;
                                }
                                // The Reference line depends on the xpath set by MakeStepDefaults.
                                // An xpath of "DLSMain.Audio" for property Gain gives
                                // "DLS.Audio.Gain". Otherwise a step of type DLTestCase.GainStep
                                // gives "((GainStep)DL2.Step[#]).Gain".
                                if (xpath.StartsWith("DLSMain"))
                                {
                                    newdesc = newdesc + "\nReference: " + xpath.Replace("DLSMain", "DLS") + "." + item.Name;
                                }
                                else
                                {
                                    newdesc = newdesc + "\nReference: ((" + selectedObject.GetType().FullName.Replace("DLTestCase.", "") + ")DL2.Step[#])." + item.Name;
                                }
                                // Nested type names use '+' in FullName; replacing it with '.'
                                // gives the C# spelling, e.g. "Outer+Mode" becomes "Outer.Mode".
                                newdesc = newdesc + "\nType: " + item.PropertyType.FullName.Replace("+", ".");
                                // The longer description is added as a new attribute and appended
                                // through AttributeArray, as for the editor attribute.
                                descr = new DescriptionAttribute(newdesc);
                                Attribute[] attributes = (Attribute[])item.GetType().BaseType.BaseType.GetField("attributes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
                                Array.Resize(ref attributes, attributes.Length + 1);
                                attributes[attributes.Length - 1] = descr;

                                MethodInfo Set_AttributeArray = item.GetType().GetProperty("AttributeArray", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty).GetSetMethod(true);
                                Set_AttributeArray.Invoke(item, new object[] { attributes });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are not reported; the caller carries on with the next property.
                return;
            }
        }

        /// <summary>
        /// Walks from N itself up through its ancestors and returns true at the first node whose
        /// Text equals text exactly. For example, a step node under a group named "Action" matches
        /// "Action"; the root's parent is null and ends the walk with false.
        /// </summary>
        private bool FindParentNode(TreeNode N, string text)
        {
            if (N.Text == text)
                return true;
            else if (N.Parent != null)
                return FindParentNode(N.Parent, text);
            return false;
        }

        /// <summary>
        /// Loads assembly FullName from the first of two fixed install folders where it exists. It
        /// then builds type Name through a public constructor taking exactly o's runtime type,
        /// passing o. If neither file exists, it throws an exception worded like the runtime's
        /// file-not-found message.
        /// </summary>
        private Object DynamicEditor(string FullName, string Name, object o)
        {
            FileInfo[] files = new FileInfo[] {
            new FileInfo("C:\\Program Files\\Miroria Communications\\Test Manager\\Modules\\CS8 Development Library UI\\" + FullName),
            new FileInfo("C:\\Program Files\\Miroria Communications\\Development Library Services\\bin\\" + FullName) };

            foreach (FileInfo file in files)
            {
                if (file.Exists)
                {
                    Assembly results = Assembly.LoadFrom(file.FullName);
                    Type type = results.GetType(Name);
                    ConstructorInfo construct = type.GetConstructor(BindingFlags.Public | BindingFlags.Instance,
                        null, new Type[] { o.GetType() }, null);
                    Object obj = construct.Invoke(new object[] { o });
                    return obj;
                }
            }

            throw new Exception("Could not load file or assembly '" + FullName + "' or one of its dependencies. The system cannot find the file specified.");
        }

        /// <summary>
        /// The button stays disabled while the step runs. When m_bToBreak is set, the click runs
        /// nothing: it clears the flag, stores the selected step in the button's Tag, and does not
        /// re-enable the button.
        /// </summary>
        private void btnExecute1_Click(object sender, EventArgs e)
        {
            btnExecute1.Enabled = false;
            if (m_bToBreak)
            {
                m_bToBreak = false;
                btnExecute1.Tag = treeView1.SelectedNode.Tag;
            }
            else
            {
                // Composite and flow-control steps run wherever they sit in the tree. The other
                // kinds run only under a group node with the matching text; for example, an
                // IActionStep under "Query" runs nothing and the result stays Fail.
                object stepObj = treeView1.SelectedNode.Tag;
                if (stepObj != null)
                {
                    TimerEx watchdog = new TimerEx();
                    try
                    {
                        DLSResultEnum dlsResult = DLSResultEnum.DLSResult_Fail;
                        IStep selectedStep = (IStep)stepObj;

                        // The watchdog allows the step's SyncTimeOut plus two seconds; for
                        // example, SyncTimeOut 5 gives an interval of 7000 ms.
                        watchdog.Interval = (selectedStep.SyncTimeOut + 2) * 1000;
                        watchdog.Elapsed += new ElapsedEventHandler(watchdog_Elapsed);
                        // The label passed to Start combines the control name and the step, and
                        // identifies the run.
                        watchdog.Start(Name + " " + stepObj.ToString());
                        if (stepObj is ICompositeStep)
                        {
                            dlsResult = ((ICompositeStep)stepObj).Execute();
                        }
                        else if (stepObj is IFlowControlStep)
                        {
                            dlsResult = ((IFlowControlStep)stepObj).Execute();
                        }
                        else if (stepObj is IActionStep && FindParentNode(treeView1.SelectedNode, "Action"))
                        {
                            dlsResult = ((IActionStep)stepObj).Invoke();
                        }
                        else if (stepObj is ICommitStep && FindParentNode(treeView1.SelectedNode, "Configuration"))
                        {
                            dlsResult = ((ICommitStep)stepObj).Commit();
                        }
                        else if (stepObj is IQueryStep && FindParentNode(treeView1.SelectedNode, "Query"))
                        {
                            dlsResult = ((IQueryStep)stepObj).Query();
                        }
                        else if (stepObj is ILoggingStep && FindParentNode(treeView1.SelectedNode, "Logging"))
                        {
                            dlsResult = ((ILoggingStep)stepObj).StartLogging();
                        }
                        // The watchdog is stopped before the preemptive check, so a slow check
                        // cannot trigger an abort.
                        watchdog.Stop();
                        // A preemptive step that reports itself not yet Done is queued in the
                        // engine's DelayedSteps, but only when an engine is set.
                        if (stepObj is IPreemtive && !((IPreemtive)stepObj).Done && ((BaseDLTestCase)this).Engine != null)
                        {
                            ((BaseDLTestCase)this).Engine.DelayedSteps.Add(stepObj);
                        }
                        Trace.WriteLine(dlsResult);
                    }
                    catch (Exception ex)
                    {
                        // A ThreadAbortException, or any exception raised after the watchdog
                        // flagged itself, is reported as a timeout. ResetAbort cancels the pending
                        // abort so this thread continues after the catch.
                        if (ex is ThreadAbortException || watchdog.bIsThrown)
                        {
                            ex = new TimeoutException("Timeout");
                            Thread.ResetAbort();
                        }
                        watchdog.Stop();
                        // Errors are posted as verbose messages with the step name and full
                        // exception text, and also traced.
                        PostMessage(eEvents.Verbose, "Step " + stepObj + ": Error - " + ex.ToString());

                        Trace.WriteLine(ex);
                    }
                }
                // Re-enabled after both a completed run and a caught error.
                btnExecute1.Enabled = true;
            }
        }

        /// <summary>
        /// Raised when the watchdog interval expires. It calls Abort on the object held in the
        /// timer's Tag unless m_bToPause is set. bIsThrown is set first, so the catch in
        /// btnExecute1_Click can tell a watchdog stop from other errors. Exceptions from Abort are
        /// ignored.
        /// </summary>
        internal void watchdog_Elapsed(object sender, ElapsedEventArgs e)
        {
            TimerEx t = (TimerEx)sender;
            Trace.WriteLine("watchdog_Elapsed " + t.Name);
            if (t.Tag != null)
            {
                if (!m_bToPause)
                {
                    try
                    {
                        t.bIsThrown = true;
                        t.Tag.Abort();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Compiles the rich text box contents as C# into a library, creates the step class it
        /// declares, and runs it by interface. Unlike btnExecute1_Click, there is no watchdog and
        /// no check of parent group nodes.
        /// </summary>
        private void btnExecute2_Click(object sender, EventArgs e)
        {
            btnExecute2.Enabled = false;
            string code = richTextBox1.Text;

            string extStepName = "ExternalStep";
            // Regex.Match returns the first match, so the loop leaves the name from the first
            // "public class X : Y" declaration. "public class MyStep : BaseStep" gives MyStep.
            // Exactly one whitespace character is allowed between tokens, so "public class
            // MyStep" leaves the default "ExternalStep".
            string pattern = @"public\sclass\s(?<name>[a-zA-Z0-9_]{1,})\s\:\s(?<base>[a-zA-Z0-9_]{1,})";
            Match matchName = Regex.Match(code, pattern);
            for (int i = 0; i < matchName.Groups["name"].Captures.Count; i++)
            {
                extStepName = matchName.Groups["name"].Captures[i].Value;
            }

            string extStepNameSpace = "DLTestCase";
            // The namespace is taken the same way from the first namespace declaration, with dots
            // allowed; without one, "DLTestCase" is used.
            pattern = @"namespace\s(?<namespace>[a-zA-Z0-9_\.]{1,})";
            matchName = Regex.Match(code, pattern);
            for (int i = 0; i < matchName.Groups["namespace"].Captures.Count; i++)
            {
                extStepNameSpace = matchName.Groups["namespace"].Captures[i].Value;
            }

            CodeDomProvider provider = CodeDomProvider.CreateProvider("C#");

            // The step assemblies found, System, this library and DevelopmentLibraryServices.
            string[] AssemblyNames = m_assemblyNames.ToArray();
            // Three references are added after the found step assemblies: System.dll, this
            // assembly's file, and the file of the assembly declaring BaseStep.
            Array.Resize(ref AssemblyNames, AssemblyNames.Length + 3);
            AssemblyNames[AssemblyNames.Length - 3] = "System.dll";
            AssemblyNames[AssemblyNames.Length - 2] = typeof(BaseTestCase).Assembly.Location;
            AssemblyNames[AssemblyNames.Length - 1] = typeof(BaseStep).Assembly.Location;

            CompilerParameters parameters = new CompilerParameters(AssemblyNames);
            parameters.MainClass = extStepName;
            parameters.GenerateExecutable = false;
            // With checkSave, the library is written to InstallFolder as the class name plus
            // ".dll" and later loaded from that file; otherwise it exists only in memory.
            if (checkSave.Checked)
            {
                parameters.OutputAssembly = Path.Combine(InstallFolder, extStepName + ".dll");
                parameters.GenerateInMemory = false;
            }
            else
            {
                parameters.GenerateInMemory = true;
            }
            CompilerResults results = provider.CompileAssemblyFromSource(parameters, code);
            // Errors also holds warnings, so a source that only warns is not run either; each
            // entry is traced with its line and column.
            if (results.Errors.Count > 0)
            {
                foreach (CompilerError CompErr in results.Errors)
                {
                    Trace.WriteLine(
                             "Line " + CompErr.Line +
                             " Column " + CompErr.Column + " " +
                             CompErr.ErrorText);
                }
            }
            else
            {
                try
                {
                    // After a clean compile, the source is also saved beside the library as the
                    // class name plus ".cs", whether or not checkSave is set.
                    File.WriteAllText(Path.Combine(InstallFolder, extStepName + ".cs"), code);
                    Assembly assembly;
                    if (checkSave.Checked)
                        // use the saved dll to debug steps written from the textbox
                        assembly = Assembly.LoadFile(parameters.OutputAssembly);
                    else
                        assembly = results.CompiledAssembly;
                    if (assembly != null)
                    {
                        // The type name is looked up ignoring case, e.g. "DLTestCase.MyStep", and
                        // created through a public constructor that takes this test case. If no
                        // such type exists, obj is null and the run is reported as Fail.
                        object obj = assembly.CreateInstance(extStepNameSpace + "." + extStepName,
                            true, BindingFlags.Public | BindingFlags.Instance,
                            null, new object[] { this }, null, null);

                        DLSResultEnum dlsResult = DLSResultEnum.DLSResult_Fail;
                        if (obj != null)
                        {
                            if (obj is ICompositeStep)
                            {
                                dlsResult = ((ICompositeStep)obj).Execute();
                            }
                            else if (obj is IFlowControlStep)
                            {
                                dlsResult = ((IFlowControlStep)obj).Execute();
                            }
                            else if (obj is IActionStep)
                            {
                                dlsResult = ((IActionStep)obj).Invoke();
                            }
                            else if (obj is ICommitStep)
                            {
                                dlsResult = ((ICommitStep)obj).Commit();
                            }
                            else if (obj is IQueryStep)
                            {
                                dlsResult = ((IQueryStep)obj).Query();
                            }
                            else if (obj is ILoggingStep)
                            {
                                dlsResult = ((ILoggingStep)obj).StartLogging();
                            }
                        }
                        // Only DLSResult_Pass counts as Pass; any other result, including no
                        // matching interface, prints Fail.
                        PostMessage(eEvents.Verbose, "Step " + obj + ": " + (dlsResult != DLSResultEnum.DLSResult_Pass ? "Fail" : "Pass"));
                        Trace.WriteLine(dlsResult);
                    }
                }
                catch (Exception ex)
                {
                    // Load, construction and run errors are only traced; the button is re-enabled
                    // below either way.
                    Trace.WriteLine(ex);
                }

            }
            btnExecute2.Enabled = true;
        }

        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears the text box the context menu belongs to.
            textBox1.Clear();
        }

        private void copyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the text box's current selection to the clipboard.
            textBox1.Copy();
        }

        /// <summary>
        /// On attach, InitializeComponent runs only when the parent is a ContainerControl and the
        /// control has no children yet. checkSaveProps being null marks first-time setup of tracing
        /// and checkboxes. The tree, grid and GUI are refreshed on every attach, and a Form parent
        /// gets the closing handler. On detach, the selection parked on the tree is restored.
        /// </summary>
        internal void BaseTestCase_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // The constructor has built the controls; the trace box and the save checkboxes
                // are set up once, on the first parent.
                if (this.Parent is ContainerControl && this.Controls.Count == 0)
                    InitializeComponent();
                if (checkSaveProps == null)
                {
                    InitializeTracing();
                    // The checkboxes are placed through PropertyGrid internals of the .NET
                    // Framework; where those differ (Mono) they are made but not placed.
                    try { InitializeCheckBoxes(); }
                    catch (Exception ex) { Trace.WriteLine(ex); }
                }
                InitializeTreeViewPropertyGrid();
                UpdateGUI();
                if (this.Parent is Form)
                {
                    ((Form)this.Parent).FormClosing += new FormClosingEventHandler(BaseTestCase_FormClosing);
                }
            }
            else
            {
                // While detached, treeView1.Name is read as an XPath and treeView1.Tag as the step
                // object held there. The matching node gets the object back, the name is reset and
                // the node is reselected.
                TreeNode OldSelected = GetTreeNodeFromXPath(treeView1.Name, null);

                treeView1.Name = "treeView1";
                if (OldSelected != null)
                {
                    OldSelected.Tag = treeView1.Tag;
                    treeView1.Tag = null;

                    treeView1.SelectedNode = OldSelected;
                }
                // Clearing the break flag means the next execute click runs a step instead of
                // storing it.
                m_bToBreak = false;
            }
        }

        private void BaseTestCase_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form frm = (Form)sender;
            // The handler is removed first, so each attach adds exactly one subscription. The
            // control is then taken off the form, with layout suspended and no layout pass on
            // resume.
            frm.FormClosing -= new FormClosingEventHandler(BaseTestCase_FormClosing);
            frm.SuspendLayout();
            frm.Controls.Remove(this); //is not getting Disposed
            frm.ResumeLayout(false);
        }

        /// <summary>
        /// Any edit enables OK for Configuration steps. If the edited item sits under a non-array
        /// property, the parent's whole value is written back onto the selected step, so an edit
        /// inside an expanded value reaches the step object.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            try
            {
                if (m_StepType == StepType.Configuration)
                {
                    //distributed to enable the larger array panels
                    btnOK.Enabled = true;
                }
                GridItem gridItem = e.ChangedItem.Parent;
                if (gridItem != null && gridItem.PropertyDescriptor != null && !gridItem.PropertyDescriptor.PropertyType.IsArray)
                {
                    gridItem.PropertyDescriptor.SetValue(treeView1.SelectedNode.Tag, gridItem.Value);
                }
                // Marking changed steps, updating checkboxes and refreshing the grid are all
                // posted asynchronously to the UI thread.
                del_voidTreeNode marci_dlgt = new del_voidTreeNode(MarkChangedSteps);
                // BeginInvoke queues the three calls to run after this handler returns, in the
                // order they are posted: marking, checkbox update, then refresh.
                this.BeginInvoke(marci_dlgt, treeView1.SelectedNode);

                del_voidString uch_dlgt = new del_voidString(UpdateCheckBoxes3);
                // Array elements are labelled like "[0]", so their array property's label is
                // passed instead, e.g. "Gains" rather than "[0]".
                if (e.ChangedItem.Label.StartsWith("["))
                {
                    this.BeginInvoke(uch_dlgt, e.ChangedItem.Parent.Label);
                }
                else
                {
                    this.BeginInvoke(uch_dlgt, e.ChangedItem.Label);
                }

                del_voidVoid pgr_dlgt = new del_voidVoid(PropertyGridRefresh);
                this.BeginInvoke(pgr_dlgt);

            }
            catch (Exception ex)
            {
                // Any error while handling the change is shown to the user with its stack trace.
                MessageBox.Show("Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Snapshots the newly selected property's value into oldPropElem through
        /// SerializeProperty, giving a before-edit copy. Reselecting the same descriptor keeps the
        /// first snapshot, and items with no descriptor, such as categories, are ignored.
        /// </summary>
        private void propertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            bool bflg = oldGridItem != null && e.NewSelection.PropertyDescriptor == oldGridItem.PropertyDescriptor;// if we actually "changed" the item, not just select again
            if (!bflg && e.NewSelection.PropertyDescriptor != null)
            {
                oldGridItem = e.NewSelection;
                oldPropElem = new XmlDocument().CreateElement(e.NewSelection.PropertyDescriptor.Name);
                SerializeProperty(e.NewSelection.Value, oldPropElem);
            }
        }

        private void PropertyGridRefresh()
        {
            // Posted from propertyGrid1_PropertyValueChanged so the grid redraws after the step
            // has been updated.
            propertyGrid1.Refresh();
        }

        /// <summary>
        /// Saves, then, only when hosted in a form, appends "*" to its title and closes it; closing
        /// runs BaseTestCase_FormClosing, which detaches this control.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Save();
            if (this.Parent != null && this.Parent is Form)
            {
                Form frm = ParentForm;
                frm.Text = frm.Text + "*"; // set DR2 as modified 
                ParentForm.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the host form without calling Save, so grid edits are not saved.
            if (this.Parent != null && this.Parent is Form)
            {
                ((Form)this.Parent).Close();
            }
        }

        /// <summary>
        /// Configuration makes any grid edit enable the OK button.
        /// </summary>
        public StepType StepType
        {
            get { return m_StepType; }
            set { m_StepType = value; }
        }

        /// <summary>
        /// Write-only; stores the given elements in m_XmlElemTCArray.
        /// </summary>
        public XmlElement[] EditableXMLElement { set { m_XmlElemTCArray = value; } }
        /// <summary>
        /// Gets and sets m_XmlContent as is.
        /// </summary>
        internal string XmlContent { get { return m_XmlContent; } set { m_XmlContent = value; } }
        #endregion
    }
}
