/*
 * Lets the user choose which message types to monitor on four tabs (LTE, UMTS, GSM and CDMA), each
 * a checked list filled with enum names. On Load, any XML already in Content is deserialized into
 * the MonitoredMessages object, and the matching names are checked. OK rebuilds every list in that
 * object from the checked names, serializes it back into Content and closes the form. The filter
 * boxes move matching names to the top of their list in sorted order and keep existing checks.
 * Callers set Content before showing the form and read Content after it closes.
 */
using static DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue;

namespace DLTestCaseSteps.LoggingSteps
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using static DevelopmentLibraryServices.Instruments.CeAirAccess;
    using DLTestCaseSteps.DTO;
    using DLTestCaseSteps.Util;


    public partial class LoggingEditorForm : Form, Interfaces.IEditorForm
    {
        // Class fields
        MonitoredMessages mm = new MonitoredMessages();
        /// <summary>
        /// Holds the MonitoredMessages selection as XML text. An empty string means there is no
        /// earlier selection, so Load keeps the default empty object; OK overwrites it and Cancel
        /// leaves it unchanged.
        /// </summary>
        string content = "";


        public LoggingEditorForm()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Load replaces this object when Content is non-empty, and OK clears and refills its
        /// lists. It is the working copy that sits between the check boxes and the XML.
        /// </summary>
        public MonitoredMessages MM
        {
            get { return mm; }
            set { mm = value; }
        }

        /// <summary>
        /// Lists every eAAMessageTypeEnum name except "eAAMessageType_Any". The LTE filter handler
        /// skips the same name, so that entry never appears in the list.
        /// </summary>
        private void InitializeLTEListBox()
        {
            clbLTE.Items.Clear();
            foreach (string subject in Enum.GetNames(typeof(eAAMessageTypeEnum)))
            {
                if (subject != "eAAMessageType_Any")
                {
                    clbLTE.Items.Add(subject);
                }
            }
        }

        /// <summary>
        /// Merges the names of five enums into one list in this order. Items.Add keeps duplicates,
        /// so a name defined in two of these enums appears twice. OK later maps each name back to
        /// an enum by testing membership in a fixed order.
        /// </summary>
        private void InitializeUMTSListBox()
        {
            clbUMTS.Items.Clear();
            foreach (string subject in Enum.GetNames(typeof(NASGMMMessages)))
            {
                clbUMTS.Items.Add(subject);
            }
            foreach (string subject in Enum.GetNames(typeof(WCDMARRCMessageConvertor.WCDMARRCMessageType)))
            {
                clbUMTS.Items.Add(subject);
            }
            foreach (string subject in Enum.GetNames(typeof(NASGPRSSMMessages)))
            {
                clbUMTS.Items.Add(subject);
            }
            foreach (string subject in Enum.GetNames(typeof(NASMMMessages)))
            {
                clbUMTS.Items.Add(subject);
            }
            foreach (string subject in Enum.GetNames(typeof(NASCCMessages)))
            {
                clbUMTS.Items.Add(subject);
            }
        }

        /// <summary>
        /// Begins with the same NASGMMMessages names as the UMTS list. A name checked here is
        /// stored in GSMNASMessage, not in the UMTS lists, so the two tabs keep separate
        /// selections.
        /// </summary>
        private void InitializeGSMListBox()
        {
            clbGSM.Items.Clear();
            foreach (string subject in Enum.GetNames(typeof(NASGMMMessages)))
            {
                clbGSM.Items.Add(subject);
            }
            foreach (string subject in Enum.GetNames(typeof(GSMOTAMessageConvertor.GSMOTAMessageType)))
            {
                clbGSM.Items.Add(subject);
            }
        }
        /// <summary>
        /// Fills the CDMA list from CDMAMessageEnum names alone, so OK can parse every checked name
        /// straight back without any membership tests.
        /// </summary>
        private void InitializeCDMAListBox()
        {
            clbCDMA.Items.Clear();
            foreach (string subject in Enum.GetNames(typeof(CDMAMessageEnum)))
            {
                clbCDMA.Items.Add(subject);
            }
        }
        /// <summary>
        /// Input and output of the editor: the caller puts serialized MonitoredMessages XML here,
        /// and after OK it holds the new serialization.
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        #endregion

        /// <summary>
        /// The lists must be filled before checks are restored, because restoring finds items by
        /// their displayed name.
        /// </summary>
        private void LoggingEditorForm_Load(object sender, EventArgs e)
        {
            tbLTEFilter.Text = "";
            InitializeLTEListBox();
            InitializeUMTSListBox();
            InitializeGSMListBox();
            InitializeCDMAListBox();

            // Content must not be null here. An empty string skips deserialization and leaves MM
            // as it was.
            if (!Content.Equals(""))
            {
                MM = XmlSerializerService.Service.Deserialize<MonitoredMessages>(Content);
            }


            // Enum ToString gives the member name, which is compared with each item's text. Only
            // the first matching item is checked (break). A stored value with no item, such as
            // eAAMessageType_Any, is silently left unchecked.
            for (int i = 0; i < MM.LTEMessages.Count; i++)
            {
                for (int j = 0; j < clbLTE.Items.Count; j++)
                {
                    if (MM.LTEMessages[i].ToString() == clbLTE.Items[j].ToString())
                    {
                        clbLTE.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            for (int i = 0; i < MM.CDMAMessage.Count; i++)
            {
                for (int j = 0; j < clbCDMA.Items.Count; j++)
                {
                    if (MM.CDMAMessage[i].ToString() == clbCDMA.Items[j].ToString())
                    {
                        clbCDMA.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            // All five UMTS collections restore into the single UMTS list, and GSM's two
            // collections restore into the GSM list, so these loops differ only in their source
            // collection.
            for (int i = 0; i < MM.UMTSNASMessage.Count; i++)
            {
                for (int j = 0; j < clbUMTS.Items.Count; j++)
                {
                    if (MM.UMTSNASMessage[i].ToString() == clbUMTS.Items[j].ToString())
                    {
                        clbUMTS.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }
            for (int i = 0; i < MM.UMTSRRCMessage.Count; i++)
            {
                for (int j = 0; j < clbUMTS.Items.Count; j++)
                {
                    if (MM.UMTSRRCMessage[i].ToString() == clbUMTS.Items[j].ToString())
                    {
                        clbUMTS.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }
            for (int i = 0; i < MM.UMTSNASGPRSMessage.Count; i++)
            {
                for (int j = 0; j < clbUMTS.Items.Count; j++)
                {
                    if (MM.UMTSNASGPRSMessage[i].ToString() == clbUMTS.Items[j].ToString())
                    {
                        clbUMTS.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            for (int i = 0; i < MM.UMTSNASMMMessage.Count; i++)
            {
                for (int j = 0; j < clbUMTS.Items.Count; j++)
                {
                    if (MM.UMTSNASMMMessage[i].ToString() == clbUMTS.Items[j].ToString())
                    {
                        clbUMTS.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            for (int i = 0; i < MM.UMTSNASCCMessage.Count; i++)
            {
                for (int j = 0; j < clbUMTS.Items.Count; j++)
                {
                    if (MM.UMTSNASCCMessage[i].ToString() == clbUMTS.Items[j].ToString())
                    {
                        clbUMTS.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            for (int i = 0; i < MM.GSMNASMessage.Count; i++)
            {
                for (int j = 0; j < clbGSM.Items.Count; j++)
                {
                    if (MM.GSMNASMessage[i].ToString() == clbGSM.Items[j].ToString())
                    {
                        clbGSM.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

            for (int i = 0; i < MM.GSMOTAMessage.Count; i++)
            {
                for (int j = 0; j < clbGSM.Items.Count; j++)
                {
                    if (MM.GSMOTAMessage[i].ToString() == clbGSM.Items[j].ToString())
                    {
                        clbGSM.SetItemCheckState(j, CheckState.Checked);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Clears all nine collections first, so the result reflects only the boxes checked now and
        /// not values carried over from Content.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            MM.LTEMessages.Clear();
            MM.UMTSNASMessage.Clear();
            MM.UMTSRRCMessage.Clear();
            MM.UMTSNASGPRSMessage.Clear();
            MM.UMTSNASMMMessage.Clear();
            MM.UMTSNASCCMessage.Clear();
            MM.GSMNASMessage.Clear();
            MM.GSMOTAMessage.Clear();
            MM.CDMAMessage.Clear();

            // Items were added as enum name strings, so each checked item casts to string and
            // parses back to its enum value.
            foreach (string subject in clbLTE.CheckedItems)
            {
                MM.LTEMessages.Add((eAAMessageTypeEnum)Enum.Parse(typeof(eAAMessageTypeEnum), subject));
            }

            // Tests run in this order: NASGMMMessages, NASGPRSSMMessages, NASMMMessages,
            // NASCCMessages, then the RRC type as the fallback, which differs from the display
            // order. A name defined in two NAS enums is always stored under the first one tested.
            // A name in none of the four is parsed as an RRC type.
            foreach (string subject in clbUMTS.CheckedItems)
            {
                if (Enum.IsDefined(typeof (NASGMMMessages), subject))
                {
                    MM.UMTSNASMessage.Add((NASGMMMessages) Enum.Parse(typeof (NASGMMMessages), subject));
                } else
                {
                    if (Enum.IsDefined(typeof (NASGPRSSMMessages), subject))
                    {
                        MM.UMTSNASGPRSMessage.Add((NASGPRSSMMessages) Enum.Parse(typeof (NASGPRSSMMessages), subject));
                    } else
                    {
                        if (Enum.IsDefined(typeof (NASMMMessages), subject))
                        {
                            MM.UMTSNASMMMessage.Add((NASMMMessages) Enum.Parse(typeof (NASMMMessages), subject));
                        } else
                        {
                            if (Enum.IsDefined(typeof (NASCCMessages), subject))
                            {
                                MM.UMTSNASCCMessage.Add((NASCCMessages) Enum.Parse(typeof (NASCCMessages), subject));
                            } else
                            {
                                MM.UMTSRRCMessage.Add((WCDMARRCMessageConvertor.WCDMARRCMessageType) Enum.Parse(typeof (WCDMARRCMessageConvertor.WCDMARRCMessageType), subject));
                            }

                        }

                    }

                }
            }
            // CDMA names come from one enum only, so they are parsed directly with no membership
            // test.
            foreach (string subject in clbCDMA.CheckedItems)
            {
                MM.CDMAMessage.Add((CDMAMessageEnum)Enum.Parse(typeof(CDMAMessageEnum), subject));
            }

            // A name in NASGMMMessages goes to GSMNASMessage; every other GSM name is parsed as a
            // GSMOTAMessageType.
            foreach (string subject in clbGSM.CheckedItems)
            {
                if (Enum.IsDefined(typeof (NASGMMMessages), subject))
                {
                    MM.GSMNASMessage.Add((NASGMMMessages) Enum.Parse(typeof (NASGMMMessages), subject));
                } else
                {
                    MM.GSMOTAMessage.Add((GSMOTAMessageConvertor.GSMOTAMessageType) Enum.Parse(typeof (GSMOTAMessageConvertor.GSMOTAMessageType), subject));
                }
            }

            // Content is the only result the caller sees; the form is closed without DialogResult
            // being set here.
            Content = XmlSerializerService.Service.Serialize(MM);
            this.Close();
        }

        /// <summary>
        /// Reorders the LTE list so that names containing the filter text, case-insensitively, come
        /// first in ascending order. Names that do not match stay below in their current order and
        /// are not hidden.
        /// </summary>
        private void tbLTEFilter_TextChanged(object sender, EventArgs e)
        {
            // Checked names are saved first because removing and reinserting items drops their
            // check state.
            List<string> checkedItems = new List<string>();

            foreach (string item in clbLTE.CheckedItems)
            {
                checkedItems.Add(item);
            }
            List<string> sortedList = new List<string>();
            foreach (string subject in Enum.GetNames(typeof(eAAMessageTypeEnum)))
            {
                // An empty filter matches every name, since IndexOf of an empty string returns 0;
                // clearing the box therefore sorts the whole list.
                if (subject.IndexOf(tbLTEFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {                   
                    if (subject != "eAAMessageType_Any")
                    {                        
                        sortedList.Add(subject);
                    }
                }
            }


            // Removes the first item with each matching name, so that reinsertion does not leave
            // duplicates.
            foreach (string addedItem in sortedList)
            {
                for (int i = 0; i < clbLTE.Items.Count; i++)
                {
                    if (addedItem == clbLTE.Items[i].ToString())
                    {
                        clbLTE.Items.RemoveAt(i);
                        break;
                    }
                }
            }

            // Inserting each name at index 0 reverses the order, so the list is reversed first.
            // For example, matches B and A sort to A, B, reverse to B, A, and inserting B and then
            // A at the top leaves A, B.
            sortedList.Sort();
            sortedList.Reverse();
            foreach (string addedItem in sortedList)
            {
                clbLTE.Items.Insert(0, addedItem);
            }

            // Re-checks by name, marking only the first item with that name.
            foreach (string checkedItem in checkedItems)
            {
                for (int i = 0; i < clbLTE.Items.Count; i++)
                {
                    if (checkedItem == clbLTE.Items[i].ToString())
                    {
                        clbLTE.SetItemCheckState(i,CheckState.Checked);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Closes without touching Content, so the caller keeps the text it supplied.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same pattern as the LTE filter across all five UMTS enums, with no excluded name. A name
        /// from two enums is collected twice, so both copies are removed and both reinserted.
        /// </summary>
        private void tbUMTSFilter_TextChanged(object sender, EventArgs e)
        {
            List<string> checkedItems = new List<string>();

            foreach (string item in clbUMTS.CheckedItems)
            {
                checkedItems.Add(item);
            }
            List<string> sortedList = new List<string>();
            foreach (string subject in Enum.GetNames(typeof(NASGMMMessages)))
            {
                if (subject.IndexOf(tbUMTSFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }
            foreach (string subject in Enum.GetNames(typeof(WCDMARRCMessageConvertor.WCDMARRCMessageType)))
            {
                if (subject.IndexOf(tbUMTSFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    sortedList.Add(subject);
                }
            }
            foreach (string subject in Enum.GetNames(typeof(NASGPRSSMMessages)))
            {
                if (subject.IndexOf(tbUMTSFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }
            foreach (string subject in Enum.GetNames(typeof(NASMMMessages)))
            {
                if (subject.IndexOf(tbUMTSFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }
            foreach (string subject in Enum.GetNames(typeof(NASCCMessages)))
            {
                if (subject.IndexOf(tbUMTSFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }


            // Each pass removes one occurrence, which keeps the number of items equal before and
            // after the reorder.
            foreach (string addedItem in sortedList)
            {
                for (int i = 0; i < clbUMTS.Items.Count; i++)
                {
                    if (addedItem == clbUMTS.Items[i].ToString())
                    {
                        clbUMTS.Items.RemoveAt(i);
                        break;
                    }
                }
            }

            sortedList.Sort();
            sortedList.Reverse();
            foreach (string addedItem in sortedList)
            {
                clbUMTS.Items.Insert(0, addedItem);
            }

            foreach (string checkedItem in checkedItems)
            {
                for (int i = 0; i < clbUMTS.Items.Count; i++)
                {
                    if (checkedItem == clbUMTS.Items[i].ToString())
                    {
                        clbUMTS.SetItemCheckState(i, CheckState.Checked);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern over the NASGMMMessages and GSMOTAMessageType names that fill the GSM list.
        /// </summary>
        private void tbGSMFilter_TextChanged(object sender, EventArgs e)
        {
            List<string> checkedItems = new List<string>();

            foreach (string item in clbGSM.CheckedItems)
            {
                checkedItems.Add(item);
            }
            List<string> sortedList = new List<string>();
            foreach (string subject in Enum.GetNames(typeof(NASGMMMessages)))
            {
                if (subject.IndexOf(tbGSMFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }
            foreach (string subject in Enum.GetNames(typeof(GSMOTAMessageConvertor.GSMOTAMessageType)))
            {
                if (subject.IndexOf(tbGSMFilter.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    sortedList.Add(subject);
                }
            }


            foreach (string addedItem in sortedList)
            {
                for (int i = 0; i < clbGSM.Items.Count; i++)
                {
                    if (addedItem == clbGSM.Items[i].ToString())
                    {
                        clbGSM.Items.RemoveAt(i);
                        break;
                    }
                }
            }

            sortedList.Sort();
            sortedList.Reverse();
            foreach (string addedItem in sortedList)
            {
                clbGSM.Items.Insert(0, addedItem);
            }

            foreach (string checkedItem in checkedItems)
            {
                for (int i = 0; i < clbGSM.Items.Count; i++)
                {
                    if (checkedItem == clbGSM.Items[i].ToString())
                    {
                        clbGSM.SetItemCheckState(i, CheckState.Checked);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern over the CDMAMessageEnum names only.
        /// </summary>
        private void tbCDMA_TextChanged(object sender, EventArgs e)
        {
            List<string> checkedItems = new List<string>();

            foreach (string item in clbCDMA.CheckedItems)
            {
                checkedItems.Add(item);
            }
            List<string> sortedList = new List<string>();
            foreach (string subject in Enum.GetNames(typeof(CDMAMessageEnum)))
            {
                if (subject.IndexOf(tbCDMA.Text, StringComparison.InvariantCultureIgnoreCase) != -1)
                {

                    sortedList.Add(subject);
                }
            }
            foreach (string addedItem in sortedList)
            {
                for (int i = 0; i < clbCDMA.Items.Count; i++)
                {
                    if (addedItem == clbCDMA.Items[i].ToString())
                    {
                        clbCDMA.Items.RemoveAt(i);
                        break;
                    }
                }
            }

            sortedList.Sort();
            sortedList.Reverse();
            foreach (string addedItem in sortedList)
            {
                clbCDMA.Items.Insert(0, addedItem);
            }

            foreach (string checkedItem in checkedItems)
            {
                for (int i = 0; i < clbCDMA.Items.Count; i++)
                {
                    if (checkedItem == clbCDMA.Items[i].ToString())
                    {
                        clbCDMA.SetItemCheckState(i, CheckState.Checked);
                        break;
                    }
                }
            }
   
        }

        /// <summary>
        /// Explicit IEditorForm implementation that forwards to the Form's modal ShowDialog, so
        /// code holding only the interface shows this editor modally.
        /// </summary>
        System.Windows.Forms.DialogResult Interfaces.IEditorForm.ShowDialog()
        {
 	        return ShowDialog();
        }
    }

}
