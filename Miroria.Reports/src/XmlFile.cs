using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using Miroria.Reports.Properties;

namespace Miroria.Reports
{
	/// <summary>
	/// Helper class for reading and manipulating test XML files.
	/// </summary>
	public class XmlFile
	{
		// Constructors & Destructor
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public XmlFile()
		{
			m_filename = string.Empty;
			m_doc = new XmlDocument();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">path to the file to be loaded</param>
		public XmlFile(string filename)
		{
			// Load the XML file
			Initialize(filename, Resources.DefaultNameSpace);
		}

		public XmlFile(string filename, bool validate)
		{
			// Load the XML file
			Initialize(filename, Resources.DefaultNameSpace, validate);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">path to the file to be loaded</param>
		/// <param name="nsName">user settable namespace name</param>
		public XmlFile(string filename, string nsName)
		{
			// Load the XML file
			Initialize(filename, nsName);
		}

		public XmlFile(string filename, string nsName, bool validate)
		{
			// Load the XML file
			Initialize(filename, nsName, validate);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="file"></param>
		public XmlFile(XmlFile file)
		{
			m_filename = file.m_filename;
			// The document, namespace manager and root are shared by reference, so edits made
			// through either instance show in both. Only the selection state is kept separate.
			m_doc = file.m_doc;
			m_nsMgr = file.m_nsMgr;
			m_nsName = file.m_nsName;
			m_root = file.m_root;
			m_current = file.Node;
			// The list and enumerator are not copied, so Next and First on the copy fall back to
			// sibling and child walking.
			m_currentList = null;
			m_currentEnum = null;
		}
		#endregion // Constructors & Destructor

		// Members
		#region Members
		/// <summary>Path and name of XML file</summary>
		protected string m_filename;

		/// <summary>The DOM representation of the XML file</summary>
		protected XmlDocument m_doc;

		/// <summary>XML name space manager</summary>
		protected XmlNamespaceManager m_nsMgr;

		/// <summary>User settable name space name</summary>
		protected string m_nsName;

		/// <summary>Reference to root node in XmlDocument tree</summary>
		protected XmlNode m_root;

		/// <summary>Current node from last XPath selection</summary>
		protected XmlNode m_current;

		/// <summary>Last selected XmlNodeList</summary>
		protected XmlNodeList m_currentList;

		/// <summary>Enumerator for last selected XmlNodeList</summary>
		protected System.Collections.IEnumerator m_currentEnum;

		/// <summary>Errors from the last load or validation</summary>
		private string m_errors;
		#endregion // Members

		#region Methods

		/// <summary>
		/// Returns the relative or absolute path and name of the file
		/// </summary>
		public string Filename
		{
			get { return m_filename; }
		}

		/// <summary>
		/// Returns true if the file is loaded for parsing
		/// </summary>
		public bool isValid
		{
			get
			{
				if (m_root == null) { return false; }
				return (m_current != null);
			}
		}

		/// <summary>
		/// Returns the Name of the current node
		/// </summary>
		public string Name
		{
			get
			{
				if (m_current != null)
				{
					return UnescapeSpecialChars(m_current.Name);
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the value of the current node
		/// </summary>
		public string Value
		{
			get
			{
				if (m_current != null)
				{
					return m_current.InnerText;
				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Returns true if the current node has sibling nodes
		/// </summary>
		public bool HasSibling
		{
			get { return (m_current != null && m_current.NextSibling != null); }
		}

		/// <summary>
		/// Returns true if the current node has child nodes
		/// </summary>
		public bool HasChild
		{
			get { return (m_current != null && m_current.FirstChild != null); }
		}

		/// <summary>
		/// Sets the next selected node as the current node
		/// </summary>
		public bool Next
		{
			get { return GetNext(); }
		}

		/// <summary>
		/// Sets the first selected node as the current node
		/// </summary>
		public bool First
		{
			get { return GetFirst(); }
		}

		/// <summary>
		/// Returns the enumerator for the last selected node list
		/// </summary>
		public System.Collections.IEnumerator Enumerator
		{
			get { return m_currentEnum; }
		}

		/// <summary>
		/// Returns a reference to the root node
		/// </summary>
		public XmlNode Root
		{
			get { return m_root; }
		}

		/// <summary>
		/// Returns & sets a reference to the current node
		/// </summary>
		public XmlNode Node
		{
			get { return m_current; }
			set
			{
				m_current = value;
				m_currentList = null;
				m_currentEnum = null;
			}
		}

		/// <summary>
		/// Returns a reference to the last node list slected
		/// </summary>
		public XmlNodeList Nodes
		{
			get { return m_currentList; }
		}

		/// <summary>
		/// Returns a reference to the XPathNavigator for the DOM
		/// </summary>
		public System.Xml.XPath.XPathNavigator Navigator
		{
			get { return m_doc.CreateNavigator(); }
		}

		/// <summary>
		/// Returns a reference to the name space manager
		/// </summary>
		public XmlNamespaceManager NamespaceManager
		{
			get { return m_nsMgr; }
		}

		/// <summary>
		/// Returns a reference to the schemas
		/// </summary>
		public XmlSchemaSet Schemas
		{
			get { return m_doc.Schemas; }
		}

		/// <summary>
		/// Returns a new XmlFragment containing the entire document
		/// </summary>
		public XmlFragment Fragment
		{
			get { return new XmlFragment(this); }
		}

		/// <summary>
		/// Returns a string containing the current element
		/// </summary>
		/// <returns>Current Xml element</returns>
		public override string ToString()
		{
			if (m_current != null) { return m_current.OuterXml; }
			if (m_root != null) { return m_root.OuterXml; }
			return string.Empty;
		}

		/// <summary>
		/// Loads an XML file
		/// </summary>
		/// <param name="filename">filename with path</param>
		public void Load(string filename)
		{
			// Load the XML file
			Initialize(filename, Resources.DefaultNameSpace);
		}

		/// <summary>
		/// Loads an XML file
		/// </summary>
		/// <param name="filename">filename with path</param>
		/// <param name="validate">schema validation flag</param>
		public void Load(string filename, bool validate)
		{
			// Load the XML file
			Initialize(filename, Resources.DefaultNameSpace, validate);
		}

		#region LoadXml
		/// <summary>
		/// Loads an Xml string
		/// </summary>
		/// <param name="xml">xml string</param>
		public void LoadXml(string xml)
		{
			m_doc.XmlResolver = null;
			m_doc.LoadXml(xml);
			Node = m_root = m_doc.DocumentElement;
			// A prefix from a document loaded before is not kept.
			m_nsMgr = null;
			m_nsName = null;

			// Tell the DOM parser about our namespaces
			if (m_root.NamespaceURI != string.Empty)
			{
				string nsName = Resources.DefaultNameSpace;
				m_nsMgr = new XmlNamespaceManager(m_doc.NameTable);
				m_nsMgr.AddNamespace(nsName, m_root.NamespaceURI);
				m_nsName = nsName + ':';
			}
		}

		/// <summary>
		/// Loads an Xml string with optional validation
		/// </summary>
		/// <param name="xml">xml string</param>
		/// <param name="validate">schema validation flag</param>
		public void LoadXml(string xml, bool validate)
		{
			m_doc = new XmlDocument();
			m_errors = string.Empty;
			// Nothing of a document loaded before is kept, so a failed load leaves no root and a
			// document without namespace gets no prefix.
			m_root = null;
			Node = null;
			m_nsMgr = null;
			m_nsName = null;

			XmlReader reader = null;
			// The text is encoded as UTF-8, which the reader takes when the text names no other
			// encoding, so characters above 0x7F are kept.
			MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml));
			try
			{
				// Load schemas automatically
				XmlReaderSettings settings = new XmlReaderSettings();
				if (validate)
				{
					settings.ValidationType = ValidationType.Schema;
					// With ProcessSchemaLocation, the schemas named in the document's
					// xsi:schemaLocation hints are loaded during validation. Validation errors go
					// to m_errors and do not throw.
					settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
					settings.ValidationEventHandler += new ValidationEventHandler(this.ValidationErrorHandler);
				}

				reader = XmlReader.Create(stream, settings);

				// Load the Xml document
				m_doc.Load(reader);
				// m_current starts at the root, so relative XPaths are evaluated from the document
				// element.
				m_current = m_root = m_doc.DocumentElement;

				// Tell the DOM parser about our namespaces
				if (m_root != null && m_root.NamespaceURI != string.Empty)
				{
					string nsName = Resources.DefaultNameSpace;
					m_nsMgr = new XmlNamespaceManager(m_doc.NameTable);
					m_nsMgr.AddNamespace(nsName, m_root.NamespaceURI);
					// The trailing ':' lets nsXpath join the prefix straight onto a name, as in
					// "prefix:Name".
					m_nsName = nsName + ':';
				}
			}
			catch (Exception e)
			{
				m_errors = "Error: " + e.Message;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion // LoadXml
				
		/// <summary>
		/// Creates a new copy of the current document without the current settings
		/// </summary>
		/// <returns>XmlFile</returns>
		public XmlFile Clone()
		{
			// The copy constructor shares m_nsMgr, whose NameTable belongs to the source document.
			// The clone's new XmlDocument has its own NameTable.
			XmlFile file = new XmlFile(this);

			// Create a clone of the loaded document
			file.m_doc = new XmlDocument();
			file.m_doc.Schemas.Add(m_doc.Schemas);
			// The clone's current node is cleared, so its next selection starts from its own root.
			file.m_current = null;

			// Copy the document
			if (m_root != null)
			{
				// ImportNode with deep = true copies the whole tree into the new document, so
				// edits to the clone do not change the source.
				file.m_root = file.m_doc.ImportNode(m_root, true);
				file.m_doc.AppendChild(file.m_root);
			}

			// Done
			return file;
		}

		/// <summary>
		/// Loads the XML document and sets up the name space manager
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="nsName"></param>
		private void Initialize(string filename, string nsName)
		{
			// Delegates the processing
			Initialize(filename, nsName, false);
		}

		/// <summary>
		/// Loads the XML document and sets up the name space manager
		/// </summary>
		/// <param name="filename">filename with path</param>
		/// <param name="nsName">default namespace name</param>
		/// <param name="validate">schema validation flag</param>
		private void Initialize(string filename, string nsName, bool validate)
		{
			// m_filename is set even if loading fails, so Save() without arguments still writes to
			// this path.
			m_filename = filename;
			m_errors = string.Empty;
			m_doc = new XmlDocument();
			// Nothing of a document loaded before is kept, so a failed load leaves no root and a
			// document without namespace gets no prefix.
			m_root = null;
			Node = null;
			m_nsMgr = null;
			m_nsName = null;

			// Verify the file exists
			if (File.Exists(filename))
			{
				XmlReader reader = null;
				try
				{
					// Load schemas automatically
					XmlReaderSettings settings = new XmlReaderSettings();
					if (validate)
					{
						settings.ValidationType = ValidationType.Schema;
						settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
						settings.ValidationEventHandler += new ValidationEventHandler(this.ValidationErrorHandler);
					}

					reader = XmlReader.Create(filename, settings);

					// Load the Xml document
					m_doc.Load(reader);
					m_current = m_root = m_doc.DocumentElement;

					// Tell the DOM parser about our namespaces
					if (m_root != null && m_root.NamespaceURI != string.Empty)
					{
						m_nsMgr = new XmlNamespaceManager(m_doc.NameTable);
						m_nsMgr.AddNamespace(nsName, m_root.NamespaceURI);
						m_nsName = nsName + ':';
					}
				}
				catch (Exception e)
				{
					m_errors = "Error: " + e.Message;
				}
				finally
				{
					if (reader != null)
					{
						reader.Close();
					}
				}
			}
			else
			{
				m_errors = "File not found: " + filename;
			}
		}

		/// <summary>
		/// Checks the xml file against its associated schema definition
		/// </summary>
		/// <returns>true if the file validates</returns>
		public bool Valid()
		{
			try
			{
				// Errors are reset before each validation. Handler messages add to m_errors, so
				// any reported issue makes the result false.
				m_errors = string.Empty;
				m_doc.Validate(new ValidationEventHandler(ValidationErrorHandler));
			}
			catch (Exception e)
			{
				m_errors += ("Error: " + e.Message);
			}
			// Validation succeeds only if no handler message was written and nothing was thrown.
			return (m_errors.Length == 0);
		}

		/// <summary>
		/// Gets a newline-delimited string of errors for the last loaded or validated file
		/// </summary>
		public string Errors
		{
			get { return m_errors; }
		}

		/// <summary>
		/// Event handler for file validation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ValidationErrorHandler(object sender, ValidationEventArgs args)
		{
			m_errors += (args.Message + Environment.NewLine);
		}

		/// <summary>
		/// Converts a node in the current DOM to a fragment
		/// </summary>
		/// <param name="root">root node of the fragment</param>
		/// <returns>XmlFragment</returns>
		public XmlFragment ToFragment(XmlNode root)
		{
			return new XmlFragment(this, root);
		}

		/// <summary>
		/// Selects an XML node from the specified XPath with the defualt namespace
		/// </summary>
		/// <param name="xpath">XPath to be selected</param>
		/// <returns>XmlNode</returns>
		public bool Select(string xpath)
		{
			return (SelectNode(xpath) != null);
		}

		/// <summary>
		/// Selects the specified node as the current element
		/// </summary>
		/// <param name="node">XmlNode to select</param>
		/// <returns>true if the node was added to the DOM</returns>
		public bool Select(XmlNode node)
		{
			// Verify the document owns the node
			if (node.OwnerDocument == m_root.OwnerDocument)
			{
				m_current = node;
				m_currentList = null;
				m_currentEnum = null;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Selects a node within the current XML stream from an XPath with the default namespace
		/// </summary>
		/// <param name="xpath">XPath to be selected</param>
		/// <returns>XmlNode</returns>
		public virtual XmlNode SelectNode(string xpath)
		{
			// Set the root as the current node if not set
			if (m_current == null) { m_current = m_root; }

			// Reset the currentList & enum
			m_currentList = null;
			// A single-node selection ends list iteration, so after it Next moves to the next
			// sibling.
			m_currentEnum = null;

			// Select the node by XPath
			XmlNode xmlNode = null;
			if (m_current != null)
			{
				xpath = nsXpath(xpath);
				xmlNode = m_current.SelectSingleNode(xpath, m_nsMgr);
				if (xmlNode != null) { m_current = xmlNode; }
			}

			// Return the xml node specified
			return xmlNode;
		}

		/// <summary>
		/// Selects an XML node from the specified XPath with the defualt namespace
		/// </summary>
		/// <param name="xpath">XPath to be selected</param>
		/// <returns>XmlNode</returns>
		public bool SelectAll(string xpath)
		{
			XmlNodeList xmlNodes = SelectNodes(xpath);
			return (xmlNodes != null && xmlNodes.Count > 0);
		}

		/// <summary>
		/// Selects a node within the current XML stream from an XPath with the default namespace
		/// </summary>
		/// <param name="xpath">XPath to be selected</param>
		/// <returns>XmlNodeList</returns>
		public virtual XmlNodeList SelectNodes(string xpath)
		{
			// Set the root as the current node if not set
			if (m_current == null) { m_current = m_root; }

			// Select the node by XPath
			XmlNodeList xmlNodes = null;
			if (m_current != null)
			{
				xpath = nsXpath(xpath);
				xmlNodes = m_current.SelectNodes(xpath, m_nsMgr);
				if (xmlNodes != null)
				{
					m_currentList = xmlNodes;
					m_currentEnum = xmlNodes.GetEnumerator();
					// The enumerator is moved onto the first match, and that match becomes
					// m_current. On an empty list, Current is null, so m_current becomes null and
					// isValid becomes false.
					m_currentEnum.MoveNext();
					m_current = (XmlNode)m_currentEnum.Current;
				}
			}

			// Return the xml node specified
			return xmlNodes;
		}

		/// <summary>
		/// Gets the first selected node as the current node
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool GetFirst()
		{
			// Get the first node
			if (m_currentEnum != null)
			{
				// Reset followed by MoveNext goes back to the first match of the last SelectNodes.
				// Without a list, First goes down to the first child.
				m_currentEnum.Reset();
				m_currentEnum.MoveNext();
				m_current = (XmlNode)m_currentEnum.Current;
			}
			else if (m_current != null)
			{
				m_current = m_current.FirstChild;
			}

			// Return the status
			return (m_current != null);
		}

		/// <summary>
		/// Gets the next selected node as the current node
		/// </summary>
		/// <returns>bool</returns>
		protected virtual bool GetNext()
		{
			// Get the next node
			if (m_currentEnum != null && m_currentEnum.Current != null)
			{
				// The result of MoveNext is ignored. At the end of the list, Current returns null,
				// and that null ends the loop by making the return value false.
				m_currentEnum.MoveNext();
				m_current = (XmlNode)m_currentEnum.Current;
			}
			else if (m_current != null)
			{
				m_current = m_current.NextSibling;
			}

			// Return the status
			return (m_current != null);
		}

		/// <summary>
		/// Adds name space prefix to the xpath
		/// </summary>
		/// <param name="path">xpath</param>
		/// <returns>fixed up xpath</returns>
		private string nsXpath(string path)
		{
			// validate each node in the xpath
			if (m_nsName != null)
			{
				// Each XPath step is matched on its own: an optional axis ("child::"), an optional
				// prefix (group 1), the name (group 2), and an optional first predicate whose
				// leading name, if it starts with one, is group 4 with its prefix in group 3. A
				// number, a function such as "last()" or an "@attr" in the predicate is not a name
				// and gets no prefix. Steps that do not match, such as "..", "*", "@attr" or
				// "text()", pass through unchanged.
				Regex regex = new Regex(@"^(?:\w+::)?(\w+:)?(\w[\w\.\-\ ]*)(?:\[(?:(\w+:)?([^\W\d][\w\.\-\ ]*)(?![\w\.\-\ ]*\())?.*?\])?$");
				string[] nodes = path.Split('/');

				Match match;
				GroupCollection groups;
				for (int i = 0; i < nodes.Length; i++)
				{
					// Match the node string
					string text = nodes[i];
					match = regex.Match(text);
					if (match.Success)
					{
						groups = match.Groups;

						// Check the attribute id first
						if (groups[4].Success)
						{
							// The predicate name is rewritten before the step name because it lies
							// to the right of it, so the step name's index in the text is still
							// correct afterwards. Reversing the order would shift the predicate
							// index after the step name grows.
							text = PrefixName(text, groups[4].Value, groups[4].Index, !groups[3].Success);
						}

						// Check the node name second
						nodes[i] = PrefixName(text, groups[2].Value, groups[2].Index, !groups[1].Success);
					}
				}

				// Reconstruct the path
				path = string.Join("/", nodes);
			}
			else
			{
				// Fix up ICU strWithSpaces names. Only the name in each step is escaped; an axis,
				// a predicate, "@attr", ".", "..", "*" and node tests such as "text()" stay XPath.
				Regex regex = new Regex(@"^(?:[\w\-]+::)?(?!\.\.?$)([^\[@\*][^\[]*?)(?<!\(\))(?:\[.*\])?$");
				string[] nodes = path.Split('/');
				for (int i = 0; i < nodes.Length; i++)
				{
					Match match = regex.Match(nodes[i]);
					if (match.Success)
					{
						nodes[i] = PrefixName(nodes[i], match.Groups[1].Value, match.Groups[1].Index, false);
					}
				}

				path = string.Join("/", nodes);
			}

			// Done
			return path;
		}

		/// <summary>
		/// Prefixes a node or attribute name with a name space
		/// </summary>
		/// <param name="text">node path</param>
		/// <param name="index">index of node name in node path</param>
		/// <param name="addPrefix">flag to add prefix</param>
		/// <returns></returns>
		private string PrefixName(string text, string name, int index, bool addPrefix)
		{
			// Add the name space if not already prefixed
			string newText = EscapeSpecialChars(name);
			if (addPrefix) { newText = m_nsName + newText; }

			// Replace the name if changed
			if (newText.Length > name.Length)
			{
				// Only the span [index, index + name.Length) is replaced, so axis, predicate text
				// and other characters in the step stay as they were. For example, with prefix
				// "ns:", "Test[Name='a']" becomes "ns:Test[ns:Name='a']".
				text = text.Substring(0, index) + newText + text.Substring(index + name.Length);
			}

			// Done
			return text;
		}

		/// <summary>
		/// Escapes name character to be xml name space conform and legal for tags
		/// </summary>
		/// <param name="name">original name string</param>
		/// <returns>converted name</returns>
		private string EscapeSpecialChars(string name)
		{
			for (int i = 0; i < name.Length; i++)
			{
				// Letters, digits, '_' and '/' are kept, so a whole path such as "a b/c" keeps its
				// separators, and so are '.' and '-' after the first character, where a name may
				// hold them. Every other character becomes _xHHHH_, for example a space becomes
				// "_x0020_" and '&' becomes "_x0026_".
				if (!char.IsLetterOrDigit(name[i]) && name[i] != '_' && name[i] != '/' /*ICU*/ &&
					!(i > 0 && (name[i] == '.' || name[i] == '-')))
				{
					string value = string.Format("_x{0:X4}_", char.ConvertToUtf32(name, i));
					// Replace rewrites every copy of the character at once, and the loop then
					// walks over the inserted "_xHHHH_" text. That text is made only of letters,
					// digits and '_', so it is never escaped a second time. A character outside
					// the BMP is a surrogate pair, and ConvertToUtf32 would throw on its low half.
					name = name.Replace(name.Substring(i, 1), value);
				}
			}

			return name;
		}

		/// <summary>
		/// Unescapes element names from the ICU GUI
		/// </summary>
		/// <param name="name">escaped name</param>
		/// <returns>converted name</returns>
		private string UnescapeSpecialChars(string name)
		{
			// Only the five sequences listed here are turned back into characters. Any other
			// _xHHHH_ that EscapeSpecialChars produced stays escaped in Name.
			name = name.Replace("_x0020_", " ");
			name = name.Replace("_x0026_", "&");
			name = name.Replace("_x002F_", "/");
			name = name.Replace("_x003C_", "<");
			name = name.Replace("_x003E_", ">");
			return name;
		}

		/// <summary>
		/// Adds an empty Xml element node to selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath)
		{
			// Delegate Add with value
			return Add(xpath, (string)null);
		}

		/// <summary>
		/// Adds a Xml element node with value to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="value">element value</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, string value)
		{
			// Split out the element name
			string name;
			// Only the last step is the new element's name. Everything before the last '/' is the
			// parent path, which is looked up from m_current.
			int index = xpath.LastIndexOf('/');
			if (index >= 0)
			{
				name = xpath.Substring(index + 1);
				xpath = xpath.Substring(0, index);
			}
			else
			{
				name = xpath;
				xpath = null;
			}

			// The name is escaped so that names with spaces or symbols are still valid XML names.
			// UnescapeSpecialChars reverses this for the sequences it knows.
			name = EscapeSpecialChars(name);

			// Create the new element
			XmlElement xmlElement = m_doc.CreateElement(name, m_root != null ? m_root.NamespaceURI : string.Empty);

			// Set the element value
			if (value != null) { xmlElement.InnerText = value; }

			// Add the new element to the selected DOM if its exists
			if (m_current == null) { m_current = m_root; }
			if (!string.IsNullOrEmpty(xpath) && m_current != null)
			{
				// Fetch the document location node reference
				XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
				// A missing parent path is created by calling Add recursively, one level for each
				// missing step. The path goes through nsXpath, as in the selections, so an
				// existing parent is found by its name without prefix.
				if (xmlNode == null) { xmlNode = Add(xpath); }
				if (xmlNode != null) { xmlNode.AppendChild(xmlElement); }
			}
			else if (m_current != null)
			{
				// Add the element to the current node
				m_current.AppendChild(xmlElement);
			}
			else if (m_root == null)
			{
				// Add the element to root the document
				m_root = m_doc.AppendChild(xmlElement);
			}
			else { xmlElement = null; }

			// Return the new element
			return xmlElement;
		}

		/// <summary>
		/// Adds a Xml element node with node tree to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="node">node tree</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, XmlNode node)
		{
			// The cast throws if node is not an element, for example a text or comment node.
			return Add(xpath, (XmlElement)node);
		}

		/// <summary>
		/// Adds a Xml element node to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="xmlElement">Xml element</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, XmlElement elem)
		{
			// Split out the element name
			string name;
			int index = xpath.LastIndexOf('/');
			if (index >= 0)
			{
				name = xpath.Substring(index + 1);
				xpath = xpath.Substring(0, index);
			}
			else
			{
				name = xpath;
				xpath = null;
			}

			// Escape the name
			name = EscapeSpecialChars(name);

			// Add the new element to the selected DOM if its exists
			if (m_current == null) { m_current = m_root; }
			// A node owned by another document has to be imported before it can be appended here.
			// ImportNode copies it, so the element that is returned is the copy and not the
			// argument.
			if (elem != null && elem.OwnerDocument != m_doc)
			{
				elem = (XmlElement)m_doc.ImportNode(elem, true);
			}

			if (!string.IsNullOrEmpty(xpath) && m_current != null)
			{
				// Fetch the document location node reference
				XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
				if (xmlNode == null) { xmlNode = Add(xpath); }
				if (xmlNode != null) { xmlNode.AppendChild(elem); }
			}
			else if (m_current != null)
			{
				// Add the element to the current node
				m_current.AppendChild(elem);
			}
			else if (m_root == null)
			{
				// Add the element to root the document
				m_root = m_doc.AppendChild(elem);
			}
			else { elem = null; }

			// Return the added element
			return elem;
		}

		/// <summary>
		/// Adds a Xml element node value to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="value">element value</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, int value)
		{
			// Delegate Add
			return Add(xpath, value.ToString());
		}

		/// <summary>
		/// Adds a Xml element node value to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="value">element value</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, bool value)
		{
			// Delegate Add
			return Add(xpath, value.ToString().ToLower());
		}

		/// <summary>
		/// Adds a Xml element node value to the selected DOM
		/// </summary>
		/// <param name="xpath">element name with optional path</param>
		/// <param name="value">element value</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(string xpath, double value)
		{
			// Delegate Add
			return Add(xpath, value.ToString().ToLower());
		}

		/// <summary>
		/// Adds an XmlNode to the DOM referenced by the current XML file
		/// </summary>
		/// <param name="node">XmlNode to add</param>
		/// <returns>XmlNode</returns>
		public XmlNode Add(XmlNode node)
		{
			// Import the node into this xml file
			if (node.OwnerDocument != m_doc)
			{
				node = m_doc.ImportNode(node, true);
			}

			// Add the node to the DOM at the current location
			if (m_current == null) { m_current = m_root; }
			if (m_current != null)
			{
				m_current.AppendChild(node);
			}
			else if (m_root == null)
			{
				// Add the node to the document root
				m_root = m_doc.AppendChild(node);
			}

			// Return the added node
			return node;
		}

		/// <summary>
		/// Clears the references XML node, retains it and returns it (for reuse, ie Clear("Xml"))
		/// </summary>
		/// <param name="xpath">XPath string to reference</param>
		/// <returns>XmlNode</returns>
		public XmlNode Clear(string xpath)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			// Fetch the reference node
			XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
			// When the node is missing it is created, so the node always exists after Clear. The
			// path goes unprefixed into Add, which runs nsXpath on the parent path itself.
			if (xmlNode == null) { xmlNode = Add(xpath); }
			else if (xmlNode.HasChildNodes) { xmlNode.RemoveAll(); }
			// The cleared node becomes the current node, so the next Add calls fill it.
			m_current = xmlNode;
			return xmlNode;
		}

		/// <summary>
		/// Removes the specified XML node
		/// </summary>
		/// <param name="xpath">XPath string to remove</param>
		public void Remove(string xpath)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			// Fetch the reference node
			XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
			if (xmlNode != null)
			{
				// Remove all children & orphan the parent
				if (xmlNode.HasChildNodes) { xmlNode.RemoveAll(); }
				// RemoveChild throws when the matched node has no parent, for example the document
				// element selected by "/".
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}
		}

		/// <summary>
		/// Sets the value for the selected element
		/// </summary>
		/// <param name="value">new string value</param>
		public void SetValue(string value)
		{
			if (m_current != null) { m_current.InnerText = value; }
		}

		/// <summary>
		/// Sets the value for the selected element
		/// </summary>
		/// <param name="value">new int value</param>
		public void SetValue(int value)
		{
			SetValue(value.ToString());
		}

		/// <summary>
		/// Sets the value for the selected element
		/// </summary>
		/// <param name="value">new bool value</param>
		public void SetValue(bool value)
		{
			// bool.ToString gives "True" or "False". GetBool accepts both because it compares in
			// lower case.
			SetValue(value.ToString());
		}

		/// <summary>
		/// Sets the value for the selected element
		/// </summary>
		/// <param name="value">new double value</param>
		public void SetValue(double value)
		{
			// The value is written with the current culture, which matches how GetDouble reads it
			// back.
			SetValue(value.ToString());
		}

		/// <summary>
		/// Sets the value for the specified element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="value">new string value</param>
		public void SetValue(string xpath, string value)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			// Fetch the reference node
			if (m_current != null)
			{
				XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
				if (xmlNode != null) { xmlNode.InnerText = value; }
			}
		}

		/// <summary>
		/// Sets the value for the specified element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="value">new int value</param>
		public void SetValue(string xpath, int value)
		{
			SetValue(xpath, value.ToString());
		}

		/// <summary>
		/// Sets the value for the specified element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="value">new bool value</param>
		public void SetValue(string xpath, bool value)
		{
			SetValue(xpath, value.ToString());
		}

		/// <summary>
		/// Sets the value for the specified element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="value">new double value</param>
		public void SetValue(string xpath, double value)
		{
			SetValue(xpath, value.ToString());
		}

		/// <summary>
		/// Gets the value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <returns>Xml element value</returns>
		public string GetValue(string xpath)
		{
			return GetValue(xpath, string.Empty);
		}

		/// <summary>
		/// Gets the value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="default">default return value</param>
		/// <returns>Xml element value</returns>
		public string GetValue(string xpath, string defaultValue)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			// Fetch the reference node
			if (m_current != null)
			{
				XmlNode xmlNode = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
				if (xmlNode != null)
				{
					return xmlNode.InnerText;
				}
			}

			// Return the default value
			return defaultValue;
		}

		/// <summary>
		/// Gets the bool value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <returns>value as a bool</returns>
		public bool GetBool(string xpath)
		{
			return GetBool(xpath, false);
		}

		/// <summary>
		/// Gets the value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="default">default returned bool value</param>
		/// <returns>value as a bool</returns>
		public bool GetBool(string xpath, bool defaultValue)
		{
			// Returns the specified string
			string value = GetValue(xpath, null);
			if (!string.IsNullOrEmpty(value))
			{
				// Only "true" in any letter case and "1" count as true. Any other non-empty text
				// is false and does not fall back to the default.
				return (value.ToLower() == "true" || value == "1");
			}

			// Return the default value
			return defaultValue;
		}

		/// <summary>
		/// Gets the int value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <returns>value as an int</returns>
		public int GetInt(string xpath)
		{
			return GetInt(xpath, 0);
		}

		/// <summary>
		/// Gets the value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="default">default returned int value</param>
		/// <returns>value as an int</returns>
		public int GetInt(string xpath, int defaultValue)
		{
			// Returns the specified string
			string value = GetValue(xpath, null);
			// Text that is not a number makes Convert.ToInt32 throw. Only a missing node or empty
			// text returns the default.
			if (!string.IsNullOrEmpty(value)) { return Convert.ToInt32(value); }

			// Return the default value
			return defaultValue;
		}

		/// <summary>
		/// Gets the double value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <returns>value as a double</returns>
		public double GetDouble(string xpath)
		{
			return GetDouble(xpath, 0);
		}

		/// <summary>
		/// Gets the value for the selected element
		/// </summary>
		/// <param name="xpath">absolute or relative xpath</param>
		/// <param name="default">default returned double value</param>
		/// <returns>value as a double</returns>
		public double GetDouble(string xpath, double defaultValue)
		{
			// Returns the specified string
			string value = GetValue(xpath, null);
			// The text is parsed with the current culture, so the decimal separator depends on the
			// machine.
			if (!string.IsNullOrEmpty(value)) { return Convert.ToDouble(value); }

			// Return the default value
			return defaultValue;
		}

		/// <summary>
		/// Gets an XML attribute
		/// </summary>
		/// <param name="name">name of retrieved name</param>
		/// <returns>bool</returns>
		public bool HasAttribute(string name)
		{
			if (m_current != null)
			{
				// The lookup is by qualified name on the current node. A node without attributes,
				// such as a text node, has a null Attributes collection here.
				XmlAttribute attribute = m_current.Attributes[name];
				return (attribute != null);
			}

			return false;
		}

		
		/// <summary>
		/// Sets an XML attribute on the current node
		/// </summary>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string name, string value)
		{
			if (m_current != null)
			{
				XmlAttribute attribute = m_current.Attributes[name];
				if (attribute == null)
				{
					// The attribute is created without a namespace. SetNamedItem attaches it
					// before its value is set.
					attribute = m_doc.CreateAttribute(name);
					m_current.Attributes.SetNamedItem(attribute);
				}

				attribute.Value = value;
			}
		}

		/// <summary>
		/// Sets an XML attribute on the current node
		/// </summary>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string name, int value)
		{
			SetAttribute(name, value.ToString());
		}

		/// <summary>
		/// Sets an XML attribute on the current node
		/// </summary>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string name, bool value)
		{
			SetAttribute(name, value.ToString().ToLower());
		}

		/// <summary>
		/// Sets an XML attribute on the specified node
		/// </summary>
		/// <param name="xpath">XPath to the node to set the attribute on</param>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string xpath, string name, string value)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			// This path is passed through nsXpath, unlike the path in Add. A null m_root and
			// m_current throw here.
			XmlNode node = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
			if (node != null)
			{
				XmlAttribute attribute = node.Attributes[name];
				if (attribute == null)
				{
					attribute = m_doc.CreateAttribute(name);
					node.Attributes.SetNamedItem(attribute);
				}

				attribute.Value = value;
			}
		}
		
		/// <summary>
		/// Sets an XML attribute on the specified node
		/// </summary>
		/// <param name="xpath">XPath to the node to set the attribute on</param>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string xpath, string name, int value)
		{
			SetAttribute(xpath, name, value.ToString());
		}

		/// <summary>
		/// Sets an XML attribute on the specified node
		/// </summary>
		/// <param name="xpath">XPath to the node to set the attribute on</param>
		/// <param name="name">name of attribute</param>
		/// <param name="value">value of attribute</param>
		public void SetAttribute(string xpath, string name, bool value)
		{
			SetAttribute(xpath, name, value.ToString());
		}

		/// <summary>
		/// Removes an attribute from the current node
		/// </summary>
		/// <param name="name">name of attribute</param>
		public void RemoveAttribute(string name)
		{
			if (m_current != null)
			{
				m_current.Attributes.RemoveNamedItem(name);
			}
		}

		/// <summary>
		/// Removes an attribute from the specified node
		/// </summary>
		/// <param name="xpath">XPath of the node to remove the attribute from</param>
		/// <param name="name">name of attribute</param>
		public void RemoveAttribute(string xpath, string name)
		{
			// Select the current root, if the current node is not set
			if (m_current == null) { m_current = m_root; }

			XmlNode node = m_current.SelectSingleNode(nsXpath(xpath), m_nsMgr);
			if (node != null)
			{
				node.Attributes.RemoveNamedItem(name);
			}
		}

		/// <summary>
		/// Saves the current file to its defined name
		/// </summary>
		/// <returns>bool</returns>
		public bool Save()
		{
			// Save the file with the defined filename
			return Save(m_filename);
		}

		/// <summary>
		/// Saves the current file to its defined name
		/// </summary>
		/// <param name="filename">new filename</param>
		/// <returns>bool</returns>
		public bool Save(string filename)
		{
			// Prepare for the save of the XmlDocument via an XmlTextWriter
			XmlTextWriter writer = null;
			bool hasSaved = false;

			try
			{
				// Path may not be relative due to XmlTextWriter quirk
				filename = Path.GetFullPath(filename);

				// Prepare the Xml writer
				writer = new XmlTextWriter(filename, null);

				// Format the output file to be formal and easy to read
				writer.Formatting = Formatting.Indented;

				// Save the Xml file
				m_doc.Save(writer);
				hasSaved = true;
			}
			catch (Exception)
			{
				// Exceptions are passed on to the caller after the writer is closed, so false is
				// never actually returned.
				throw;
			}
			finally
			{
				// Finished with the output file
				if (writer != null) { writer.Close(); }
			}

			return hasSaved;
		}
		
		/// <summary>
		/// Sets the schema location
		/// </summary>
		/// <param name="uri">URI to the schema</param>
		private void SetSchema(string uri)
		{
			// Add the schema to the XML document
			string name = "http://www.miroria.com/" + Path.GetFileName(uri);
			// The schema is registered under a target namespace formed from a fixed base and the
			// schema's file name.
			m_doc.Schemas.Add(name, uri);
		}
		#endregion // Methods
	}

	/// <summary>
	/// Helper class for reading and manipulating auto-generated XML parameter lists.
	/// Replicates namespace and prefix support of params.xml
	/// </summary>
	public class ParameterFile : XmlFile
	{
		public ParameterFile(string filename)
			: base(filename)
		{
		}

		public override XmlNode SelectNode(string xpath)
		{
			XmlNode node = base.SelectNode(xpath);
			if (node != null) { GetNameSpace(node); }
			return node;
		}

		public override XmlNodeList SelectNodes(string xpath)
		{
			XmlNodeList nodes = base.SelectNodes(xpath);
			// After a list selection the namespace is read from the first match, which is now
			// m_current.
			if (nodes != null) { GetNameSpace(m_current); }
			return nodes;
		}

		protected override bool GetFirst()
		{
			if (base.GetFirst())
			{
				GetNameSpace(m_current);
				return true;
			}

			return false;
		}

		protected override bool GetNext()
		{
			if (base.GetNext())
			{
				GetNameSpace(m_current);
				return true;
			}

			return false;
		}

		private void GetNameSpace(XmlNode node)
		{
			// Change namespace name for parameter tree compatibility
			XmlAttribute nsAttr;
			// Attributes is null for nodes that are not elements, such as a selected attribute or
			// text node, which carry no xsi:type.
			if (node != null && node.Attributes != null && node.Attributes.Count > 0)
			{
				// Check for namespace
				nsAttr = node.Attributes["xsi:type"];
				if (nsAttr != null)
				{
					// "prefix:Type" gives the prefix in types[0]. A value without ':' gives the
					// whole type name, which is then treated as a prefix.
					string[] types = nsAttr.Value.Split(':');
					string nsName = types[0];
					// m_nsMgr only exists when the root element had a namespace at load time.
					if (m_nsMgr == null) { m_nsMgr = new XmlNamespaceManager(m_doc.NameTable); }
					if (!m_nsMgr.HasNamespace(nsName))
					{
						// Updated XML has namespace definition
						XmlAttribute nsDecl = node.Attributes["xmlns:" + nsName];
						string uri = (nsDecl != null) ? nsDecl.Value : null;
						if (uri != null)
						{
							// Register the namespace with the namespace manager
							m_nsMgr.AddNamespace(nsName, uri);
						}

						// Sets the parameter list name
						if (m_nsName == "") { m_nsName = nsName + ':'; }
					}
				}
			}
		}
	}
}
