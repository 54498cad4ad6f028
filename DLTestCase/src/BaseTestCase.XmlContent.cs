/*
 * Restores a step's saved XML into the tree of objects the editor shows, snapshots each tree
 * node's serialized state, and on save writes back either a full serialization of the selected
 * object or only what differs from the snapshot. UpdateGUI calls LoadXmlContentUntilCurrentStep,
 * which replays the content of earlier steps of the same type and takes the snapshot with
 * StoreTreeContent just before applying the current step. Save compares that snapshot in
 * shadowXmlContent with a fresh serialization through DiffXmlContent, DiffXmlDocument and
 * DiffXmlNode. These walk both documents in lockstep and build a new document through
 * CreateXmlNode and AddNodeToXmlDocument. The snapshot must therefore exist before Save runs, and
 * shadowChecks, m_XmlContent and the tree view are shared along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Xml.XPath;
using System.Runtime.Serialization.Json;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using DevelopmentLibraryServices;
using NationalInstruments.TestStand.Interop.API;



namespace DLTestCase
{
    public partial class BaseTestCase : UserControl, Miroria.TestManager.ITestCase, System.ComponentModel.ICustomTypeDescriptor
    {
        /// <summary>
        /// Reloads content unless m_bToBreak is set, then picks the layout, and finally shows the
        /// second tab page only for Composite and Interactive steps.
        /// </summary>
        private void UpdateGUI()
        {
            if (!m_bToBreak)
                LoadXmlContentUntilCurrentStep();
            // An empty result folder outside a process whose name starts with DLTestCaseWizard
            // counts as design time: OK and Cancel are shown and the second panel is collapsed.
            // Any other case gets the runtime layout with the execute button.
            if (m_strResultFolder == "" && !ProcessName.StartsWith("DLTestCaseWizard"))
            {
                //For Design Time Mode
                btnOK.Visible = true;
                btnCancel.Visible = true;
                btnExecute1.Visible = false;
                splitContainer0.Panel2Collapsed = true;
            }
            else
            {
                //For Runtime Mode
                btnOK.Visible = false;
                btnCancel.Visible = false;
                btnExecute1.Visible = true;
                splitContainer0.Panel2Collapsed = false;
            }
            btnExecute1.Enabled = true;

            if (m_StepType == StepType.Composite || m_StepType == StepType.Interactive)
            {
                // The count checks keep tabPage2 from being added twice. They also keep the
                // removal from ever taking the first tab.
                if (tabControl1.TabPages.Count <= 1)
                    tabControl1.TabPages.Add(tabPage2);
            }
            else
            {
                if (tabControl1.TabPages.Count > 1)
                    tabControl1.TabPages.Remove(tabControl1.TabPages[1]);
            }
        }

        /// <summary>
        /// When test case XML is present, finds the current step among all Step elements and
        /// replays the content of steps 0 to current in order, so the objects hold the state left
        /// by earlier steps. The snapshot is taken just before the current step is applied, so a
        /// later diff reflects only this step's changes. Without test case XML, m_XmlContent is
        /// loaded directly, with a snapshot first only in the wizard.
        /// </summary>
        private void LoadXmlContentUntilCurrentStep()
        {
            if (m_XmlElemTCArray != null)
            {
                ArrayList shadowContentList = new ArrayList();
                // m_XmlElemTCArray[0] is taken to be a direct child of the current Step element,
                // whose parent is the node searched for below.
                XmlDocument testCaseDoc = m_XmlElemTCArray[0].OwnerDocument;
                XmlNodeList stepNodeList = testCaseDoc.GetElementsByTagName("Step");
                XmlNode curStepNode = m_XmlElemTCArray[0].ParentNode;
                int iCurStepIndex = 0; // current step index
                int i = 0;
                // If the current step is not found, iCurStepIndex stays 0, so only the first step
                // is replayed and treated as current.
                while (i < stepNodeList.Count)
                {
                    if (stepNodeList[i].Equals(curStepNode))
                    {
                        iCurStepIndex = i;
                        break;
                    }
                    i++;
                }

                if (stepNodeList != null && stepNodeList.Count > 0)
                {
                    i = 0;
                    // Example: with the current step at index 2, steps 0, 1 and 2 are collected.
                    // The list gets one entry per step, so list positions match step positions.
                    while (i <= iCurStepIndex)
                    {
                        XmlNode stepNode = stepNodeList[i];
                        if (stepNode != null)
                        {
                            XmlNode stepTypeNode = GetChildNodeByName(stepNode, "Type");
                            XmlNode stepContentNode = GetChildNodeByName(stepNode, "Content");
                            // Only steps whose Type text equals the current step type contribute
                            // content. Other steps add an empty string, which LoadXmlContent
                            // skips.
                            if (stepTypeNode != null && stepContentNode != null && stepTypeNode.InnerText == m_StepType.ToString() && stepContentNode.InnerXml != "")
                                shadowContentList.Add(stepContentNode.InnerXml);
                            else
                                shadowContentList.Add("");
                        }
                        i++;
                    }
                    i = 0;
                    while (i < shadowContentList.Count)
                    {
                        bool bShadowTree = false;
                        // Only the current step is loaded with the GUI flag set, so tree selection
                        // and the checkbox update happen once. The snapshot needs
                        // treeView1.Nodes[0] to exist.
                        if (i == iCurStepIndex)
                        {
                            bShadowTree = true;
                            StoreTreeContent(treeView1.Nodes[0]);
                        }
                        LoadXmlContent((string)shadowContentList[i], bShadowTree);
                        i++;
                    }
                }
            }
            else if (ProcessName.StartsWith("DLTestCaseWizard"))
            {
                // The wizard snapshots the tree before its content is applied, so Save can diff
                // against the pre-edit state.
                StoreTreeContent(treeView1.Nodes[0]);
                LoadXmlContent(m_XmlContent, true);
            }
            else
            {
                LoadXmlContent(m_XmlContent, true);
            }
        }

        /// <summary>
        /// Walks the subtree depth-first and stores each tagged node's serialization in
        /// shadowXmlContent under the node's XPath, replacing any earlier entry. The node with
        /// XPath DLSMain.SS is serialized from m_DevLibSvcsRef with the data contract serializer
        /// instead of from its tag. A node whose serialization throws gets no entry; Save then
        /// writes that node's full serialization instead of a diff.
        /// </summary>
        private void StoreTreeContent(TreeNode curNode)
        {
            foreach (TreeNode node in curNode.Nodes)
            {
                if (node.Tag != null)
                {
                    object objTag = node.Tag;
                    string XPath = GetXPathFromTreeNode(node);
                    if (XPath != "")
                    {
                        try
                        {
                            string xmlContent;
                            if (XPath == "DLSMain.SS")
                                xmlContent = CreateXmlContentUsingDataContractSerializer(m_DevLibSvcsRef);
                            else
                                xmlContent = SerializeObject(objTag, XPath);
                            shadowXmlContent[XPath] = xmlContent;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Recursion runs for untagged nodes too, so tagged descendants under untagged
                // grouping nodes are still captured.
                StoreTreeContent(node);
            }

        }

        /// <summary>
        /// An empty string is a no-op. A root named SS is copied into m_DevLibSvcsRef.SS. Any other
        /// root must carry XPath and Type attributes in SERIALIZATION_NAMESPACE_URI; the XPath
        /// picks the tree node whose tag copies from the XML. Any exception ends in a message box
        /// rather than propagating.
        /// </summary>
        private void LoadXmlContent(string xmlContent, bool bGUI)
        {
            try
            {
                if (xmlContent != "")
                {
                    XmlDocument newDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the content are
                    // not fetched.
                    newDoc.XmlResolver = null;
                    newDoc.LoadXml(xmlContent);

                    // The root element is expected as the very first node, so the string should
                    // carry no XML declaration or leading comment.
                    XmlNode curNode = newDoc.FirstChild;
                    if (curNode != null)
                    {
                        if (curNode.Name == "SS")
                        {
                            XmlNodeList ContentList = m_XmlElemTCArray != null ? m_XmlElemTCArray[0].OwnerDocument.GetElementsByTagName("Content") : null;
                            XmlNodeList FileList = m_XmlElemTCArray != null ? m_XmlElemTCArray[0].OwnerDocument.GetElementsByTagName("File") : null;
                            // Before the SS copy, if the test case document has a non-empty File
                            // element, the first Content element takes its inner XML from the
                            // Content element of that file. Any failure while loading it,
                            // including a file with no Content element, surfaces as the .ncf
                            // message through the outer catch.
                            if (ContentList != null && FileList != null && ContentList.Count >= 1 && FileList.Count >= 1 && FileList[0].InnerText != "")
                            {
                                try
                                {
                                    XmlDocument doc = new XmlDocument();
                                    doc.XmlResolver = null;
                                    doc.Load(FileList[0].InnerText);
                                    XmlNodeList configList = doc.GetElementsByTagName("Content");
                                    ContentList[0].InnerXml = configList[0].InnerXml;
                                }
                                catch
                                {
                                    throw new Exception("Network Configuration File (.ncf) file is invalid.");
                                }
                            }

                            // Copy runs with the static BaseStep.bDeepCopy flag raised. The flag
                            // is lowered afterwards, so other Copy calls see it off.
                            BaseStep.bDeepCopy = true;
                            ((BaseStep)m_DevLibSvcsRef.SS).Copy(curNode);
                            BaseStep.bDeepCopy = false;
                        }
                        else
                        {
                            XmlAttribute xpathAttr = (XmlAttribute)curNode.Attributes.GetNamedItem("XPath", SERIALIZATION_NAMESPACE_URI);
                            XmlAttribute typeAttr = (XmlAttribute)curNode.Attributes.GetNamedItem("Type", SERIALIZATION_NAMESPACE_URI);
                            if (xpathAttr != null && typeAttr != null)
                            {
                                string xpath = xpathAttr.InnerText;
                                string typeName = typeAttr.InnerText;
                                TreeNode treeNode = GetTreeNodeFromXPath(xpath);
                                if (treeNode != null)
                                {
                                    try
                                    {
                                        // Tags that are not BaseStep land in the
                                        // InvalidCastException handler. There a public instance
                                        // method named Copy is invoked by reflection; if there is
                                        // none, the content is dropped without notice.
                                        DevelopmentLibraryServices.BaseStep baseStep = (DevelopmentLibraryServices.BaseStep)treeNode.Tag;
                                        baseStep.Copy(curNode);
                                    }
                                    catch (InvalidCastException)
                                    {
                                        object typeObj = treeNode.Tag;
                                        System.Reflection.MethodInfo mi = typeObj.GetType().GetMethod("Copy", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                                        if (mi != null)
                                        {
                                            mi.Invoke(typeObj, new object[] { curNode });
                                        }
                                    }
                                    // Selecting and focusing the node shows the freshly loaded
                                    // step to the user.
                                    if (bGUI)
                                    {
                                        treeView1.SelectedNode = treeNode;
                                        treeView1.Select();
                                    }
                                }
                            }
                        }

                        if (bGUI)
                        {
                            // UpdateShadowCheckBoxes is started through the delegate's
                            // BeginInvoke, so it runs on a thread-pool thread and this method
                            // returns without waiting for it.
                            del_voidVoid ch = new del_voidVoid(UpdateShadowCheckBoxes);
                            ch.BeginInvoke(null, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Serialize Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resolves a dot-separated path, where a segment may carry an [n] index, by consuming one
        /// segment per recursive call. Example: with "Action.FilterMgmt[5]", the first call finds
        /// the root whose text is Action. The next call matches the child "FilterMgmt[]" and
        /// returns its sixth child, or null when it has fewer than six.
        /// </summary>
        private TreeNode GetTreeNodeFromXPath(string xpath, TreeNode curNode = null)
        {
            string fullXPath = xpath;
            string[] names = fullXPath.Split('.');
            if (curNode == null)
            {
                // A path with a known prefix is tried against every root's text first. Other
                // paths, or a prefix matching no root, are resolved under treeView1.Nodes[0] with
                // the whole path.
                if (xpath.StartsWith("Action") || xpath.StartsWith("Configuration") || xpath.StartsWith("Logging") || xpath.StartsWith("Query"))
                {
                    int i = 0;
                    while (i < treeView1.Nodes.Count)
                    {
                        if (treeView1.Nodes[i].Text == names[0])
                        {
                            return GetTreeNodeFromXPath(xpath.Substring(xpath.IndexOf('.') + 1), treeView1.Nodes[i]);
                        }
                        i++;
                    }
                }
                return GetTreeNodeFromXPath(xpath, treeView1.Nodes[0]);
            }
            else
            {
                // XPath may has index info to indicate where the TreeNode is present in the parent node. e.g Action.FilterMgmt[5]
                // So here divide it into parent node xpath names and its index
                int startBlankIndex = names[0].IndexOf("[");
                int endBlankIndex = names[0].IndexOf("]");
                int treeNodeIndex = -1;
                // The index is parsed only when a closing bracket exists past the start. int.Parse
                // throws on a non-numeric index, and that throw reaches the caller.
                if (endBlankIndex > 0)
                {
                    treeNodeIndex = int.Parse(names[0].Substring(startBlankIndex + 1, endBlankIndex - startBlankIndex - 1));
                    names[0] = names[0].Substring(0, startBlankIndex) + "[]";
                }
                foreach (TreeNode node in curNode.Nodes)
                {
                    // By operator precedence this reads as (tagged and text matches) or (level 1
                    // and text matches). So an untagged node matches only when it sits directly
                    // under a root.
                    if (node.Tag != null && node.Text == names[0] || (node.Level == 1 && node.Text == names[0])) // Action/Configuration/Query
                    {
                        curNode = node;
                        if (treeNodeIndex >= 0)
                        {
                            if (treeNodeIndex < curNode.Nodes.Count)
                                curNode = curNode.Nodes[treeNodeIndex];
                            else
                                return null;
                        }
                        if (names.Length == 1)
                        {
                            return curNode;
                        }
                        // Only the first matching child is followed. If the rest of the path fails
                        // under it, null comes back without trying later siblings.
                        return GetTreeNodeFromXPath(xpath.Substring(xpath.IndexOf('.') + 1), curNode);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Pre-order search: each child is tested, then its subtree, before the next child. The
        /// type must match exactly, so subclasses are not found, and curNode itself is never
        /// tested.
        /// </summary>
        private TreeNode GetTreeNodeFromType(Type type, TreeNode curNode)
        {
            if (curNode != null)
            {
                foreach (TreeNode node in curNode.Nodes)
                {
                    if (node != null)
                    {
                        if (node.Tag != null && node.Tag.GetType() == type)
                            return node;
                        TreeNode aNode = GetTreeNodeFromType(type, node);
                        if (aNode != null)
                            return aNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rebuilds m_XmlContent from the current objects. Configuration steps with the data
        /// contract serializer save a diff of the whole service. Other Configuration steps save the
        /// selected node's diff or full serialization. None saves empty content, and every other
        /// type saves the selected node in full. When nothing is saved, m_XmlContent stays empty
        /// and the user is told to select a step.
        /// </summary>
        internal void Save()
        {
            try
            {
                bool bContentSaved = false;
                m_XmlContent = "";
                StepType type = m_StepType;
                if (type == StepType.Configuration)
                {
                    if (UseDataContractSerializer)
                    {
                        // This needs the DLSMain.SS snapshot taken by StoreTreeContent. Without it
                        // the diff cannot parse a null string, and the error box is shown.
                        string oldXml = (string)shadowXmlContent["DLSMain.SS"];
                        string newXml = CreateXmlContentUsingDataContractSerializer(m_DevLibSvcsRef);
                        m_XmlContent = DiffXmlContent(oldXml, newXml, UseDataContractSerializer);
                        bContentSaved = true;
                    }
                    else
                    {
                        object objTag = treeView1.SelectedNode != null ? treeView1.SelectedNode.Tag : null;
                        string XPath = "";
                        if (objTag != null && treeView1.SelectedNode != null)
                            XPath = GetXPathFromTreeNode(treeView1.SelectedNode);
                        if (XPath != "")
                        {
                            string oldXml = (string)shadowXmlContent[XPath];
                            // Only ICommitStep tags that have a snapshot get a diff. Everything
                            // else is saved as its full serialization.
                            if (objTag is ICommitStep && oldXml != null)
                            {
                                string newXml = SerializeObject(objTag, XPath);
                                m_XmlContent = DiffXmlContent(oldXml, newXml, UseDataContractSerializer);
                                // With no changes the diff is empty, so the snapshot's root is
                                // kept with its children cleared. The saved content then still
                                // carries the root name and the XPath and Type attributes that
                                // LoadXmlContent needs to find the node.
                                if (m_XmlContent == "")
                                {
                                    XmlDocument doc = new XmlDocument();
                                    doc.LoadXml(oldXml);
                                    doc.FirstChild.InnerXml = "";
                                    m_XmlContent = doc.InnerXml;
                                }
                            }
                            else
                            {
                                m_XmlContent = SerializeObject(objTag, XPath);
                            }
                            bContentSaved = true;
                        }
                    }
                }
                else if (type == StepType.None)
                {
                    // None counts as saved with empty content, which LoadXmlContent later treats
                    // as nothing to apply.
                    bContentSaved = true;
                }
                else
                {
                    object objTag = treeView1.SelectedNode != null ? treeView1.SelectedNode.Tag : null;
                    if (objTag != null && treeView1.SelectedNode != null)
                    {
                        string XPath = GetXPathFromTreeNode(treeView1.SelectedNode);
                        m_XmlContent = SerializeObject(objTag, XPath);
                        bContentSaved = true;
                    }
                }
                if (!bContentSaved)
                    MessageBox.Show("No Configuration/Action/Query step is selected. Please select one before click OK.");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Save Error: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Both strings must be well-formed XML. Parse or diff errors are rethrown to Save, whose
        /// catch reports them.
        /// </summary>
        private string DiffXmlContent(string xmlContent1, string xmlContent2, bool UseDataContractSerializer)
        {
            try
            {
                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(xmlContent1);
                XmlDocument doc2 = new XmlDocument();
                doc2.LoadXml(xmlContent2);
                XmlDocument diffXmlDoc = DiffXmlDocument(doc1, doc2, UseDataContractSerializer);
                return diffXmlDoc.InnerXml; ;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Walks both documents element by element in document order, assuming matching structure.
        /// When an array changes size, the container and its first child are written. Positions
        /// just past both subtrees are then pushed as resync marks. If the old walk hits its mark
        /// first, the new walk skips to its mark, writing every leaf it passes, i.e. the added
        /// elements. If the new walk hits first, the old one jumps to its mark. The loop ends as
        /// soon as either document runs out of elements.
        /// </summary>
        private XmlDocument DiffXmlDocument(XmlDocument doc1, XmlDocument doc2, bool UseDataContractSerializer)
        {
            XmlDocument newDoc = new XmlDocument();
            XPathNavigator nav1 = doc1.CreateNavigator();
            XPathNavigator nav2 = doc2.CreateNavigator();
            Stack parentStack1 = new Stack();
            Stack parentStack2 = new Stack();

            // Because of short-circuiting, nav2 is not advanced once nav1 has no further element.
            while (nav1.MoveToFollowing(XPathNodeType.Element) && nav2.MoveToFollowing(XPathNodeType.Element))
            {
                if (parentStack1.Count > 0 && parentStack2.Count > 0)
                {
                    XPathNavigator navParent1 = (XPathNavigator)parentStack1.Peek();
                    XPathNavigator navParent2 = (XPathNavigator)parentStack2.Peek();
                    if (nav1.IsSamePosition(navParent1))
                    {
                        bool bMoved = true;
                        while (!nav2.IsSamePosition(navParent2) && bMoved)
                        {
                            if (!HasChildren(nav2))
                                CreateXmlNode(nav2, newDoc, true); // Create new XmlNode
                            bMoved = nav2.MoveToFollowing(XPathNodeType.Element);
                        }
                        parentStack1.Pop();
                        parentStack2.Pop();
                    }
                    else if (nav2.IsSamePosition(navParent2))
                    {
                        nav1.MoveTo(navParent1);
                        parentStack1.Pop();
                        parentStack2.Pop();
                    }
                }
                int iArraySize1 = GetArraySize2((XmlNode)nav1.UnderlyingObject);
                if (iArraySize1 != -1)
                {
                    int iArraySize2 = GetArraySize2((XmlNode)nav2.UnderlyingObject);
                    // Example: an old container with 2 Item children against a new one with 3. The
                    // sizes differ, so the container and its first Item are written without text,
                    // and marks are pushed for both walks.
                    if (iArraySize2 != -1 && iArraySize1 != iArraySize2)
                    {
                        CreateXmlNode(nav2, newDoc, false);
                        XPathNavigator temp = doc2.CreateNavigator();
                        temp.MoveTo(nav2);
                        bool bMove = temp.MoveToFirstChild();
                        if(bMove)
                        {
                            CreateXmlNode(temp, newDoc, false);
                        }
                        // Each copy advances until it leaves the descendants of its array node,
                        // landing on the first element after the subtree. If none follows,
                        // MoveToFollowing fails and the copy stays on the last descendant.
                        XPathNavigator newNav1 = doc1.CreateNavigator();
                        XPathNavigator newNav2 = doc2.CreateNavigator();
                        newNav1.MoveTo(nav1);
                        newNav2.MoveTo(nav2);
                        while (newNav1.MoveToFollowing(XPathNodeType.Element) && nav1.IsDescendant(newNav1));
                        while (newNav2.MoveToFollowing(XPathNodeType.Element) && nav2.IsDescendant(newNav2));
                        parentStack1.Push(newNav1);
                        parentStack2.Push(newNav2);
                    }
                }
                // Every pair reached by the walk is compared, including the array container just
                // handled.
                DiffXmlNode(nav1, nav2, newDoc, UseDataContractSerializer);
            }
            return newDoc;
        }

        /// <summary>
        /// When the new node's first child element has the node's own name, that name contains
        /// "Sets", and the data contract serializer is off, the whole block is written: each
        /// grandchild element under each child, with text for leaves. Otherwise two leaves with the
        /// same name are compared. Tracked checkboxes are written only when checked; other leaves
        /// are written when their inner XML differs.
        /// </summary>
        private void DiffXmlNode(XPathNavigator nav1, XPathNavigator nav2, XmlDocument newDoc, bool UseDataContractSerializer)
        {
            string lastNodeName = nav2.Name;
            bool bChildren = nav2.MoveToChild(XPathNodeType.Element);
            string firstChildName = nav2.Name;
            // lastNodeName is read before the move, and firstChildName equals it without any move
            // when there are no children. So bChildren is what keeps a leaf named with "Sets" out
            // of this branch.
            if (bChildren && lastNodeName == firstChildName && firstChildName.Contains("Sets") && !UseDataContractSerializer)
            {
                // For some arrays elements xml node, no use datacontractserializer
                while (true)
                {
                    nav2.MoveToChild(XPathNodeType.Element);
                    while (true)
                    {
                        // Create new XmlNode
                        CreateXmlNode(nav2, newDoc, true);
                        if (!nav2.MoveToNext(XPathNodeType.Element))
                            break;
                    }
                    nav2.MoveToParent();
                    if (nav2.MoveToNext(XPathNodeType.Element))
                        continue;
                    else
                        break;
                }
                // Leaves both navigators on the last element inside the sets block, so the outer
                // lockstep walk resumes in step at the element that follows it.
                nav2.MoveToParent();
                while (nav2.MoveToChild(XPathNodeType.Element))
                    while (nav2.MoveToNext(XPathNodeType.Element)) { }
                while (nav1.MoveToChild(XPathNodeType.Element))
                    while (nav1.MoveToNext(XPathNodeType.Element)) { }
            }
            else // For normal xml node
            {
                if (bChildren)
                    nav2.MoveToParent();
                // Elements with child elements are never written here. Their changed leaves are
                // written when the walk reaches them, and AddNodeToXmlDocument creates the missing
                // ancestors.
                if (nav1.Name == nav2.Name && !HasChildren(nav1)
                    && !HasChildren(nav2))
                {
                    // CheckBox
                    Nullable<bool> bChecked = IsInHashtable(nav2);
                    if (bChecked != null)
                    {
                        // Only save the checked checkbox to XmlContent.
                        if (bChecked == true)
                            CreateXmlNode(nav2, newDoc, true); // Create new XmlNode
                    }
                    else
                    {
                        // Text 
                        if (nav1.InnerXml != nav2.InnerXml)
                            CreateXmlNode(nav2, newDoc, true); // Create new XmlNode
                    }
                }
            }
        }

        /// <summary>
        /// Returns the checkbox state recorded in shadowChecks under the navigator's full XPath. It
        /// returns null when the element is not a tracked checkbox, which makes DiffXmlNode compare
        /// text instead.
        /// </summary>
        private Nullable<bool> IsInHashtable(XPathNavigator nav)
        {
            if (shadowChecks.Count > 0)
            {
                string xpath = GetFullXPathFromNavigator(nav);
                if (shadowChecks.ContainsKey(xpath))
                    return (shadowChecks[xpath]);
                return null;
            }
            else
                return null;
        }

        private bool HasChildren(XPathNavigator nav)
        {
            // An element counts as having children only when its first child is not a text node. A
            // text-only element is therefore a leaf, and so is mixed content that starts with
            // text.
            if (nav.HasChildren && !(((XmlNode)nav.UnderlyingObject).FirstChild is XmlText))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes an element with the source node's local name, dropping its namespace, at the same
        /// path in newDoc. Text is copied only for leaves and only when asked. The path is computed
        /// on a separate navigator at the same node, so the caller's navigator stays where it is.
        /// </summary>
        private void CreateXmlNode(XPathNavigator nav, XmlDocument newDoc, bool bCopyInnerText)
        {
            XmlDocument oldDoc = ((XmlNode)nav.UnderlyingObject).OwnerDocument;
            XPathNavigator oldNav = oldDoc.CreateNavigator();
            oldNav.MoveTo(nav);
            string xpath = GetXPathFromNavigator(oldNav);
            // Create a simple node for newDoc
            XmlElement node = newDoc.CreateElement(((XmlNode)nav.UnderlyingObject).LocalName);
            if (bCopyInnerText && !HasChildren(nav))
            {
                // The leaf's InnerXml is assigned as InnerText, so any markup in it is escaped in
                // the output.
                node.InnerText = nav.InnerXml;
            }
            AddNodeToXmlDocument(node, newDoc, oldDoc, xpath);
        }

        /// <summary>
        /// Splits the path on '/' and walks the destination and source documents in parallel from
        /// their roots. A segment with [n] takes the nth child by position among all child nodes;
        /// other segments take the first child with that local name. Missing ancestors are created,
        /// and the given node is inserted at the last segment. Source attributes are copied onto
        /// new nodes so XPath and Type attributes survive.
        /// </summary>
        private void AddNodeToXmlDocument(XmlNode node, XmlDocument destDoc, XmlDocument srcDoc, string xpath)
        {
            XmlNode curDestNode = destDoc;
            XmlNode curSrcNode = srcDoc;
            XmlNode destChildNode = null;
            XmlNode srcChildNode = null;
            string[] names = xpath.Split('/');
            for (int i = 0; i < names.Length; i++)
            {
                int startBlankIndex = names[i].IndexOf("[");
                int endBlankIndex = names[i].IndexOf("]");
                int index = -1;
                // Example: the segment "Item[2]" gives index 2, picks child 2 on both sides, and
                // is trimmed to "Item" for any element created.
                if (startBlankIndex != -1 && endBlankIndex != -1 && startBlankIndex < endBlankIndex)
                {
                    index = Convert.ToInt32(names[i].Substring(startBlankIndex + 1, endBlankIndex - startBlankIndex - 1));
                    destChildNode = GetChildNodeByIndex(curDestNode, index);
                    srcChildNode = GetChildNodeByIndex(curSrcNode, index);
                    names[i] = names[i].Substring(0, startBlankIndex);

                }
                else
                {
                    destChildNode = GetChildNodeByName(curDestNode, names[i]);
                    srcChildNode = GetChildNodeByName(curSrcNode, names[i]);
                }
                if (destChildNode == null)
                {
                    if (i < names.Length - 1)
                    {
                        destChildNode = destDoc.CreateElement(names[i]);
                    }
                    else if (i == names.Length - 1)
                    {
                        // insert the copied node to newDoc
                        destChildNode = node;
                    }
                    CopyAttributes(srcChildNode, destChildNode);
                    if (index != -1)
                    {
                        // Pads the array so the inserted node keeps its position and the size
                        // matches the source. Example: with 4 source children and index 2, 2 empty
                        // placeholders are appended, then the node, then 1 placeholder, giving 4.
                        int iSeqArraySize = GetArraySize2(curSrcNode);
                        for (int j = 0; j < index; j++)
                        {
                            XmlNode fakeNode = destDoc.CreateElement(names[i]);
                            curDestNode.AppendChild(fakeNode);
                        }
                        curDestNode.AppendChild(destChildNode);
                        for (int j = index + 1; j < iSeqArraySize; j++)
                        {
                            XmlNode fakeNode = destDoc.CreateElement(names[i]);
                            curDestNode.AppendChild(fakeNode);
                        }
                    }
                    else
                    {
                        curDestNode.AppendChild(destChildNode);
                    }
                }
                else
                {
                    // An existing last node takes the source attributes and the new text, so a
                    // later write to the same path overwrites an earlier one.
                    if (i >= names.Length - 1) // Node was changed
                    {
                        CopyAttributes(srcChildNode, destChildNode);
                        destChildNode.InnerText = node.InnerText;
                    }
                }
                // Once the source side has no counterpart, every deeper source lookup yields null,
                // and CopyAttributes then copies nothing.
                curDestNode = destChildNode;
                curSrcNode = srcChildNode;
            }
        }

        private void CopyAttributes(XmlNode srcNode, XmlNode destNode)
        {
            // Each attribute is recreated in the destination's own document with the same prefix,
            // local name and namespace. A null on either side copies nothing.
            if (srcNode != null && destNode != null)
            {
                foreach (XmlAttribute attr in srcNode.Attributes)
                {
                    XmlAttribute newAttr = destNode.OwnerDocument.CreateAttribute(attr.Prefix, attr.LocalName, attr.NamespaceURI);
                    newAttr.InnerText = attr.InnerText;
                    destNode.Attributes.Append(newAttr);
                }
            }
        }

        private XmlNode GetChildNodeByName(XmlNode parent, string childName)
        {
            // Returns the first direct child whose local name matches, ignoring namespace. A null
            // parent or no match gives null.
            if (parent != null)
            {
                foreach (XmlNode node in parent.ChildNodes)
                {
                    if (node != null)
                    {
                        if (node.LocalName == childName)
                        {
                            return node;
                        }
                    }
                }
            }
            return null;
        }

        // Some xml content may have element with child and text. e.g <RegExp xPath="//UserGroup" IsTextMatch="true" Text="GroupName">
        // Need to skip this node and search for child nodes
        internal XmlNode GetChildNodeByNameEx(XmlNode parent, string childName)
        {
            // All direct children are checked before descending. The search then goes depth-first
            // into each child in order, so a shallow match wins over a deeper one under an earlier
            // sibling.
            if (parent != null)
            {
                foreach (XmlNode node in parent.ChildNodes)
                {
                    if (node != null && node.LocalName == childName)
                    {
                        return node;
                    }
                }
                foreach (XmlNode node in parent.ChildNodes)
                {
                    XmlNode child = GetChildNodeByNameEx(node, childName);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        private XmlNode GetChildNodeByIndex(XmlNode parent, int index)
        {
            if (parent != null)
            {
                // The position counts every child node, including text and comments, not only
                // elements. An out-of-range index gives null.
                if (parent.ChildNodes != null && index >= 0 && index < parent.ChildNodes.Count)
                {
                    return parent.ChildNodes[index];
                }
            }
            return null;
        }

        private int GetChildNodeIndex(XmlNode node)
        {
            // Gives the node's position among all of its parent's child nodes. It returns -1 for a
            // null or parentless node.
            if (node != null)
            {
                XmlNode parent = node.ParentNode;
                if (parent != null)
                {
                    for (int i = 0; i < parent.ChildNodes.Count; i++)
                    {
                        if (parent.ChildNodes[i].Equals(node))
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        private int GetArraySize(XmlNode node)
        {
            if (node != null)
            {
                // Reads the Size attribute as an integer and returns -1 when there is none.
                // Convert.ToInt32 throws on a non-numeric value.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.LocalName == "Size")
                    {
                        int iOldArraySizeInNewDoc = Convert.ToInt32(attr.Value);
                        return iOldArraySizeInNewDoc;
                    }
                }
            }
            return -1;
        }

        private int GetArraySize2(XmlNode node)
        {
            // Treats a node as an array when every child has the first child's name, returning the
            // child count. Example: three B children give 3, while B then C gives -1. A text-only
            // element gives 1, since its one text child matches itself. Leaves therefore compare
            // as equal-size arrays.
            if (node != null)
            {
                if (node.ChildNodes.Count > 0)
                {
                    string firstChildName = node.ChildNodes[0].Name;
                    int ArraySize = 0;
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        if (node.ChildNodes[i].Name == firstChildName)
                            ArraySize++;
                        else
                            return -1; // Not an Array node
                    }
                    return ArraySize;
                }
            }
            return -1;
        }
    }
}
