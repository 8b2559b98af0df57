// Stand-in for Crad.Windows.Forms.Actions.Action: a command whose Text/Enabled/Visible drive the items bound to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    public class Action : Component
    {
        private readonly List<ToolStripItem> mItems_O = new List<ToolStripItem>();
        private string mText_s = string.Empty;
        private string mToolTipText_s = string.Empty;
        private bool mEnabled_b = true;
        private bool mVisible_b = true;

        /// <summary>Raised when the action should refresh its state (Enabled, Visible...).</summary>
        public event EventHandler Update;

        /// <summary>Raised when a bound item is clicked.</summary>
        public event EventHandler Execute;

        public string Text
        {
            get { return mText_s; }
            set { mText_s = value; foreach (ToolStripItem item in mItems_O) item.Text = value; }
        }

        public string ToolTipText
        {
            get { return mToolTipText_s; }
            set { mToolTipText_s = value; foreach (ToolStripItem item in mItems_O) item.ToolTipText = value; }
        }

        public bool Enabled
        {
            get { return mEnabled_b; }
            set { if (mEnabled_b == value) return; mEnabled_b = value; foreach (ToolStripItem item in mItems_O) item.Enabled = value; }
        }

        public bool Visible
        {
            get { return mVisible_b; }
            set { if (mVisible_b == value) return; mVisible_b = value; foreach (ToolStripItem item in mItems_O) item.Visible = value; }
        }

        internal void Bind(ToolStripItem _Item_O)
        {
            mItems_O.Add(_Item_O);
            _Item_O.Text = mText_s;
            _Item_O.ToolTipText = mToolTipText_s;
            _Item_O.Enabled = mEnabled_b;
            _Item_O.Visible = mVisible_b;
            _Item_O.Click += delegate { DoExecute(); };
        }

        internal void DoUpdate()
        {
            if (Update != null)
            {
                Update(this, EventArgs.Empty);
            }
        }

        public void DoExecute()
        {
            DoUpdate();
            if (mEnabled_b && Execute != null)
            {
                Execute(this, EventArgs.Empty);
            }
        }
    }
}
