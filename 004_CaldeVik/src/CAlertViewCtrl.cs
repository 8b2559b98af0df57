/*
 * Shows in a grid the alerts that the host manager returns for the selected hosts, the chosen date
 * interval and the acknowledge criterion, colouring the ones not acknowledged red and summing the
 * hosts' not-acknowledged counts in a label. Init stores the manager and the tree and hands the
 * starting interval to the manager; the constructor's own setting of the pickers and the criterion
 * fires their handlers before that, and they return early on the null manager. Date changes and
 * the Acknowledge button go through UpdateAlertViewer, which has the manager recount, rebuilds the
 * grid and refreshes the tree; a criterion change only rebuilds the grid.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZenroLin.DataBase;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Lower pane of the main view: the alerts of the hosts selected in the tree, read from the
    /// alerts database for a date interval and an acknowledge criterion. The alerts shown can be
    /// acknowledged; the tree shows the count of alerts not acknowledged.
    /// </summary>
    public class CAlertViewCtrl : UserControl
    {
        private IHostMgr m_XNetMgr;
        private CXNetTreeClass m_XNetTreeView;
        /// <summary>
        /// Never null: UpdateAlertViewer turns a null list into an empty one.
        /// </summary>
        private ArrayList m_Hosts_O;

        public CAlertViewCtrl()
        {
            InitializeComponent();
            m_XNetMgr = null;
            m_XNetTreeView = null;
            m_Hosts_O = new ArrayList();
            // The combo index is cast to AlertCriterion_e when reading alerts, so these items must
            // be in the enum's order.
            mComboBoxCriterion.Items.AddRange(CAlert.S_AlertCriterion_s);
            mComboBoxCriterion.SelectedIndex = (int)CAlert.AlertCriterion_e.AlertCriterion_All;
            mDateTimePickerStart.Value = DateTime.Today;
            mDateTimePickerEnd.Value = DateTime.Today;
        }

        public void Init(IHostMgr _XNetMgr, CXNetTreeClass _XNetTreeView)
        {
            m_XNetMgr = _XNetMgr;
            m_XNetTreeView = _XNetTreeView;
            // Both pickers hold today at this point, so the first interval is today to today.
            m_XNetMgr.SetDateInterval(mDateTimePickerStart.Value, mDateTimePickerEnd.Value);
        }

        /// <summary>
        /// Shows the alerts of these hosts (null: none). The not-acknowledged counts of all hosts
        /// are counted again from the database first, and the tree shows them.
        /// </summary>
        public void UpdateAlertViewer(ArrayList _Hosts_O)
        {
            m_Hosts_O = (_Hosts_O != null) ? _Hosts_O : new ArrayList();
            // The recount comes first so the total that RefreshAlerts sums and the counts the tree
            // shows use fresh values.
            m_XNetMgr.UpdateNACK_Alert();
            RefreshAlerts();
            m_XNetTreeView.UpdateNodes();
        }

        private void RefreshAlerts()
        {
            if (m_XNetMgr == null)
            {
                return;
            }

            // Reads the date interval last given to the manager through SetDateInterval, not the
            // pickers directly.
            ArrayList alerts = m_XNetMgr.GetAlerts(m_Hosts_O, (CAlert.AlertCriterion_e)mComboBoxCriterion.SelectedIndex);
            mGridViewAlerts.Rows.Clear();
            // GetAlerts hands back a list the database refills on its next read, so the rows are
            // copied out at once.
            foreach (CAlert alert in alerts)
            {
                mGridViewAlerts.Rows.Add(new string[] { alert.m_Time_s, alert.m_HostName_s, alert.m_IpAddress_s, alert.m_msg_s, alert.m_Ack_b ? "Yes" : "No" });
                if (!alert.m_Ack_b)
                {
                    // The row just added is the last one, so its index is Count - 1.
                    mGridViewAlerts.Rows[mGridViewAlerts.Rows.Count - 1].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                }
            }

            UInt32 nbNackAlert_U32 = 0;
            foreach (IHost host in m_Hosts_O)
            {
                // The label sums the counts of the selected hosts only, whatever the criterion, so
                // it can differ from the number of red rows.
                nbNackAlert_U32 += host.NbNACK_Alert_U32;
            }
            mLabelNackValue.Text = nbNackAlert_U32.ToString();
        }

        private void mDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (m_XNetMgr == null)
            {
                return;
            }
            m_XNetMgr.SetDateInterval(mDateTimePickerStart.Value, mDateTimePickerEnd.Value);
            // Goes through UpdateAlertViewer so the counts are recomputed for the new interval
            // before the grid and tree are redrawn.
            UpdateAlertViewer(m_Hosts_O);
        }

        private void mComboBoxCriterion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No recount here: the criterion filters the rows shown but does not change any host's
            // count.
            RefreshAlerts();
        }

        /// <summary>
        /// Acknowledges every alert of the shown hosts in the date interval.
        /// </summary>
        private void mButtonAck_Click(object sender, EventArgs e)
        {
            m_XNetMgr.AckAlerts(m_Hosts_O);
            // Recounts and redraws so the grid, the label and the tree show the new acknowledge
            // state.
            UpdateAlertViewer(m_Hosts_O);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mPanelFilter = new System.Windows.Forms.Panel();
            this.mLabelStart = new System.Windows.Forms.Label();
            this.mDateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.mLabelEnd = new System.Windows.Forms.Label();
            this.mDateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.mLabelCriterion = new System.Windows.Forms.Label();
            this.mComboBoxCriterion = new System.Windows.Forms.ComboBox();
            this.mButtonAck = new System.Windows.Forms.Button();
            this.mLabelNack = new System.Windows.Forms.Label();
            this.mLabelNackValue = new System.Windows.Forms.Label();
            this.mGridViewAlerts = new System.Windows.Forms.DataGridView();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAck = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPanelFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewAlerts)).BeginInit();
            this.SuspendLayout();
            // 
            // mPanelFilter
            // 
            this.mPanelFilter.Controls.Add(this.mLabelStart);
            this.mPanelFilter.Controls.Add(this.mDateTimePickerStart);
            this.mPanelFilter.Controls.Add(this.mLabelEnd);
            this.mPanelFilter.Controls.Add(this.mDateTimePickerEnd);
            this.mPanelFilter.Controls.Add(this.mLabelCriterion);
            this.mPanelFilter.Controls.Add(this.mComboBoxCriterion);
            this.mPanelFilter.Controls.Add(this.mButtonAck);
            this.mPanelFilter.Controls.Add(this.mLabelNack);
            this.mPanelFilter.Controls.Add(this.mLabelNackValue);
            this.mPanelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelFilter.Location = new System.Drawing.Point(0, 0);
            this.mPanelFilter.Name = "mPanelFilter";
            this.mPanelFilter.Size = new System.Drawing.Size(685, 30);
            this.mPanelFilter.TabIndex = 0;
            // 
            // mLabelStart
            // 
            this.mLabelStart.AutoSize = true;
            this.mLabelStart.Location = new System.Drawing.Point(3, 8);
            this.mLabelStart.Name = "mLabelStart";
            this.mLabelStart.Size = new System.Drawing.Size(33, 13);
            this.mLabelStart.TabIndex = 0;
            this.mLabelStart.Text = "From:";
            // 
            // mDateTimePickerStart
            // 
            this.mDateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.mDateTimePickerStart.Location = new System.Drawing.Point(40, 4);
            this.mDateTimePickerStart.Name = "mDateTimePickerStart";
            this.mDateTimePickerStart.Size = new System.Drawing.Size(95, 20);
            this.mDateTimePickerStart.TabIndex = 1;
            this.mDateTimePickerStart.ValueChanged += new System.EventHandler(this.mDateTimePicker_ValueChanged);
            // 
            // mLabelEnd
            // 
            this.mLabelEnd.AutoSize = true;
            this.mLabelEnd.Location = new System.Drawing.Point(141, 8);
            this.mLabelEnd.Name = "mLabelEnd";
            this.mLabelEnd.Size = new System.Drawing.Size(23, 13);
            this.mLabelEnd.TabIndex = 2;
            this.mLabelEnd.Text = "To:";
            // 
            // mDateTimePickerEnd
            // 
            this.mDateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.mDateTimePickerEnd.Location = new System.Drawing.Point(168, 4);
            this.mDateTimePickerEnd.Name = "mDateTimePickerEnd";
            this.mDateTimePickerEnd.Size = new System.Drawing.Size(95, 20);
            this.mDateTimePickerEnd.TabIndex = 3;
            this.mDateTimePickerEnd.ValueChanged += new System.EventHandler(this.mDateTimePicker_ValueChanged);
            // 
            // mLabelCriterion
            // 
            this.mLabelCriterion.AutoSize = true;
            this.mLabelCriterion.Location = new System.Drawing.Point(273, 8);
            this.mLabelCriterion.Name = "mLabelCriterion";
            this.mLabelCriterion.Size = new System.Drawing.Size(37, 13);
            this.mLabelCriterion.TabIndex = 4;
            this.mLabelCriterion.Text = "Show:";
            // 
            // mComboBoxCriterion
            // 
            this.mComboBoxCriterion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBoxCriterion.Location = new System.Drawing.Point(314, 4);
            this.mComboBoxCriterion.Name = "mComboBoxCriterion";
            this.mComboBoxCriterion.Size = new System.Drawing.Size(115, 21);
            this.mComboBoxCriterion.TabIndex = 5;
            this.mComboBoxCriterion.SelectedIndexChanged += new System.EventHandler(this.mComboBoxCriterion_SelectedIndexChanged);
            // 
            // mButtonAck
            // 
            this.mButtonAck.Location = new System.Drawing.Point(439, 3);
            this.mButtonAck.Name = "mButtonAck";
            this.mButtonAck.Size = new System.Drawing.Size(85, 23);
            this.mButtonAck.TabIndex = 6;
            this.mButtonAck.Text = "Acknowledge";
            this.mButtonAck.UseVisualStyleBackColor = true;
            this.mButtonAck.Click += new System.EventHandler(this.mButtonAck_Click);
            // 
            // mLabelNack
            // 
            this.mLabelNack.AutoSize = true;
            this.mLabelNack.Location = new System.Drawing.Point(534, 8);
            this.mLabelNack.Name = "mLabelNack";
            this.mLabelNack.Size = new System.Drawing.Size(100, 13);
            this.mLabelNack.TabIndex = 7;
            this.mLabelNack.Text = "Not acknowledged:";
            // 
            // mLabelNackValue
            // 
            this.mLabelNackValue.AutoSize = true;
            this.mLabelNackValue.Location = new System.Drawing.Point(636, 8);
            this.mLabelNackValue.Name = "mLabelNackValue";
            this.mLabelNackValue.Size = new System.Drawing.Size(13, 13);
            this.mLabelNackValue.TabIndex = 8;
            this.mLabelNackValue.Text = "0";
            // 
            // mGridViewAlerts
            // 
            this.mGridViewAlerts.AllowUserToAddRows = false;
            this.mGridViewAlerts.AllowUserToDeleteRows = false;
            this.mGridViewAlerts.AllowUserToResizeRows = false;
            this.mGridViewAlerts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mGridViewAlerts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridViewAlerts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDate,
            this.ColumnHost,
            this.ColumnIpAddress,
            this.ColumnMessage,
            this.ColumnAck});
            this.mGridViewAlerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridViewAlerts.Location = new System.Drawing.Point(0, 30);
            this.mGridViewAlerts.Name = "mGridViewAlerts";
            this.mGridViewAlerts.ReadOnly = true;
            this.mGridViewAlerts.RowHeadersVisible = false;
            this.mGridViewAlerts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridViewAlerts.Size = new System.Drawing.Size(685, 113);
            this.mGridViewAlerts.TabIndex = 1;
            // 
            // ColumnDate
            // 
            this.ColumnDate.HeaderText = "Date";
            this.ColumnDate.Name = "ColumnDate";
            this.ColumnDate.ReadOnly = true;
            this.ColumnDate.Width = 130;
            // 
            // ColumnHost
            // 
            this.ColumnHost.HeaderText = "Host";
            this.ColumnHost.Name = "ColumnHost";
            this.ColumnHost.ReadOnly = true;
            this.ColumnHost.Width = 110;
            // 
            // ColumnIpAddress
            // 
            this.ColumnIpAddress.HeaderText = "IP Address";
            this.ColumnIpAddress.Name = "ColumnIpAddress";
            this.ColumnIpAddress.ReadOnly = true;
            this.ColumnIpAddress.Width = 95;
            // 
            // ColumnMessage
            // 
            this.ColumnMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnMessage.HeaderText = "Message";
            this.ColumnMessage.Name = "ColumnMessage";
            this.ColumnMessage.ReadOnly = true;
            // 
            // ColumnAck
            // 
            this.ColumnAck.HeaderText = "Ack.";
            this.ColumnAck.Name = "ColumnAck";
            this.ColumnAck.ReadOnly = true;
            this.ColumnAck.Width = 45;
            // 
            // CAlertViewCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mGridViewAlerts);
            this.Controls.Add(this.mPanelFilter);
            this.Name = "CAlertViewCtrl";
            this.Size = new System.Drawing.Size(685, 143);
            this.mPanelFilter.ResumeLayout(false);
            this.mPanelFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridViewAlerts)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel mPanelFilter;
        private System.Windows.Forms.Label mLabelStart;
        private System.Windows.Forms.DateTimePicker mDateTimePickerStart;
        private System.Windows.Forms.Label mLabelEnd;
        private System.Windows.Forms.DateTimePicker mDateTimePickerEnd;
        private System.Windows.Forms.Label mLabelCriterion;
        private System.Windows.Forms.ComboBox mComboBoxCriterion;
        private System.Windows.Forms.Button mButtonAck;
        private System.Windows.Forms.Label mLabelNack;
        private System.Windows.Forms.Label mLabelNackValue;
        private System.Windows.Forms.DataGridView mGridViewAlerts;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHost;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIpAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAck;
    }
}
