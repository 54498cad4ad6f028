/*
 * Edits a QueryConfiguration in a modal dialog that has a "Message" tab with an ordered
 * message/timer pattern, a "Counter" tab with message counters, and nested subqueries. On Load, a
 * non-empty Content string is deserialized into the configuration. The message and counter grids
 * are then bound to its lists, and the detail controls are rebound to whichever message row
 * becomes current. Edits go straight into the row objects, and OK serializes the whole
 * configuration back into Content. Subqueries are edited by a second instance of this same form
 * working on a serialized copy, and isInitialized keeps the min/max checks quiet while bindings
 * push values into the numeric controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCaseSteps.DTO;

namespace DLTestCaseSteps.QuerySteps
{
    public partial class QueryEditorForm : Form, DLTestCaseSteps.Interfaces.IEditorForm
    {
        /// <summary>
        /// The model being edited. Load replaces it when Content is non-empty, and a parent form
        /// may assign it before showing the dialog. The grids take its lists only once, in Load, so
        /// assigning it later does not reach the grids.
        /// </summary>
        QueryConfiguration queryConfiguration = new QueryConfiguration();

        /// <summary>
        /// Set only by DataGridCommboxCell_SelectedIndexChanged and never cleared, so after the
        /// first choice every dirty-state event parses this last chosen text into the current row's
        /// Type; while it is empty that handler does nothing.
        /// </summary>
        private string type = ""; //var to save the selected type of the data grid view cboBox
        /// <summary>
        /// Each of the four ValueChanged handlers returns early while this is false. It stays false
        /// until the end of Load and is dropped for the length of BindConfigurationItems, so values
        /// pushed in by binding raise no error dialogs.
        /// </summary>
        bool isInitialized = false; //var to prevent eventchanged of NUdown
        /// <summary>
        /// Read once in Load as input XML and overwritten only by btOK_Click, so after Cancel the
        /// caller gets back what it passed in.
        /// </summary>
        string content = "";//the return of the content of the QueryEditorForm

        /// <summary>
        /// Only builds the controls; loading the data waits for the Load event, so callers can set
        /// Content or QueryConfiguration in between.
        /// </summary>
        public QueryEditorForm()
        {
            InitializeComponent();
        }

        #region properties

        /// <summary>
        /// Serialized QueryConfiguration text: consumed in Load when non-empty and replaced by the
        /// result when OK is pressed.
        /// </summary>
        public string Content
        {
            set { content = value; }
            get { return content; }
        }

        /// <summary>
        /// Subquery editing sets this to a copy before ShowDialog and reads it back afterwards.
        /// </summary>
        public QueryConfiguration QueryConfiguration
        {
            set { queryConfiguration = value; }
            get { return queryConfiguration; }
        }
        #endregion

        #region GUI Initialization

        /// <summary>
        /// Builds the message grid by hand (AutoGenerateColumns is off) with three columns: a
        /// read-only ID, an editable Type combo and a read-only Value. It then binds the grid to
        /// MessagePatternRowList, so the grid's row order is the list order.
        /// </summary>
        private  void InitializeDataGrid()
        {
            dataGridViewMsgSeq.AutoGenerateColumns = false;

            //init ID column
            DataGridViewColumn lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = true;
            lbl_ID.Width = 25;
            lbl_ID.DataPropertyName = "ID";
            lbl_ID.Name = "";
            dataGridViewMsgSeq.Columns.Add(lbl_ID);

            //init type column
            DataGridViewComboBoxColumn cb_Type = new DataGridViewComboBoxColumn();
            // The combo lists every MessagePatternRowType value. Its editing control is hooked in
            // dataGridViewMsgSeq_EditingControlShowing, and that is how a type change reaches the
            // row.
            cb_Type.DataSource = Enum.GetValues(typeof(MessagePatternRowType));
            cb_Type.DataPropertyName = "Type";
            cb_Type.Name = "Type";
            cb_Type.FlatStyle = FlatStyle.Flat;
            dataGridViewMsgSeq.Columns.Add(cb_Type);

            //init value column
            lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = true;
            lbl_ID.Width = 360;
            lbl_ID.DataPropertyName = "Value";
            lbl_ID.Name = "Value";
            dataGridViewMsgSeq.Columns.Add(lbl_ID);

            //init datasource
            dataGridViewMsgSeq.DataSource = QueryConfiguration.MessagePatternRowList;

        }

        /// <summary>
        /// Builds the counter grid with ID, Message, Tech, Min and Max columns bound to
        /// CounterList. Only Min and Max are editable.
        /// </summary>
        private void InitializeCounterDataGrid()
        {
            dataGridViewCounter.AutoGenerateColumns = false;

            //init ID column
            DataGridViewColumn lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = true;
            lbl_ID.Width = 25;
            lbl_ID.DataPropertyName = "ID";
            lbl_ID.Name = "";
            dataGridViewCounter.Columns.Add(lbl_ID);

            //init value column
            lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = true;
            lbl_ID.Width = 260;
            lbl_ID.DataPropertyName = "Message";
            lbl_ID.Name = "Message";
            dataGridViewCounter.Columns.Add(lbl_ID);

            //init type column
            lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = true;
            lbl_ID.Width = 50;
            lbl_ID.DataPropertyName = "TechType";
            lbl_ID.Name = "Tech";
            dataGridViewCounter.Columns.Add(lbl_ID);

            //Instances Mim
            lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            // Min must stay at column index 3 and Max at index 4, because
            // dataGridViewCounter_CellValueChanged reads these cells by index.
            lbl_ID.ReadOnly = false;
            lbl_ID.Width = 75;
            lbl_ID.DataPropertyName = "InstancesMin";
            lbl_ID.Name = "Min";
            dataGridViewCounter.Columns.Add(lbl_ID);

            //Instances Max
            lbl_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lbl_ID.ReadOnly = false;
            lbl_ID.Width = 75;
            lbl_ID.DataPropertyName = "InstancesMax";
            lbl_ID.Name = "Max";
            dataGridViewCounter.Columns.Add(lbl_ID);


            //init datasource
            dataGridViewCounter.DataSource = QueryConfiguration.CounterList;
        }

        /// <summary>
        /// Fills both technology combos with the TechType values and both message combos with the
        /// eAAMessageTypeEnum names minus eAAMessageType_Any. These are the same names
        /// UpdateMessageTypeList produces for LTE. All four texts are then blanked.
        /// </summary>
        private void  InitializeConfigItem()
        {
            cbTechType.DataSource = Enum.GetValues(typeof(TechType));

            string message;
            string[] messageTypeList = Enum.GetNames(typeof(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum));
            for (int i = 0; i < messageTypeList.Length; i++)
            {
              message = messageTypeList[i];
              if (message != DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_Any.ToString())
              {
                  cbMessage.Items.Add(message);
              }
            }

            //初始化 cbCounterTech
            cbCounterTech.DataSource = Enum.GetValues(typeof(TechType));

            //初始化 cbCounterMessage
            messageTypeList = Enum.GetNames(typeof(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum));
            for (int i = 0; i < messageTypeList.Length; i++)
            {
              message = messageTypeList[i];
              if (message != DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_Any.ToString())
              {
                  cbCounterMessage.Items.Add(message);
              }
            }

            // Blank texts mean nothing is chosen yet: btInsert_Click then adds a row without
            // message data, and btCounterAdd_Click returns until both counter combos have text.
            cbTechType.Text = "";
            cbMessage.Text = "";
            cbCounterTech.Text = "";
            cbCounterMessage.Text = "";
        }

        #endregion

        /// <summary>
        /// Points every detail control at the current message row's properties. Each binding is
        /// cleared before it is added, because WinForms rejects a second binding on the same
        /// control property. If anything throws, the empty catch ends the rebinding at that point:
        /// controls already handled follow the new row, and later ones keep their previous
        /// bindings.
        /// </summary>
        private void BindConfigurationItems()
        {
            try
            {
                // Adding a binding pushes the row's values into nudInstanceMinMsg/MaxMsg. Without
                // this flag, that transient state could trip their min/max dialogs.
                isInitialized = false;

                cbTechType.DataBindings.Clear();
                cbTechType.DataBindings.Add("Text", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "TechType");

                cbMessage.DataBindings.Clear();
                cbMessage.DataBindings.Add("Text", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "Message");

                cbTimingEnabled.DataBindings.Clear();
                cbTimingEnabled.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "TimingEnabled");

                nudInstanceMinMsg.DataBindings.Clear();
                nudInstanceMinMsg.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "InstancesMin");

                nudInstanceMaxMsg.DataBindings.Clear();
                nudInstanceMaxMsg.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "InstancesMax");

                rbRelative.DataBindings.Clear();
                rbRelative.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsRelative");

                rbAbsolute.DataBindings.Clear();
                rbAbsolute.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsAbsolute");

                nudStartTime.DataBindings.Clear();
                nudStartTime.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "StartTime");

                nudDuration.DataBindings.Clear();
                nudDuration.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "Duration");

                nudToleranceUp.DataBindings.Clear();
                nudToleranceUp.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "ToleranceUp");

                nudToleranceDown.DataBindings.Clear();
                nudToleranceDown.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "ToleranceDown");
             
            }
            catch
            {
            }
            finally
            {
                isInitialized = true;
            }
        }

        /// <summary>
        /// Measures each item's text in the combo's font and sets DropDownWidth to the widest one.
        /// For example, a widest width of 180.6 becomes 181 through Convert.ToInt32 rounding. With
        /// no items, the width stays unchanged; with short items it can drop below the designer's
        /// 222.
        /// </summary>
        private void ResizeComboBox(ComboBox cb)
        {
            // widen the drop down list to the widest item
            using (Graphics g = cb.CreateGraphics())
            {
                // the maximum width is
                float itemMaxWidth = 0;

                foreach (object item in cb.Items)
                {
                    // measure piece
                    if (itemMaxWidth < g.MeasureString(item.ToString(), cb.Font).Width)
                    {
                        itemMaxWidth = g.MeasureString(item.ToString(), cb.Font).Width;
                    }
                }

                // apply the widest width if any item was measured
                if (itemMaxWidth != 0)
                {
                    cb.DropDownWidth = Convert.ToInt32(itemMaxWidth);
                }
            }
        }

        #region Event Handle

        /// <summary>
        /// Rewrites IDs as 1..n in grid order. A newly inserted row starts at Count+1 wherever it
        /// lands. For example, inserting below row 1 of three gives it ID 4 at position 2, and this
        /// pass restores 1, 2, 3, 4.
        /// </summary>
        private void SortDataGridViewRow()
        {
            foreach (DataGridViewRow row in dataGridViewMsgSeq.Rows)
            {
                MessagePatternRow mprow = row.DataBoundItem as MessagePatternRow;
                mprow.ID = row.Index + 1;
            }
        }

        /// <summary>
        /// Same renumbering for the counter grid after an add or remove.
        /// </summary>
        private void SortCounterDataGridViewRow()
        {
            foreach (DataGridViewRow row in dataGridViewCounter.Rows)
            {
                CounterRow mprow = row.DataBoundItem as CounterRow;
                mprow.ID = row.Index + 1;
            }
        }

        /// <summary>
        /// With no rows left, the message-side combos would still show the last removed row's
        /// values, so they are blanked.
        /// </summary>
        private void UpdateGUI()
        {
            if (dataGridViewMsgSeq.RowCount == 0)
            {
                cbMessage.Text = "";
                cbTechType.Text = "";
            }
        }

        /// <summary>
        /// Deserialization must come first because the grid setup binds to the configuration's
        /// lists. Enabling validation comes last, after all the initial values are in place.
        /// </summary>
        private void QueryEditorForm_Load(object sender, EventArgs e)
        {
            if (!Content.Equals(""))
            {
                QueryConfiguration = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<DLTestCaseSteps.DTO.QueryConfiguration>(Content);
            }

            InitializeConfigItem();
            InitializeDataGrid();
            InitializeCounterDataGrid();
            UpdateGUI();

            isInitialized = true;
        }

        /// <summary>
        /// 返回query编辑的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btOK_Click(object sender, EventArgs e)
        {
            // The parent sees DialogResult.OK and reads the new Content.
            Content = DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(QueryConfiguration);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Content keeps its input, and closing a modal form yields DialogResult.Cancel. Row
            // objects already edited through bindings stay edited, which is why subquery callers
            // hand this form a copy.
            Close();
        }

        /// <summary>
        /// Creates a row with ID Count+1. If a message is chosen, it copies technology, message and
        /// instance counts from the detail controls with timing off. It then inserts the row below
        /// the current row, or appends it when the list is empty, and renumbers.
        /// </summary>
        private void btInsert_Click(object sender, EventArgs e)
        {
            //新建一个节点
            MessagePatternRow mpr = new MessagePatternRow();
            mpr.ID = QueryConfiguration.MessagePatternRowList.Count + 1;
            if (cbMessage.Text != "")
            {
                mpr.Message = cbMessage.Text;
                mpr.TechType = (TechType)Enum.Parse(typeof(TechType), cbTechType.Text);
                mpr.InstancesMin = (int)nudInstanceMinMsg.Value;
                mpr.InstancesMax = (int)nudInstanceMaxMsg.Value;
                mpr.TimingEnabled = false;
            }

            //插入一个节点
            if (QueryConfiguration.MessagePatternRowList.Count != 0)
            {
                // Example: with three rows and the first one current (index 0), the new row goes
                // to index 1.
                QueryConfiguration.MessagePatternRowList.Insert(dataGridViewMsgSeq.CurrentRow.Index + 1, mpr);
            }
            else
            {
                QueryConfiguration.MessagePatternRowList.Add(mpr);
            }

            //重新按照LIST 给行号重新赋值
            SortDataGridViewRow();
        }

        /// <summary>
        /// Removes the current row's bound object from the list, then renumbers and clears the
        /// combos if nothing remains.
        /// </summary>
        private void btRemove_Click(object sender, EventArgs e)
        {
            //删除如果有节点的话
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                QueryConfiguration.MessagePatternRowList.Remove(dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow);
            }

            //重新按照LIST 给行号重新赋值
            SortDataGridViewRow();

            //更新组件状态
            UpdateGUI();
        }

        /// <summary>
        /// 选中技术
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbTechType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With a current row, stores the chosen technology on it and rebuilds the message list
            // for that technology. It then puts the row's old message back into the combo. The
            // message is written back only when the combo text is not blank, so a blank result
            // leaves the row's message as it was. Finally it rebinds the controls and returns
            // focus to the grid.
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                row.TechType = (TechType)Enum.Parse(typeof(TechType), cbTechType.Text);
                string message = row.Message;
                UpdateMessageTypeList(row.TechType, cbMessage);
                cbMessage.Text = message;
                if (cbMessage.Text != "")
                {
                    row.Message = cbMessage.Text;
                }
                BindConfigurationItems();
                dataGridViewMsgSeq.Select();
            }
            else
            {
                // Without a row, only the message choices are refreshed.
                UpdateMessageTypeList((TechType)Enum.Parse(typeof(TechType), cbTechType.Text), cbMessage);
            }
        }

        /// <summary>
        /// 选中的类型改变时，修改相应的combobox里的message type内容
        /// </summary>
        /// <param name="type"></param>
        private void UpdateMessageTypeList(TechType type, ComboBox cbMessageType)
        {
            // Rebuilds a message combo for one technology. LTE gets the eAAMessageTypeEnum names
            // without Any. UMTS gets four NAS enums followed by WCDMA RRC names, CDMA gets its
            // enum, and GSM gets GMM names followed by GSM OTA names. Names containing UNKNOWN are
            // dropped from the RRC and OTA lists, and any other TechType leaves the combo empty.
            cbMessageType.Items.Clear();
            switch (type)
            {
                case TechType.LTE:
                    string message;
                    string[] messagetypeList = Enum.GetNames(typeof(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum));

                    for (int i = 0; i < messagetypeList.Length; i++)
                    {
                        message = messagetypeList[i];
                        if ( message != DevelopmentLibraryServices.Instruments.CeAirAccess.eAAMessageTypeEnum.eAAMessageType_Any.ToString())
                        {
                            cbMessageType.Items.Add(message);
                        }
                    }
                    break;
                case TechType.UMTS:
                    string[] umtsMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.NASGMMMessages));
                    for (int i = 0; i < umtsMsgList.Length; i++)
                    {
                        string  msg = umtsMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }

                    umtsMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.NASGPRSSMMessages));
                    for (int i = 0; i < umtsMsgList.Length; i++)
                    {
                        string msg = umtsMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }

                    umtsMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.NASMMMessages));
                    for (int i = 0; i < umtsMsgList.Length; i++)
                    {
                        string  msg = umtsMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }

                    umtsMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.NASCCMessages));
                    for (int i = 0; i < umtsMsgList.Length; i++)
                    {
                        string  msg = umtsMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }

                    umtsMsgList = Enum.GetNames(typeof(WCDMARRCMessageConvertor.WCDMARRCMessageType));
                    for (int i = 0; i < umtsMsgList.Length; i++)
                    {
                        string msg = umtsMsgList[i];
                        if (msg.Contains("UNKNOWN") == false)//delete the UNKNOWN PDU
                        {
                            cbMessageType.Items.Add(msg);
                        }
                    }
                    break;
                case TechType.CDMA:
                    string[] cdmaMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.Instruments.CeAirAccess.CDMAMessageEnum));
                    for (int i = 0; i < cdmaMsgList.Length; i++)
                    {
                        string  msg = cdmaMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }
                    break;
                case TechType.GSM:

                    string[] gsmMsgList = Enum.GetNames(typeof(DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.NASGMMMessages));
                    for (int i = 0; i < gsmMsgList.Length; i++)
                    {
                        string msg = gsmMsgList[i];
                        cbMessageType.Items.Add(msg);
                    }
                    gsmMsgList = Enum.GetNames(typeof(GSMOTAMessageConvertor.GSMOTAMessageType));
                    for (int i = 0; i < gsmMsgList.Length; i++)
                    {
                        string msg = gsmMsgList[i];
                        if (msg.Contains("UNKNOWN") == false)//delete the UNKNOWN PDU
                        {
                            cbMessageType.Items.Add(msg);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only rows of type Message take the chosen message, so a Timer row's Message is not
        /// changed; focus returns to the grid in every case.
        /// </summary>
        private void cbMessage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                if (row != null && row.Type == MessagePatternRowType.Message)
                {
                    row.Message = cbMessage.Text;
                }
            }
            dataGridViewMsgSeq.Select();
        }

        /// <summary>
        /// Timer rows have no message settings, so that group is hidden for them. Every selection
        /// change then rebinds the detail controls to the new current row.
        /// </summary>
        private void dataGridViewMsgSeq_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                if (row != null && row.Type == MessagePatternRowType.Timer)
                {
                    gbMessageParameters.Visible = false;
                }
                else
                {
                    gbMessageParameters.Visible = true;
                }
                BindConfigurationItems();
            }
        }

        /// <summary>
        /// Opens the subquery editor for the current row on double-click. This follows the same
        /// copy-and-accept steps as btEditSubQuery_Click, except that timing-enabled message rows
        /// are skipped.
        /// </summary>
        private void dataGridViewMsgSeq_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                if (dataGridViewMsgSeq.CurrentRow != null)
                {
                    MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                    // Those rows reach the sub-editor through btEditSubQuery, whose group
                    // cbTimingEnabled_CheckedChanged enables while timing is on.
                    if (row.Type.Equals(MessagePatternRowType.Message) && row.TimingEnabled)
                    {
                        return;
                    }

                    //编辑SUBQUERY
                    QueryEditorForm subQErrorForm = new QueryEditorForm();
                    subQErrorForm.Text = "SubQuery Editor Form";
                    subQErrorForm.StartPosition = FormStartPosition.WindowsDefaultLocation;
                    if (row.SubQueryConfig != null)
                    {
                        subQErrorForm.QueryConfiguration = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<DLTestCaseSteps.DTO.QueryConfiguration>(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(row.SubQueryConfig));
                    }

                    // The sub-editor works on a copy of row.SubQueryConfig, so a cancelled dialog
                    // leaves the row as it was. On OK the copy replaces an existing configuration;
                    // a brand-new one is attached only when it has at least one counter or message row.
                    //如果SUBQUERY  来自来的子SUB messaGE list 有数据的话
                    if (subQErrorForm.ShowDialog() == DialogResult.OK && (row.SubQueryConfig != null || subQErrorForm.QueryConfiguration.CounterList.Count > 0 || subQErrorForm.QueryConfiguration.MessagePatternRowList.Count > 0))
                    {
                        row.SubQueryConfig = subQErrorForm.QueryConfiguration;
                    }
                }
            }
        }

        /// <summary>
        /// The grid reuses its editing ComboBox, and this event fires each time editing starts.
        /// Removing the handler before adding it keeps exactly one subscription, so the handler
        /// runs once per selection.
        /// </summary>
        private void dataGridViewMsgSeq_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewMsgSeq.CurrentCell.GetType().Name == "DataGridViewComboBoxCell")
            {
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(DataGridCommboxCell_SelectedIndexChanged);
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(DataGridCommboxCell_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Choosing Message shows both parameter groups. Any other type hides the message group and
        /// makes the timing group visible and enabled. The chosen text is kept in type for the
        /// dirty-state handler.
        /// </summary>
        private void DataGridCommboxCell_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            if (cb.Text == MessagePatternRowType.Message.ToString())
            {
                gbMessageParameters.Visible = true;
                gbTimingParameters.Visible = true;
            }
            else
            {
                gbMessageParameters.Visible = false;
                gbTimingParameters.Visible = true;
                gbTimingParameters.Enabled = true;
            }

            type = (sender as ComboBox).Text;
        }

        private void cbMessage_DropDown(object sender, EventArgs e)
        {
            ResizeComboBox(cbMessage);
        }

        /// <summary>
        /// Applies the recorded type to the current row as soon as the cell turns dirty. Switching
        /// to Timer also turns timing on and selects relative timing, matching the radio defaults.
        /// </summary>
        private void dataGridViewMsgSeq_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (type != "")
            {
                MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;

                row.Type = (MessagePatternRowType)Enum.Parse(typeof(MessagePatternRowType), type);
                if (row.Type == MessagePatternRowType.Timer)
                {
                    row.TimingEnabled = true;
                    row.IsRelative = true;
                    row.IsAbsolute = false;
                }
            }
        }

        /// <summary>
        /// Counter-side check: if Min exceeds Max, shows an error and resets Min to 0. For example,
        /// Max 3 and Min 5 becomes Min 0. The reset raises this event again, but 0 no longer
        /// exceeds Max.
        /// </summary>
        private void nudInstanceMin_ValueChanged(object sender, EventArgs e)
        {
            if (!isInitialized)
            { return; }
            if (nudInstanceMin.Value > nudInstanceMax.Value)
            {
                MessageBox.Show("Instances Min value can not be Bigger than Instances Max Value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nudInstanceMin.Value = 0;
            }
        }

        /// <summary>
        /// If Max drops below Min, shows an error and raises Max back to Min. For example, Min 4
        /// and Max 2 ends with Max 4.
        /// </summary>
        private void nudInstanceMax_ValueChanged(object sender, EventArgs e)
        {
            if (!isInitialized)
            { return; }
            if (nudInstanceMin.Value > nudInstanceMax.Value)
            {
                MessageBox.Show("Instances Max Value can not be Smaller than Instances Min Value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nudInstanceMax.Value = nudInstanceMin.Value;
            }
        }
        #endregion

        #region counter

        private void cbCounterMessage_DropDown(object sender, EventArgs e)
        {
            ResizeComboBox(cbCounterMessage);
        }

        /// <summary>
        /// The counter message is read only when Add is pressed; this just returns focus to the
        /// grid.
        /// </summary>
        private void cbCounterMessage_SelectedIndexChanged(object sender, EventArgs e)
        {
            dataGridViewCounter.Select();
        }

        /// <summary>
        /// Rebuilds the counter message list for the chosen technology, then blanks the message
        /// text if it is not among the new items. This keeps a stale message from being added under
        /// the wrong technology.
        /// </summary>
        private void cbCounterTech_SelectedIndexChanged(object sender, EventArgs e)
        {
            TechType type = (TechType)Enum.Parse(typeof(TechType), cbCounterTech.Text);
            UpdateMessageTypeList(type, cbCounterMessage);

            bool isContains = false;
            foreach (var item in cbCounterMessage.Items)
            {
                if (item.ToString() == cbCounterMessage.Text)
                {
                    isContains = true;
                }
            }
            if (!isContains)
            {
                cbCounterMessage.Text = "";
            }
        }

        /// <summary>
        /// Needs both a technology and a message. Unlike message rows, counters are always appended
        /// at the end, taking instance limits from the counter numeric controls.
        /// </summary>
        private void btCounterAdd_Click(object sender, EventArgs e)
        {
            if (cbCounterTech.Text == "" || cbCounterMessage.Text == "")
            {
                return;
            }

            CounterRow row = new CounterRow();

            row.ID = QueryConfiguration.CounterList.Count + 1;
            row.TechType = (TechType)Enum.Parse(typeof(TechType), cbCounterTech.Text);
            row.Message = cbCounterMessage.Text;
            row.InstancesMin = (int)nudInstanceMin.Value;
            row.InstancesMax = (int)nudInstanceMax.Value;

            QueryConfiguration.CounterList.Add(row);

            SortCounterDataGridViewRow();
        }

        /// <summary>
        /// Removes the current counter's bound object, then renumbers the remaining IDs.
        /// </summary>
        private void btCounterRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewCounter.CurrentRow != null)
            {
                QueryConfiguration.CounterList.Remove(dataGridViewCounter.CurrentRow.DataBoundItem as CounterRow);
            }

            SortCounterDataGridViewRow();
        }

        /// <summary>
        /// Handles edits in the Min (3) and Max (4) cells. The cells are unboxed as int. When Min
        /// exceeds Max, Min is reset to 0; for example, Min 5 with Max 2 becomes 0. Writing that
        /// cell raises this event once more, and the check then passes.
        /// </summary>
        private void dataGridViewCounter_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                if ((int)dataGridViewCounter.Rows[e.RowIndex].Cells[3].Value > (int)dataGridViewCounter.Rows[e.RowIndex].Cells[4].Value)
                {
                    MessageBox.Show("Instances Min Value can not be bigger than Instances Max Value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dataGridViewCounter.Rows[e.RowIndex].Cells[3].Value = 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Button path into the sub-editor, with no timing check. The sub-editor gets a serialized
        /// copy of the row's subquery, so Cancel leaves the row untouched.
        /// </summary>
        private void btEditSubQuery_Click(object sender, EventArgs e)
        {
            if (dataGridViewMsgSeq.CurrentRow != null)
            {
                MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;

                //编辑SUBQUERY
                QueryEditorForm subQErrorForm = new QueryEditorForm();
                subQErrorForm.Text = "SubQuery Editor Form";
                subQErrorForm.StartPosition = FormStartPosition.WindowsDefaultLocation;
                if (row.SubQueryConfig != null)
                {
                    subQErrorForm.QueryConfiguration = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<DLTestCaseSteps.DTO.QueryConfiguration>(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(row.SubQueryConfig));
                }

                // Same acceptance rule as the double-click path: OK replaces an existing subquery,
                // but a new one is attached only if it has a counter or message row.
                if (subQErrorForm.ShowDialog() == DialogResult.OK && (row.SubQueryConfig != null || subQErrorForm.QueryConfiguration.CounterList.Count > 0 || subQErrorForm.QueryConfiguration.MessagePatternRowList.Count > 0))
                {
                    row.SubQueryConfig = subQErrorForm.QueryConfiguration;
                }
            }
        }

        /// <summary>
        /// Timing on enables the timing group and the instance counts. Timing off disables them and
        /// resets the row's instance counts to 1.
        /// </summary>
        private void cbTimingEnabled_CheckedChanged(object sender, EventArgs e)
        {
            #region check box true or false
            if (cbTimingEnabled.Checked)
            {
                gbTimingParameters.Enabled = true;
                nudInstanceMaxMsg.Enabled = true;
                nudInstanceMinMsg.Enabled = true;
            }
            else
            {
                gbTimingParameters.Enabled = false;
                nudInstanceMaxMsg.Enabled = false;
                nudInstanceMinMsg.Enabled = false;
                #region re-initialize nudInstanceMaxMsg and nudInstanceMinMsg value=1
                if (dataGridViewMsgSeq.CurrentRow != null)
                {

                    
                    // Bindings are dropped before the row is changed and re-added after it, so the
                    // controls read the new value of 1 from the row.
                    nudInstanceMinMsg.DataBindings.Clear();
                    nudInstanceMaxMsg.DataBindings.Clear();

                    MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                    row.InstancesMin = 1;
                    row.InstancesMax = 1;
                    //--------------------set bindings---------------------------------

                    nudInstanceMinMsg.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "InstancesMin");
                    nudInstanceMaxMsg.DataBindings.Add("Value", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "InstancesMax");
                }
                else
                {
                    // With no current row, only the controls are reset.
                    nudInstanceMinMsg.Value = 1;
                    nudInstanceMaxMsg.Value = 1;
                }
                #endregion

            }
            #endregion
        }

        /// <summary>
        /// Relative timing does not use a start time, so that field is disabled. The row's
        /// IsRelative and IsAbsolute flags are set as a pair, with bindings removed and re-added
        /// around the change so both radios show the row's state. The unchecked radio's handler
        /// also runs but does nothing.
        /// </summary>
        private void rbRelative_CheckedChanged(object sender, EventArgs e)
        {
            if (rbRelative.Checked)
            {
                #region disable nudStartTime
                nudStartTime.Enabled = false;
                if (dataGridViewMsgSeq.CurrentRow != null)
                {

                    rbRelative.DataBindings.Clear();
                    rbAbsolute.DataBindings.Clear();

                    MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                    row.IsRelative = true;
                    row.IsAbsolute = false;
                    rbRelative.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsRelative");
                    rbAbsolute.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsAbsolute");

                }
                #endregion
            }
        }

        /// <summary>
        /// Mirror of rbRelative_CheckedChanged: absolute timing enables the start time and sets
        /// IsAbsolute true and IsRelative false on the row.
        /// </summary>
        private void rbAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAbsolute.Checked)
            {
                #region Enable nudStartTime
                nudStartTime.Enabled = true;
                if (dataGridViewMsgSeq.CurrentRow != null)
                {

                    rbRelative.DataBindings.Clear();
                    rbAbsolute.DataBindings.Clear();

                    MessagePatternRow row = dataGridViewMsgSeq.CurrentRow.DataBoundItem as MessagePatternRow;
                    row.IsAbsolute = true;
                    row.IsRelative = false;
                    rbRelative.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsRelative");
                    rbAbsolute.DataBindings.Add("Checked", dataGridViewMsgSeq.CurrentRow.DataBoundItem, "IsAbsolute");
                    
                }
                #endregion
            }
        }

        /// <summary>
        /// Message-side copy of nudInstanceMin_ValueChanged: when Min exceeds Max, shows an error
        /// and resets Min to 0.
        /// </summary>
        private void nudInstanceMinMsg_ValueChanged(object sender, EventArgs e)
        {

            if (!isInitialized)
            { return; }
            if (nudInstanceMinMsg.Value > nudInstanceMaxMsg.Value)
            {
                MessageBox.Show("Instances Min value can not be Bigger than Instances Max Value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nudInstanceMinMsg.Value = 0;
            }
        }

        /// <summary>
        /// Message-side copy of nudInstanceMax_ValueChanged: when Max drops below Min, shows an
        /// error and sets Max back to Min.
        /// </summary>
        private void nudInstanceMaxMsg_ValueChanged(object sender, EventArgs e)
        {
            if (!isInitialized)
            { return; }
            if (nudInstanceMinMsg.Value > nudInstanceMaxMsg.Value)
            {
                MessageBox.Show("Instances Max Value can not be Smaller than Instances Min Value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                nudInstanceMaxMsg.Value = nudInstanceMinMsg.Value;
            }
        }
    }
}
