/*
 * Backs the test case's property grid, its step tree menus and its security check. The
 * ICustomTypeDescriptor members hand the grid only the properties declared on BaseDLTestCase.
 * GetRangeData, GetComments, CreateParamsDescription, LoadAssemblyComments and DetermineXmlPath
 * read "Valid Range" text from the compiler's XML documentation beside each assembly, and a shared
 * cache keeps each loaded file. ExecuteValidationSequence first checks TestStand station-global
 * passwords through the security COM object, then falls back to license peek and checkout calls,
 * and builds one readable failure message in its out parameter.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Windows;
using System.Text;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using NationalInstruments.TestStand.Interop.API;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using Miroria.TestManager;
using DevelopmentLibraryServices;
using SECURITY2Lib;

#pragma warning disable 1591

namespace DLTestCase
{
	////Property page code///
	public partial class BaseTestCase : UserControl, ITestCase, ICustomTypeDescriptor
	{
		/// <summary>
		/// Station globals INI read by GetPropertyObject_GetValStringByOffset, which looks in it
		/// for the password array section.
		/// </summary>
		const string BASE_PASSWORD_INI_PATH = "C:\\Program Files\\National Instruments\\TestStand 4.0\\Cfg\\StationGlobals.ini";

		#region Properties Grid with Shared Code

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			AttributeCollection attributes = TypeDescriptor.GetAttributes(this, true);
			return attributes;
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			string className = TypeDescriptor.GetClassName(this, true);
			return className;
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			string componentName = TypeDescriptor.GetComponentName(this, true);
			return componentName;
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			TypeConverter converter = TypeDescriptor.GetConverter(this, true);
			return converter;
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			EventDescriptor defaultEvent = TypeDescriptor.GetDefaultEvent(this, true);
			return defaultEvent;
		}

		/// <summary>
		/// Returning null means the grid selects no row when it first shows this control.
		/// </summary>
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			//default property is none
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			object editor = TypeDescriptor.GetEditor(this, editorBaseType, true);
			return editor;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			EventDescriptorCollection events = TypeDescriptor.GetEvents(this, true);
			return events;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			EventDescriptorCollection events = TypeDescriptor.GetEvents(this, attributes, true);
			return events;
		}





		/// <summary>
		/// Passes an empty attribute filter to the overload below, so both GetProperties paths
		/// apply the same BaseDLTestCase filter.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			//standard default properties of this class
			PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)this).GetProperties(new Attribute[]{});
			return properties;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection modifiedProperties = new PropertyDescriptorCollection(null);

			// Every property comes back here, including those inherited from UserControl. The loop
			// keeps only those whose declaring component type is named BaseDLTestCase, so the grid
			// shows test case settings and no control plumbing.
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);

			foreach (PropertyDescriptor prop in properties)
			{
				//only keep testcase properties
				if (prop.ComponentType.Name == "BaseDLTestCase")
				{
					//adjust properties as needed
					modifiedProperties.Add(prop);
				}
			}

			return modifiedProperties;
		}

		/// <summary>
		/// Every descriptor is owned by this instance, because the filtered list holds only this
		/// object's own properties.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			object objOwner = this;

			return objOwner;
		}

		#endregion


		/// <summary>Extract range data from the comments of the given members. </summary>
		/// <param name="meminfo">The MemberInfos for which the range will be fetched. No entry can be null.</param>
		/// <returns>XML range data. </returns>
		private string GetRangeData(MemberInfo[] meminfo)
		{
			// Stays null when the array is empty or no property carries a "Valid Range" entry.
			// Members that are not properties are loaded but add nothing.
			string originalRange = null;
			foreach (MemberInfo currentMemberInfo in meminfo)
			{
				if (currentMemberInfo == null)
				{
					throw new ArgumentNullException("mi", "A MemberInfo must be supplied in order to retrieve the comments.");
				}
				XmlNode mi_Node = GetComments(currentMemberInfo);
				// Determine if what we found had any comments
				if (mi_Node != null)
				{
					if (currentMemberInfo.MemberType == MemberTypes.Property)
					{
						// This is a Property so we need to see if this is one of the designated types.
						XmlNode tempNode = null;
						XmlNodeList listLevel01 = mi_Node.SelectNodes("list");
						if (listLevel01 != null)
						{
							foreach (XmlNode descriptionSection in listLevel01)
							{
								XmlNodeList itemSection = descriptionSection.SelectNodes("item");
								if (itemSection != null)
								{
									foreach (XmlNode valueCheck in itemSection)
									{
										XmlNodeList xn2 = valueCheck.SelectNodes("description");
										foreach (XmlNode xn3 in xn2)
										{
											// The break leaves only this item's descriptions. A
											// match in a later item or member overwrites
											// originalRange, so the last match found is returned.
											// The range text is read from the node right after the
											// "Valid Range" description.
											if (xn3.InnerText == "Valid Range")
											{
												tempNode = xn3.NextSibling;
												originalRange = tempNode.InnerText;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}


			return originalRange;
		}

		/// <summary>Pull the comments of a member out of the documentation file and return them. </summary>
		/// <param name="mi">The MemberInfo with which the comments are associated. Cannot be null.</param>
		/// <returns>The member's comment node, or null if none. </returns>
		private XmlNode GetComments(MemberInfo mi)
		{
			Type t;
			// A Type documents itself. Any other member is looked up under its declaring type,
			// because documentation IDs start with the type name.
			if (!(mi is Type))
			{
				t = mi.DeclaringType;
			}
			else
			{
				t = (Type)mi;
			}
			string xpath;
			XmlDocument doc = LoadAssemblyComments(t.Assembly);
			XmlNode retVal;
			string parameters;
			string memberFullName;
			if (doc == null)
			{
				retVal = null;
			}
			else
			{
				// Nested types are written with '+' by reflection but with '.' in documentation
				// IDs. The switch then builds the ID with a kind prefix. For example, property Foo
				// on DLTestCase.BaseTestCase becomes "P:DLTestCase.BaseTestCase.Foo", and a
				// constructor taking an int becomes
				// "M:DLTestCase.BaseTestCase.#ctor(System.Int32)".
				string classDescriptor = t.FullName.Replace("+", ".");
				switch (mi.MemberType)
				{
					case MemberTypes.Constructor:
						{
							parameters = CreateParamsDescription(((ConstructorInfo)mi).GetParameters());
							xpath = "//member[@name='M:" + classDescriptor + ".#ctor" + parameters + "']";
							memberFullName = classDescriptor + ".#ctor" + parameters;
							break;
						}
					case MemberTypes.Event:
						{
							xpath = "//member[@name='E:" + classDescriptor + "." + mi.Name + "']";
							memberFullName = classDescriptor + "." + mi.Name;
							break;
						}
					case MemberTypes.Field:
						{
							xpath = "//member[@name='F:" + classDescriptor + "." + mi.Name + "']";
							memberFullName = classDescriptor + "." + mi.Name;
							break;
						}
					case MemberTypes.Method:
						{
							parameters = CreateParamsDescription(((MethodInfo)mi).GetParameters());
							xpath = "//member[@name='M:" + classDescriptor + "." + mi.Name + parameters;
							// Conversion operators can differ only by return type, so their IDs
							// end with "~{" plus the return type's full name plus "}".
							if (mi.Name == "op_Implicit" || mi.Name == "op_Explicit")
							{
								xpath = xpath + "~{" + ((MethodInfo)mi).ReturnType.FullName + "}";
							}
							xpath = xpath + "']";
							memberFullName = classDescriptor + "." + mi.Name + parameters;
							break;
						}
					case MemberTypes.Property:
						{
							parameters = CreateParamsDescription(((PropertyInfo)mi).GetIndexParameters());
							xpath = "//member[@name='P:" + classDescriptor + "." + mi.Name + parameters + "']";
							memberFullName = classDescriptor + "." + mi.Name + parameters;
							break;
						}
					case MemberTypes.TypeInfo:
					case MemberTypes.NestedType:
						{
							xpath = "//member[@name='T:" + classDescriptor + "']";
							memberFullName = classDescriptor;
							break;
						}
					// Member kinds with no documentation prefix, such as custom members, return
					// null without touching the XML.
					default:
						{
							return null;
						}
				}
				retVal = doc.SelectSingleNode(xpath);
			}
			return retVal;
		}

		/// <summary>
		/// Builds the parenthesised parameter part of a documentation ID. An empty array gives "",
		/// with no parentheses, which matches how parameterless methods and plain properties are
		/// written.
		/// </summary>
		private string CreateParamsDescription(ParameterInfo[] parameters)
		{
			StringBuilder sb = new StringBuilder();
			if (parameters.Length > 0)
			{
				sb.Append("(");
				for (int i = 0; i < parameters.Length; i++)
				{
					Type paramType = parameters[i].ParameterType;
					string paramDescription = paramType.FullName;
					if (paramDescription != null)
					{
						paramDescription = paramDescription.Replace('+', '.');
					}
					// FullName is null for open generic parameters. The placeholder "noName" keeps
					// the string well formed, though it will not match a real ID.
					if (paramDescription == null)
					{
						paramDescription = "noName";
					}
					// A by-ref type name ends with "&", and documentation IDs use "@". For
					// example, a ref int becomes "System.Int32@".
					if (paramDescription.EndsWith("&"))
					{
						paramDescription = paramDescription.Substring(0, paramDescription.Length - 1) + "@";
					}
					// Multi-dimensional arrays carry lower bounds in IDs. "System.Int32[,]"
					// becomes "System.Int32[0:,0:]", while a one-dimensional "System.Int32[]"
					// stays unchanged.
					if (paramType.IsArray && paramType.GetArrayRank() > 1)
					{
						paramDescription = paramDescription.Replace(",", "0:,").Replace("]", "0:]");
					}
					sb.Append(paramDescription);
					if (i != parameters.Length - 1)
					{
						sb.Append(",");
					}
				}
				sb.Append(")");
			}
			string retVal = sb.ToString();
			return retVal;
		}

		private XmlDocument LoadAssemblyComments(Assembly a)
		{
			XmlDocument retVal;
			// The cache is keyed by assembly full name and guarded by its SyncRoot, so concurrent
			// lookups load each file once. A missing XML file is not cached, so each later call
			// searches the disk again. If Load throws, the exception reaches the caller and
			// nothing is stored.
			lock (assemblyDocs.SyncRoot)
			{
				if (assemblyDocs.ContainsKey(a.FullName))
				{
					retVal = (XmlDocument)assemblyDocs[a.FullName];
				}
				else
				{
					string pathToXML = DetermineXmlPath(a);
					if (pathToXML == null)
					{
						retVal = null;
					}
					else
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(pathToXML);
						assemblyDocs[a.FullName] = doc;
						retVal = doc;
					}
				}
			}
			return retVal;
		}

		/// <summary>Determines the path to an Xml file generated by the C#/VB.NET compiler. </summary>
		/// <param name="asm">The Assembly from which to start the initial search. Cannot be null.</param>
		/// <returns>The path to Xml file, or null if not found. </returns>
		private string DetermineXmlPath(Assembly asm)
		{
			// The documentation file is expected beside the assembly, with its extension changed
			// to .xml.
			string asmLocation = asm.Location;
			// "Fix" the location of the Development Library to the Development Library Services folder
			if (asmLocation.EndsWith("DevelopmentLibraryServices.dll"))
			{
				// For the DevelopmentLibraryServices assembly, the module folder in the path is
				// swapped for the services bin folder before the .xml name is built.
				asmLocation = asmLocation.Replace("\\Test Manager\\Modules\\CS8 Development Library UI\\", "\\Development Library Services\\bin\\");
			}
			string xmlFile = Path.ChangeExtension(asmLocation, ".xml");
			if (File.Exists(xmlFile))
			{
				return xmlFile;
			}
			return null;
		}


		//	the following code is used in the DLC
		private void expandAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			treeView1.ExpandAll();
		}

		private void collapseAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			treeView1.CollapseAll();
		}

		private void undoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Undo only works when a previous value was recorded. It also requires the selected
			// row to have the same descriptor as the recorded row, so the old value is never
			// written into a different property.
			if (oldPropElem != null)
			{
				GridItem gridItem = propertyGrid1.SelectedGridItem;
				if (gridItem != null && gridItem.PropertyDescriptor == oldGridItem.PropertyDescriptor)
				{
					object tempObj = gridItem.Value;
					BaseStep.AssignValue(ref tempObj, oldPropElem);
					// AssignValue fills tempObj from the recorded element. When it leaves null,
					// nothing is written.
					if (tempObj != null)
					{
						// The owning object of the grid row is read through the grid item's
						// Instance (its ITypeDescriptorContext; Mono's grid entry has no public
						// Instance), so nested objects receive the value instead of this control.
						object parent = ((ITypeDescriptorContext)gridItem).Instance;
						gridItem.PropertyDescriptor.SetValue(parent, tempObj);
						propertyGrid1.Refresh();
					}
				}
			}
		}

		/// <summary>
		/// The search window is shown modeless and owned by this control. Its search button passes
		/// the form itself as sender to seachButton_Click.
		/// </summary>
		private void searchToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SearchForm theSearchPopup = new SearchForm(this);
			theSearchPopup.Show(this);
		}

		/// <summary>
		/// Yields nodes in pre-order, each node before its children, lazily. The finally block
		/// disposes the enumerator even when the caller stops early, as the search does with break.
		/// </summary>
		private IEnumerable<TreeNode> TreeTopDown(TreeNodeCollection treeNodes)
		{
			IEnumerator enumerator = treeNodes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					TreeNode childTreeNode = (TreeNode)enumerator.Current;
					yield return childTreeNode;
					// Each node is followed by its own subtree, so the search reaches every step.
					foreach (TreeNode childChildNode in TreeTopDown(childTreeNode.Nodes))
						yield return childChildNode;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Finds the next node after the current selection in pre-order whose text matches the Like
		/// pattern. The pattern supports wildcards such as * and ?, and CompareMethod.Text makes it
		/// case-insensitive. For example, "*volt*" matches "Measure Voltage". The search does not
		/// wrap around. With no selected node, foundCurrentSelected never turns true, so nothing is
		/// selected.
		/// </summary>
		internal void seachButton_Click(object sender, System.EventArgs e)
		{
			string searchedText = ((SearchForm)sender).textBoxSearch.Text;
			TreeNode NodeFounded = null;
			bool foundCurrentSelected = false;
			foreach (TreeNode node in TreeTopDown(treeView1.Nodes))
			{
				if (foundCurrentSelected)
				{
					if (LikeOperator.LikeString(node.Text, searchedText, CompareMethod.Text))
					{
						NodeFounded = node;
						break;
					}
				}
				else if (node == treeView1.SelectedNode)
				{
					foundCurrentSelected = true;
				}
			}

			if (NodeFounded != null)
			{
				treeView1.SelectedNode = NodeFounded;
				treeView1.SelectedNode.EnsureVisible();
				treeView1.Focus();
            }
		}

		/// <summary>
		/// Returns true when every required feature passes. val receives the first failure reason,
		/// or a generic message when a failure leaves none.
		/// </summary>
		protected bool ExecuteValidationSequence(out string val)
		{
			// MIRORIA_FID is the char 'a' widened to ushort, so the vendor ID the password must
			// carry is 97.
			const ushort MIRORIA_FID = (ushort)'a';

			// Passed by ref into GetASAAppInfo2, which overwrites it, and later reused in the
			// fallback loop. Its starting value matters only as the default feature ID.
			ushort davinciFeatureID = 59;		/* this feature must be present */
			ushort davinciReleaseDate = 101;
			ushort availableFID = 0;
			ushort passwordFID = 0;
			ushort passwordDor = 0;
			string passwordKey;
			uint serialNumber = 0;

			bool result = false;
			Engine te = null;
			InfoClass _TSIMSecurity2 = null;

			val = "";

			try
			{
				te = new EngineClass();
				_TSIMSecurity2 = new InfoClass();

				/* need to support running this DL with toolbox and VIBE emulator on a 2G & 3G license file */
				int[] tFID;
				int[] tFIDReleaseDate;
				// With no configured IDs and no named features, the single default ID and release
				// date are required. Otherwise the comma lists are parsed in base 10, and release
				// dates are read at the same index as IDs. A shorter date list throws, and the
				// outer catch turns that into a false result.
				if (string.IsNullOrEmpty(m_RequiredFeatureIDs) == true && m_FlexLMFeatures.Length == 0)
				{
					tFID = new int[] { davinciFeatureID };
					tFIDReleaseDate = new int[] { davinciReleaseDate };
				}
				else
				{
					/* must remain compatible & support existing DLs ie no need to re-release or re-compile existing DLs */
					string[] tempFID = m_RequiredFeatureIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					string[] tempFIDReleaseDate = m_FeatureIDReleaseDates.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					tFID = new int[tempFID.Length];
					tFIDReleaseDate = new int[tempFIDReleaseDate.Length];

					for (int ind = 0; ind < tFID.Length; ++ind)
					{
						tFID[ind] = Convert.ToInt32(tempFID[ind], 10);
						tFIDReleaseDate[ind] = Convert.ToInt32(tempFIDReleaseDate[ind], 10);
					}
				}

				// A zero serial number skips the password stage entirely and goes straight to the
				// license manager.
				try
				{
					_TSIMSecurity2.GetSerialNum(ref serialNumber);
				}
				catch
				{
					serialNumber = 0;
				}

				if (serialNumber != 0  &&  tFID.Length > 0)
				{
					result = true;
					for (int ind = 0; ind < tFID.Length; ++ind)
					{
						try
						{
							// Passwords are read from the station-global array at offset ID minus
							// 1, so feature ID 59 reads element 58. checked makes an overflowing
							// ID throw, which fails that feature.
							passwordKey = te.Globals.GetPropertyObject("SPT.Security.Passwords", (short)0).GetValStringByOffset(checked(tFID[ind] - 1), (short)0);		

							_TSIMSecurity2.GetASAAppInfo2(passwordKey, ref availableFID, ref passwordFID, ref passwordDor, ref davinciFeatureID);
							// A password passes only when the decoded vendor ID equals
							// MIRORIA_FID, the decoded feature ID equals the required one, and the
							// decoded release date is at least the required date. A vendor
							// mismatch alone fails the check without setting val.
							if (availableFID == MIRORIA_FID && tFID[ind] == davinciFeatureID && passwordDor >= tFIDReleaseDate[ind])
							{
								//everything is ok
							}
							else
							{
								result = false;

								if (tFID[ind] != davinciFeatureID)
								{
									val = "Password Invalid for feature ID - " + tFID[ind] + " (invalid password).";
								}
								else if (passwordDor < tFIDReleaseDate[ind])
								{
									val = "Password Failed for feature ID - " + tFID[ind] + " (ASA expired).";
								}

								break;
							}
						}
						catch (Exception e1)
						{
							Trace.WriteLine("DL2.ExecuteValidationSequence: " + e1.Message);

							val = "Missing Password for feature ID - " + tFID[ind] + " .";

							result = false;
							break;
						}
					}
				}
        
				/* if the password check fails then fall back to the license manager */
				if (serialNumber == 0  ||  result == false)
				{
					result = true;

					/* INITIALIZE REQUIRED FEATURE DATA STRUCTURE */
					List<string> featureList = new List<string>();
					List<string> featureVersionList = new List<string>();

					for (int tind = 0; tind < tFID.Length; ++tind)
					{
						try
						{
							davinciFeatureID = (ushort)tFID[tind];
							string featureDescription, featureVersion;

							// Each ID is mapped to a license name and version through the feature
							// table. The license is peeked first, then checked out with a count of
							// 1, so a license that exists but has no free seat fails with the
							// "unavailable" message.
							if (GetFlexLMFeatureDescription(davinciFeatureID, out featureDescription, out featureVersion))
							{
								featureList.Add(featureDescription);
								featureVersionList.Add(featureVersion);

								StringBuilder fd = new StringBuilder(featureDescription);
								StringBuilder fv = new StringBuilder(featureVersion);

								/* instead of returning float version of '1.0' return string so it is never rounded */
								bool validCheckout = LPPeekLicense2(fd, fv, 1);
								if (validCheckout == false)
								{
									val = "License invalid for feature ID - " + tFID[tind] + " (" + featureDescription + ").";
									result = false;
									break;
								}

								/* determine if feature can actually be checked out ... I.E. test 'seats' available */
								validCheckout = LPCheckoutLicense(fd, fv, 1);
								if (validCheckout == false)
								{
									val = "License unavailable for feature ID - " + tFID[tind] + " (" + featureDescription + ").";
									result = false;
									break;
								}
							}
							else
							{
								// Example: with tFID = {59} and no table entry, val becomes
								// "License does not support feature ID - 59 (Feature ID not
								// found). Required feature IDs are: 59."
								val = "License does not support feature ID - " + tFID[tind] + " (Feature ID not found).";
								result = false;
								break;
							}
						}
						catch (Exception e1)
						{
							Trace.WriteLine("DL2.ExecuteValidationSequence: " + e1.Message);

							val = "License Manager error checking feature ID " + tFID[tind] + ". ";

							result = false;
							break;
						}
					}

					/* package specific list of Required feature IDs */
					if (!result  &&  tFID.Length > 0)
					{
						val += " Required feature IDs are: ";
						for (int tind = 0; tind < tFID.Length; ++tind)
						{
							if (tind > 0) val += ", ";
							val += tFID[tind];
						}
						val += ".";
					}

					/* infrastructure to verify required features are present in the license file */
					if (m_FlexLMFeatures.Length > 0)
					{
						for (int tind = 0; tind < m_FlexLMFeatures.Length; ++tind)
						{
							int tempInd = featureList.IndexOf(m_FlexLMFeatures[tind]);
							int tetsFlxInd = tempInd;

							if (tetsFlxInd >= 0 && featureVersionList[tetsFlxInd] == m_FlexLMFeatureVers[tind])
							{
								continue;
							}

							try
							{
								StringBuilder fd = new StringBuilder(m_FlexLMFeatures[tind]);
								StringBuilder fv = new StringBuilder(m_FlexLMFeatureVers[tind]);

								/* instead of returning float version of '1.0' return string so it is never rounded */
								bool validCheckout = LPPeekLicense2(fd, fv, 1);
								if (!validCheckout)
								{
									if (val.Length > 0) val += " ";
									val += "License invalid for feature - " + m_FlexLMFeatures[tind];
									if (m_FlexLMFeatureVers[tind] != "1.0") val += "(" + m_FlexLMFeatureVers[tind] + ")";
									val += ".";
									result = false;
									break;
								}

								/* determine if feature can actually be checked out ... I.E. test 'seats' available */
								validCheckout = LPCheckoutLicense(fd, fv, 1);
								if (!validCheckout)
								{
									if (val.Length > 0) val += " ";
									val += "License unavailable for feature - " + m_FlexLMFeatures[tind];
									if (m_FlexLMFeatureVers[tind] != "1.0") val += "(" + m_FlexLMFeatureVers[tind] + ")";
									val += ".";
									result = false;
									break;
								}
							}
							catch (Exception e1)
							{
								Trace.WriteLine("DL2.ExecuteValidationSequence: " + e1.Message);

								if (val.Length > 0) val += " ";
								val += "License Manager error checking feature " + m_FlexLMFeatures[tind];
								if (m_FlexLMFeatureVers[tind] != "1.0") val += "(" + m_FlexLMFeatureVers[tind] + ")";
								val += ".";
								result = false;
								break;
							}
						}

						// On failure, lists every named feature not covered by the ID table, not
						// just the one that failed.
						if (!result)
						{
							int missingFIDCnt = 0;
							for (int tind = 0; tind < m_FlexLMFeatures.Length; ++tind)
							{
								int tempInd = featureList.IndexOf(m_FlexLMFeatures[tind]);
								int tetsFlxInd = tempInd;

								if (tetsFlxInd >= 0 && featureVersionList[tetsFlxInd] == m_FlexLMFeatureVers[tind])
								{
									continue;
								}

								if (missingFIDCnt++ == 0)
								{
									val += " Required features are: ";
								}
								else
								{
									val += ", ";
								}

								val += m_FlexLMFeatures[tind];
								if (m_FlexLMFeatureVers[tind] != "1.0") val += "(" + m_FlexLMFeatureVers[tind] + ")";
							}
							if (missingFIDCnt > 0) val += ".";
						}
					}
				}
			}
			catch (Exception exc)
			{
				Trace.WriteLine("DL2.ExecuteValidationSequence: " + exc.Message);
				result = false;
			}
			finally
			{
				// The TestStand engine and security objects are COM objects. They are released
				// here on every path, including exceptions.
				if (te != null && Marshal.IsComObject(te))
				{
					Marshal.ReleaseComObject(te);
				}
				te = null;
				if (_TSIMSecurity2 != null && Marshal.IsComObject(_TSIMSecurity2))
				{
					Marshal.ReleaseComObject(_TSIMSecurity2);
				}
				_TSIMSecurity2 = null;
			}

			if (val.Length == 0 && !result)
			{
				val = "Security Validation Failed.";
			}

			return result;
		}

		/* infrastructure to verify required features are present in the license file */
		protected bool GetFlexLMFeatureDescription(ushort featureID, out string featureDescription, out string release)
		{
			featureDescription = "";
			release = "";

			// Linear search of the feature table, where the first entry with a matching ID wins.
			// On a miss, both outputs stay "" and a trace line is written.
			for (int ind = 0; ind < flexLMFeatureList.Length; ++ind)
			{
				if (flexLMFeatureList[ind].featureID == featureID)
				{
					featureDescription = flexLMFeatureList[ind].featureDesc;
					release = flexLMFeatureList[ind].release;
					return true;
				}
			}

			Trace.WriteLine("Feature ID is not in the feature table. FID=" + featureID);

			return false;
		}

		/* passwords stored in DL and subsequently in station globals */
		private string GetPropertyObject_GetValStringByOffset(int arrayOffset)
		{
			// Reads the whole INI file and finds the password section header. It then finds the
			// first "%[N] = \"" entry after that header and returns a fixed 20-character slice
			// starting 9 characters past the match. A missing header or entry throws.
			string val = "";
			StreamReader re = new StreamReader(BASE_PASSWORD_INI_PATH);
			string input = re.ReadToEnd();
			re.Close();

			int index = input.IndexOf("[Globals.SPT.Security.Passwords]");
			if (index > 0)
			{
				index = input.IndexOf("%[" + arrayOffset + "] = \"", index);
				if (index > 0)
				{
					val = input.Substring(index + 9, 20);
				}
				else
				{
					throw new Exception("%[" + arrayOffset + "] = not found.");
				}
			}
			else
			{
                throw new Exception("[Globals.SPT.Security.Passwords] not found.");
			}

			return val;
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container is disposed only on explicit disposal, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}///basetestcase
}///namespace
