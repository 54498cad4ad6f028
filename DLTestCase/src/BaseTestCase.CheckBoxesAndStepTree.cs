/*
 * Shows a step tree beside a property grid. Each visible grid row gets a "shadow" checkbox that
 * records whether that property is saved, keyed in shadowChecks by the selected node's XPath plus
 * the property label. The checkboxes are positioned by reading private members of the grid's
 * internal view through reflection. The tree is built by walking step objects and assemblies
 * through reflection. Selecting a node shows either a custom editor or the grid, and expanding a
 * node bolds the visible steps whose values differ from their declared defaults.
 * InitializeCheckBoxes must run before any grid event so the checkbox array and hooks exist.
 * visiblePropRows drives whether UpdateCheckBoxes rebuilds the label mapping or UpdateCheckBoxes2
 * only moves the boxes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Serialization.Advanced;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Linq;

using Miroria.TestManager;
using DevelopmentLibraryServices;

namespace DLTestCase
{
    public partial class BaseTestCase : UserControl, ITestCase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Creates a fixed pool of 48 hidden checkboxes and hooks grid events so they can be
        /// remapped and moved later. The pool is never resized, so checkbox i stands for grid entry
        /// i.
        /// </summary>
        private void InitializeCheckBoxes()
        {
            checkSaveProps = new CheckBox[48];
            for (int i = 0; i < checkSaveProps.Length; i++)
            {
                checkSaveProps[i] = new CheckBox();
                checkSaveProps[i].AutoSize = true;
                // This is only a starting spot; UpdateCheckBoxes2 sets the real position next to
                // the grid once a row location is known.
                checkSaveProps[i].Location = new Point(491, 44 + 26 * i);
                checkSaveProps[i].Name = "checkBox" + (i + 1);
                checkSaveProps[i].Size = new Size(15, 14);
                checkSaveProps[i].Visible = false;
                checkSaveProps[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                checkSaveProps[i].UseVisualStyleBackColor = true;
                checkSaveProps[i].FlatStyle = FlatStyle.Flat;
                // Every box shares one handler, which tells boxes apart by their Tag (the property
                // label).
                checkSaveProps[i].CheckedChanged += new EventHandler(BaseTestCase_CheckedChanged);
                checkSaveProps[i].Margin = new Padding(0, 0, 0, 0);
                checkSaveProps[i].Padding = new Padding(0, 0, 0, 0);
            }

            // A new selection asks for a full remap (-2), while a sort change or scroll only asks
            // for repositioning (-1).
            this.propertyGrid1.SelectedObjectsChanged += new EventHandler(propertyGrid1_SelectedObjectsChanged);
            this.propertyGrid1.PropertySortChanged += new EventHandler(propertyGrid1_PropertySortChanged);
            this.propertyGrid1.Scroll += new ScrollEventHandler(propertyGrid1_Scroll);

            // Reflect on private fields and methods in the property grid so as to achieve the most optimal position for the shadow checkboxes 
            // Paint, Outline Click
            this.propertyGrid1.Paint += new PaintEventHandler(this.propertyGrid1_Paint);
            // The internal view is read from a private "gridView" field on the base type of the
            // grid's runtime type. The same lookup is repeated in each Update method.
            Control propertyGridView = (Control)this.propertyGrid1.GetType().BaseType.GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.propertyGrid1);
            propertyGridView.Paint += new PaintEventHandler(this.propertyGrid1_Paint);

            // Scroll
            VScrollBar scrollBar = (VScrollBar)propertyGridView.GetType().GetProperty("ScrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(propertyGridView, null);
            scrollBar.Scroll += new ScrollEventHandler(propertyGrid1_Scroll);

            // Outline Click
            FieldInfo ehOutlineClickField = propertyGridView.GetType().GetField("ehOutlineClick", BindingFlags.NonPublic | BindingFlags.Instance);
            System.Delegate d = (System.Delegate)ehOutlineClickField.GetValue(propertyGridView);
            // The private field holds the view's existing outline-click delegate, so our handler
            // is appended with Delegate.Combine and written back. The grid's own expand/collapse
            // handling stays in place.
            System.Delegate newEventHandler = System.Delegate.Combine(d, new EventHandler(propertyGrid1_GridEntryOutlineClick));
            ehOutlineClickField.SetValue(propertyGridView, newEventHandler);
        }

        /// <summary>
        /// Maps each grid entry to the checkbox at the same index, restores its checked state from
        /// shadowChecks and hides the boxes of entries that are not properties. Any exception,
        /// including an entry index past the pool, leaves the boxes as they are.
        /// </summary>
        private void UpdateCheckBoxes()
        {
            try
            {
                Control propertyGridView = (Control)this.propertyGrid1.GetType().BaseType.GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.propertyGrid1);
                GridItemCollection properties = (GridItemCollection)propertyGridView.GetType().InvokeMember("GetAllGridEntries", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, propertyGridView, null);
                string xPathFromTreeNode = GetXPathFromTreeNode(treeView1.SelectedNode);

                int i = 0;
                for ( ; properties != null && i < properties.Count; i++)
                    if (properties[i].GetType().Name == "PropertyDescriptorGridEntry")
                    {
                        // Tag is set before Checked so that, if Checked changes,
                        // BaseTestCase_CheckedChanged files the value under this property's label
                        // rather than the previous one.
                        checkSaveProps[i].Tag = properties[i].Label;

                        // Place default checkbox value as saved in the node file
                        string id = xPathFromTreeNode + "." + properties[i].Label;
                        // An exact key wins. For example, with node path P and label Name the key
                        // is "P.Name".
                        if (shadowChecks.ContainsKey(id))
                            checkSaveProps[i].Checked = shadowChecks[id];
                        else
                        {
                            // With no exact key, the first stored key that begins with the id
                            // gives the state, in the order the Keys collection yields them. For
                            // example, id "P.Items" takes the value of "P.Items.Count". With no
                            // such key the box is unchecked.
                            bool checkState = false;
                            foreach (string key in shadowChecks.Keys)
                                if (key.StartsWith(id))
                                {
                                    checkState = shadowChecks[key];
                                    break;
                                }
                            checkSaveProps[i].Checked = checkState;
                        }

                        // Disable shadow checkboxes for properties belonging to ReadOnly Swaficators
                        checkSaveProps[i].Enabled = (treeView1.SelectedNode.Tag is ICommitStep);
                    }
                    else
                    {
                        checkSaveProps[i].Tag = null;
                        checkSaveProps[i].Visible = false;
                    }
                // Boxes past the last grid entry lose their tag, so UpdateCheckBoxes2 skips them
                // and they stay hidden.
                for ( ; i < checkSaveProps.Length; i++)
                {
                    checkSaveProps[i].Tag = null;
                    checkSaveProps[i].Visible = false;
                }
            }
            catch { } 
        }

        /// <summary>
        /// Seeds shadowChecks from m_XmlContent, walking every element in document order. Each
        /// element with children or non-empty inner XML gets its full XPath as a key.
        /// </summary>
        private void UpdateShadowCheckBoxes()
        {
            XmlDocument XDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the XML are not fetched while
            // loading.
            XDoc.XmlResolver = null;
            XDoc.LoadXml(m_XmlContent);
            XPathNavigator XNav = XDoc.CreateNavigator();
            while (XNav.MoveToFollowing(XPathNodeType.Element))
                if (HasChildren(XNav) || XNav.InnerXml != "")
                {
                    string id = GetFullXPathFromNavigator(XNav);
                    // Only missing keys are set to true, so a state already stored by the user
                    // survives a reload.
                    if (!shadowChecks.ContainsKey(id)) shadowChecks[id] = true;
                }
        }

        /// <summary>
        /// Positions the tagged checkboxes beside the grid row of their property. The work is
        /// skipped when the grid's private visible-row count equals the cached visiblePropRows.
        /// </summary>
        private void UpdateCheckBoxes2()
        {
            try
            {
                Control propertyGridView = (Control)this.propertyGrid1.GetType().BaseType.GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.propertyGrid1);
                int gridViewVisibleRows = (int)propertyGridView.GetType().GetField("visibleRows", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(propertyGridView);
                // The handlers set visiblePropRows to -1 or -2, so the next call no longer matches
                // the cached count and lays the boxes out again. This line then caches the current
                // count.
                if (gridViewVisibleRows == visiblePropRows) return; else visiblePropRows = gridViewVisibleRows;

                // Boxes sit 6 pixels to the right of the grid's right edge, whatever the grid's
                // width.
                int left = propertyGrid1.Location.X + propertyGrid1.Size.Width + 6;
                for (int i = 0; i < checkSaveProps.Length; i++)
                {
                    if (checkSaveProps[i].Tag == null) continue;
                    string label = (string)checkSaveProps[i].Tag;
                    // The private GetPropertyLocation returns -1 when the row is not shown.
                    // Otherwise it packs the row's top in the high 16 bits.
                    int valueRect = (int)propertyGridView.GetType().GetMethod("GetPropertyLocation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(propertyGridView, new object[] { label, true, false });
                    if (valueRect != -1)
                    {
                        int valueLeft = valueRect & 0xFFFF;
                        // For example, 0x00340010 gives a top of 0x34 = 52, so the box goes to Y =
                        // 26 + 52 = 78.
                        int valueTop = (valueRect & unchecked((int)0xFFFF0000)) >> 16;
                        checkSaveProps[i].Location = new Point(left, 26 + valueTop);
                        checkSaveProps[i].Visible = true;
                    }
                    else checkSaveProps[i].Visible = false;
                    // A box is added to Panel2 the first time it is placed, so each box is added
                    // once.
                    if (checkSaveProps[i].Parent == null) this.splitContainer1.Panel2.Controls.Add(checkSaveProps[i]);
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks the box of the property with the given label when its current value is non-null
        /// and differs from its DefaultValueAttribute. It then stores the box's state in
        /// shadowChecks. It only ever sets a box, never clears one.
        /// </summary>
        private void UpdateCheckBoxes3(string label)
        {
            try
            {
                Control propertyGridView = (Control)this.propertyGrid1.GetType().BaseType.GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.propertyGrid1);
                GridItemCollection properties = (GridItemCollection)propertyGridView.GetType().InvokeMember("GetAllGridEntries", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, propertyGridView, null);

                for (int i = 0; properties != null && i < properties.Count; i++)
                    if (properties[i].Label == label && properties[i].GetType().Name == "PropertyDescriptorGridEntry")
                    {
                        PropertyDescriptor currentPropDesc = properties[i].PropertyDescriptor;
                        AttributeCollection Attributes = currentPropDesc.Attributes;
                        if (Attributes != null)
                        {
                            DefaultValueAttribute attrDefault = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
                            if (attrDefault != null)
                            {
                                object defaultValue = currentPropDesc.GetValue(propertyGrid1.SelectedObject);
                                // For example, a default of 0 and a current value of 5 checks the
                                // box. A null value or a value equal to the default leaves the box
                                // as it was.
                                if (!(defaultValue == null || defaultValue.Equals(attrDefault.Value)))
                                    checkSaveProps[i].Checked = true;
                            }
                        }
                        // The state is stored even when no default applies, so the key exists for
                        // the next UpdateCheckBoxes.
                        shadowChecks[GetXPathFromTreeNode(treeView1.SelectedNode) + "." + properties[i].Label] = checkSaveProps[i].Checked;
                    }
            }
            catch { }
        }

        /// <summary>
        /// Records a user's or the code's change of a shadow box under the selected node's XPath
        /// plus the box's Tag.
        /// </summary>
        private void BaseTestCase_CheckedChanged(object sender, EventArgs e)
        {
            // Tag holds the property label that UpdateCheckBoxes set. A box whose tag was cleared
            // records nothing.
            string xPathFromTreeNode = (string)((CheckBox)sender).Tag;
            if (xPathFromTreeNode != null)
                shadowChecks[GetXPathFromTreeNode(treeView1.SelectedNode) + "." + xPathFromTreeNode] = ((CheckBox)sender).Checked;
            // In a configuration step, any change to a checkbox enables OK.
            if (m_StepType == StepType.Configuration)
                btnOK.Enabled = true;
        }

        /// <summary>
        /// The value -2 makes the next paint rebuild the label mapping through UpdateCheckBoxes
        /// before placing the boxes.
        /// </summary>
        private void propertyGrid1_SelectedObjectsChanged(object sender, EventArgs e)
        {
            visiblePropRows = -2;
        }

        /// <summary>
        /// The value -1 only forces the next UpdateCheckBoxes2 to reposition. The label mapping is
        /// kept.
        /// </summary>
        private void propertyGrid1_PropertySortChanged(object sender, EventArgs e)
        {
            visiblePropRows = -1;
        }

        /// <summary>
        /// Scrolling moves rows without repainting the boxes' positions, so the layout is redone at
        /// once.
        /// </summary>
        private void propertyGrid1_Scroll(object sender, ScrollEventArgs e)
        {
            visiblePropRows = -1;
            UpdateCheckBoxes2();
        }

        private void propertyGrid1_GridEntryOutlineClick(object s, EventArgs e)
        {
            visiblePropRows = -1;
            UpdateCheckBoxes2();
        }

        /// <summary>
        /// UpdateCheckBoxes2 caches the real row count, so a -2 request triggers UpdateCheckBoxes
        /// only once per selection change.
        /// </summary>
        private void propertyGrid1_Paint(object sender, PaintEventArgs e)
        {
            if (visiblePropRows == -2) UpdateCheckBoxes();
            UpdateCheckBoxes2();
        }

        /// <summary>
        /// Loads the assembly at the given path and creates the named type through its
        /// parameterless constructor, public or not. It then sets the instance's private m_Parent
        /// to this control. A missing type, constructor or field ends in an exception to the
        /// caller.
        /// </summary>
        private object DynamicStep(string FullName, string Name)
        {
            Assembly DLL = Assembly.LoadFrom(FullName);
            Type DLLType = DLL.GetType(Name);
            ConstructorInfo ctor = DLLType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            object returnObj = ctor.Invoke(null);
            DLLType.GetField("m_Parent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(returnObj, this);
            return returnObj;
        }

        /// <summary>
        /// Trace.Listeners is process-wide, so Trace output from anywhere, including the
        /// step-loading errors below, goes to the listener built around textBox1. Each call adds
        /// one more listener named "DL2".
        /// </summary>
        private void InitializeTracing()
        {
            richTextBox1.Text = Resources.CodeString;
            TextWriterTraceListenerWithTime DL2Appender = new TextWriterTraceListenerWithTime(textBox1);
            DL2Appender.Name = "DL2";
            Trace.Listeners.Add(DL2Appender);  
        }

        /// <summary>
        /// Chooses the tree label for elem. It is the name of the parent's public readable property
        /// that holds elem by reference, either as a step or as an array of steps. Otherwise it is
        /// elem's type name.
        /// </summary>
        private static string GetPropertyName(object elem, object obj)
        {
            string strCollectionName = elem.GetType().Name;
            if (obj != null)
            {
                object[] attrs = obj.GetType().GetCustomAttributes(typeof(BrowsableAttribute), false);
                // A type without a BrowsableAttribute counts as browsable. Only attributes
                // declared directly on the type are read, not inherited ones.
                if ((attrs != null && attrs.Length > 0) ? ((BrowsableAttribute)attrs[0]).Browsable : true)
                {
                    attrs = elem.GetType().GetCustomAttributes(typeof(BrowsableAttribute), false);
                    if ((attrs != null && attrs.Length > 0) ? ((BrowsableAttribute)attrs[0]).Browsable : true)
                    {
                        PropertyInfo[] properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                        foreach (PropertyInfo property in properties)
                        {
                            // The name shown is the parent property that holds this step directly,
                            // or an array of steps; falling back to the type name when none
                            // matches or any level is hidden. The attributes are read only for a
                            // property that holds it (a node holds many steps).
                            if (property.CanRead && (property.PropertyType.GetInterface("IStep") != null || (property.PropertyType.GetElementType() != null && property.PropertyType.GetElementType().GetInterface("IStep") != null)) && property.GetValue(obj, null) == elem)
                            {
                                attrs = property.GetCustomAttributes(typeof(BrowsableAttribute), false);
                                if ((attrs != null && attrs.Length > 0) ? !((BrowsableAttribute)attrs[0]).Browsable : false) continue;
                                attrs = property.PropertyType.GetCustomAttributes(typeof(BrowsableAttribute), false);
                                if ((attrs != null && attrs.Length > 0) ? !((BrowsableAttribute)attrs[0]).Browsable : false) continue;
                                strCollectionName = property.Name;
                                break;
                            }
                        }
                    }
                }
            }
            return strCollectionName;
        }

        // The steps on the path being walked: a member that leads back to one of them is left out.
        private readonly List<object> m_WalkPath = new List<object>();

        /// <summary>
        /// Adds a node under node for element when element, or anything below it, implements the
        /// interface named like t. It returns a positive count when something was added and 0 when
        /// the branch is pruned.
        /// </summary>
        private int GetAllSteps(Object element, Type t, ref TreeNode node, object obj = null)
        {
            int nodeCount = 0;
            TreeNode arrNode = null;
            // Null elements, hidden elements and elements already on the current walk path yield
            // 0, which stops cycles through Elements.
            if (element == null || m_WalkPath.Contains(element)) return nodeCount;
            AttributeCollection attributes = TypeDescriptor.GetAttributes(element);
            BrowsableAttribute browsableAttribute = (BrowsableAttribute)attributes[typeof(BrowsableAttribute)];
            if (browsableAttribute != null ? (!browsableAttribute.Browsable) : false) return nodeCount;
            // The match is by interface name only, so any interface with the same simple name
            // counts.
            if (element.GetType().GetInterface(t.Name) != null)
            {
                arrNode = new TreeNode(GetPropertyName(element, obj));
                arrNode.Tag = element;
                nodeCount++;
            }
            if (element is IStep)
            {
                if (arrNode == null) arrNode = new TreeNode(GetPropertyName(element, obj));
                arrNode.Tag = element;
                if (element is IElement)
                    try
                    {
                        // The element stays on m_WalkPath only while its children are walked. The
                        // finally block removes it even when Elements throws, so a sibling branch
                        // may still list the same object.
                        m_WalkPath.Add(element);
                        Object[] array_Objects = ((IElement)element).Elements;
                        // Only the first occurrence of an equal item is walked. For example, in
                        // [A, B, A] the last A matches position 0 and is skipped.
                        for (int i = 0; i < array_Objects.Length; i++)
                            if (Array.IndexOf(array_Objects, array_Objects[i], 0, i) <= -1) // Checks if the current element has already been listed (m_WalkPath stops infinite recursion)
                                nodeCount += GetAllSteps(array_Objects[i], t, ref arrNode, element);
                    }
                    catch (Exception ex) { Trace.WriteLine(ex); }
                    finally { m_WalkPath.Remove(element); }
            }
            // Array items are walked with the array as parent. An array's own properties hold no
            // steps, so each item is labelled with its type name.
            if (element is System.Array)
            {
                if (arrNode == null) arrNode = new TreeNode(GetPropertyName(element, obj));
                arrNode.Tag = element;
                System.Array steps = (System.Array)element;
                foreach (object step in steps) nodeCount += GetAllSteps(step, t, ref arrNode, element);
            }
            // A node is attached only when its count is positive. For example, a matching leaf
            // counts 1 for the match and 1 for being added, returning 2. A non-matching IStep
            // holding that leaf then returns 3.
            if (nodeCount > 0)
            {
                node.Nodes.Add(arrNode);
                nodeCount++; // Used for current node being added to tree view
            }
            return nodeCount;
        }

        /// <summary>
        /// Builds one container node named after the assembly, holding a subtree for each concrete
        /// type that implements t. The container is attached only if some subtree was added.
        /// </summary>
        private int GetAllSteps(Assembly asm, Type t, ref TreeNode node)
        {
            int nodeCount = 0;
            TreeNode containerNode = new TreeNode(asm.GetName().Name);

            Type[] types = new Type[0];
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e)
            {
                // After a partial load, e.Types holds null for each type that failed, hence the
                // null check below.
                types = e.Types;
            }

            foreach (Type type in types)
            {
                if (type != null && type.GetInterface(t.Name) != null && !type.IsAbstract && GetTreeNodeFromType(type, containerNode) == null) // Skip task already added since it is already in the tree
                    try
                    {
                        object obj = null;
                        // A type registered in CCompositeStep.m_Singletons reuses that instance,
                        // so it is not constructed again and its m_Parent is left untouched.
                        if (CCompositeStep.m_Singletons.Contains(type.FullName))
                            obj = CCompositeStep.m_Singletons[type.FullName];
                        else
                        {
                            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
                            obj = ctor.Invoke(null);
                            // DLS steps (BaseStep) of the step assemblies hold no m_Parent.
                            FieldInfo parentField = type.GetField("m_Parent", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (parentField != null) parentField.SetValue(obj, this);
                        }
                        // No parent object is passed, so each top-level node is labelled with its
                        // type name.
                        nodeCount += GetAllSteps(obj, t, ref containerNode);
                    }
                    catch (Exception ex) { Trace.WriteLine("Failed to load step: " + type.Name + " " + ex); }
            }
            if (nodeCount > 0)
            {
                node.Nodes.Add(containerNode);
                nodeCount++; // Used for current node being added to tree view
            }
            return nodeCount;
        }

        /// <summary>
        /// Returns 1 as soon as the assembly holds a concrete type implementing t with a
        /// parameterless constructor, and 0 otherwise. Nothing is constructed.
        /// </summary>
        private int GetAnySteps(Assembly asm, Type t)
        {
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            foreach (Type type in types)
                try
                {
                    if (type.GetInterface(t.Name) != null && !type.IsAbstract)
                    {
                        ConstructorInfo ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
                        // A null type left by a partial load throws inside the try and is skipped
                        // like any other failure.
                        if (ctor != null) return 1;
                    }
                }
                catch { }
            return 0;
        }

        /// <summary>
        /// MarkChangedSteps only marks visible nodes, so running it on the expanded node marks the
        /// children that just became visible.
        /// </summary>
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            del_voidTreeNode _del = new del_voidTreeNode(MarkChangedSteps);
            // Marking is posted to the UI thread so that expanding a node does not wait for the
            // default comparisons.
            this.BeginInvoke(_del, e.Node);
        }

        /// <summary>
        /// The same result-folder, process-name and serializer condition as in AfterSelect,
        /// combined with the node test, refuses the selection outright.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Exit if in loading state
            if (m_strResultFolder == "" && !ProcessName.StartsWith("DLTestCaseWizard") && UseDataContractSerializer && FindParentNode(e.Node, "UEUtils"))
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Shows the selected step: a custom editor named by the object's EditorAttribute, the
        /// object itself if it is a UserControl, or else the property grid.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Setting SelectedObject raises SelectedObjectsChanged, which asks the next paint for
            // a full checkbox remap.
            propertyGrid1.SelectedObject = treeView1.SelectedNode.Tag;

            if ((propertyGrid1.SelectedObject != null))
            {
                try
                {
                    object obj = treeView1.SelectedNode.Tag;
                    AttributeCollection attributes = TypeDescriptor.GetAttributes(obj);
                    EditorAttribute editorAttribute = (EditorAttribute)attributes[typeof(EditorAttribute)];

                    if (editorAttribute != null)
                    {
                        string strEditorName = editorAttribute.EditorTypeName;
                        try
                        {
                            // The DLL name is the editor type name up to its first dot. For
                            // example, "Foo.Bar.Editor" gives "Foo.dll". A name without a dot
                            // throws here, and control falls through to the property grid below.
                            string strDLL = strEditorName.Substring(0, strEditorName.IndexOf(".")) + ".dll";

                            UserControl customEditorControl = (UserControl)DynamicEditor(strDLL, strEditorName, obj);
                            splitContainer1.Panel2.Controls.RemoveByKey("userControl1");
                            splitContainer1.Panel2.Controls.Remove(this.propertyGrid1);
                            customEditorControl.Dock = DockStyle.Fill;
                            customEditorControl.Location = new System.Drawing.Point(0, 0);
                            // Both custom-control paths use the key "userControl1", so one
                            // RemoveByKey call drops whichever editor was shown before.
                            customEditorControl.Name = "userControl1";
                            customEditorControl.Size = splitContainer1.Panel2.Size;
                            customEditorControl.TabIndex = 1;
                            splitContainer1.Panel2.Controls.Add(customEditorControl);

                            btnOK.Enabled = true;
                            return;
                        }
                        catch { }
                    }
                    else
                        if (treeView1.SelectedNode.Tag is UserControl)
                        {
                            UserControl customEditorControl = (UserControl)treeView1.SelectedNode.Tag;
                            splitContainer1.Panel2.Controls.RemoveByKey("userControl1");
                            splitContainer1.Panel2.Controls.Remove(this.propertyGrid1);
                            customEditorControl.Dock = DockStyle.Fill;
                            customEditorControl.Location = new System.Drawing.Point(0, 0);
                            customEditorControl.Name = "userControl1";
                            // Dock is Fill, so the control is resized to Panel2 after being added,
                            // whatever size is set here.
                            customEditorControl.Size = new System.Drawing.Size(242, 280);
                            customEditorControl.TabIndex = 1;
                            splitContainer1.Panel2.Controls.Add(customEditorControl);

                            btnOK.Enabled = true;
                            return;
                        }
                    // This is reached with no editor or when loading the editor failed; the grid
                    // is put back if it was removed.
                    splitContainer1.Panel2.Controls.RemoveByKey("userControl1");
                    if (!splitContainer1.Panel2.Controls.ContainsKey("propertyGrid1"))
                        splitContainer1.Panel2.Controls.Add(this.propertyGrid1);

                    // Defaults are applied to the step first, and SelectedObject is assigned again
                    // so the grid shows the updated values.
                    MakeStepDefaults(treeView1.SelectedNode);
                    propertyGrid1.SelectedObject = obj;
                    // Under this condition the grid is editable only when FindParentNode reports
                    // "SS" for the node.
                    if (m_strResultFolder == "" && !ProcessName.StartsWith("DLTestCaseWizard") && UseDataContractSerializer)
                    {
                        if (FindParentNode(treeView1.SelectedNode, "SS"))
                            propertyGrid1.Enabled = true;
                        else
                            propertyGrid1.Enabled = false;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Marks steps which would be changed following an auto-reload
        /// </summary>
        /// <param name="node">The top most tree node to start processsing from, null means process all nodes</param>
        private void MarkChangedSteps(TreeNode node)
        {
            // A null node means every root node in the tree.
            if (node == null)
            {
                foreach (TreeNode rootNode in treeView1.Nodes) MarkChangedSteps(rootNode);
                return;
            }
            else
            {
                // Hidden nodes are only recursed through, not checked, so collapsed branches keep
                // their font until they are expanded.
                if (node.IsVisible)
                {
                    // A changed step is shown in bold. An unchanged one goes back to the tree's
                    // font.
                    if (MarkStepChanged(node))
                    {
                        node.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                        node.Text = node.Text + string.Empty;
                    }
                    else node.NodeFont = null;
                }
                foreach (TreeNode subNode in node.Nodes) MarkChangedSteps(subNode);
            }
        }

        /// <summary>
        /// Checks if a step would be changed following a reload
        /// </summary>
        /// <param name="SelectedNode">Step to be checked</param>
        /// <returns>True if the step would be changed else false</returns>
        private bool MarkStepChanged(TreeNode SelectedNode)
        {
            // MarkStepChanged applies the step's defaults before comparing its values with them.
            MakeStepDefaults(SelectedNode);

            object obj = SelectedNode.Tag;
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(obj);
            // The result is true at the first browsable, writable property whose non-null value
            // differs from its DefaultValueAttribute. Properties without a default or with a null
            // value never count.
            foreach (PropertyDescriptor prop in properties)
                if (prop.IsBrowsable && !prop.IsReadOnly && prop.Name != "ReflectPropertyDescriptor")
                {
                    System.ComponentModel.AttributeCollection Attributes = prop.Attributes;
                    if (Attributes != null)
                    {
                        DefaultValueAttribute attrDefault = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
                        if (attrDefault != null)
                        {
                            object value = prop.GetValue(obj);
                            // For example, a default of 0 and a value of 5 returns true at once.
                            if (value != null)
                            {
                                // An array property is compared by content against its default.
                                if (value is System.Array) { if (!ArraysEqual((System.Array)value, (System.Array)attrDefault.Value)) return true; }
                                else if (!value.Equals(attrDefault.Value)) return true;
                            }
                        }
                    }
                }
            return false;
        }

        /// <summary>
        /// Equal references match and a single null does not. Otherwise arrays of the same length
        /// are compared by their serialized strings, so two separate arrays with the same content
        /// are equal.
        /// </summary>
        private static bool ArraysEqual(System.Array a1, System.Array a2)
        {
            if (object.ReferenceEquals(a1, a2)) return true;
            if (a1 == null || a2 == null) return false;
            if (a1.Length != a2.Length) return false;
            // The length check above avoids serializing arrays that already differ in size.
            string sA1 = Create2DArrayUsingBinarySerializer(a1);
            string sA2 = Create2DArrayUsingBinarySerializer(a2);
            if (sA1 == sA2) return true;
            else return false;
        }

        /// <summary>
        /// Applies MakeStepDefaults to node and every descendant, visible or not; a null node means
        /// every root.
        /// </summary>
        private void MakeStepsDefaults(TreeNode node)
        {
            if (node == null)
            {
                foreach (TreeNode rootNode in treeView1.Nodes) MakeStepsDefaults(rootNode);
                return;
            }
            else
            {
                MakeStepDefaults(node);
                foreach (TreeNode subNode in node.Nodes) MakeStepsDefaults(subNode);
            }
        }
    }
}
