// Stand-in for Crad.Windows.Forms.Actions.ActionList: holds Actions, binds them to ToolStripItems and refreshes them when the application is idle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    public class ActionList : Component, ISupportInitialize
    {
        private readonly List<Action> mActions_O = new List<Action>();
        private bool mIdleHooked_b;

        public List<Action> Actions
        {
            get { return mActions_O; }
        }

        public ContainerControl ContainerControl { get; set; }

        public void SetAction(ToolStripItem _Item_O, Action _Action_O)
        {
            _Action_O.Bind(_Item_O);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (!mIdleHooked_b)
            {
                Application.Idle += Application_Idle;
                mIdleHooked_b = true;
            }
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            foreach (Action action in mActions_O)
            {
                action.DoUpdate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (mIdleHooked_b)
            {
                Application.Idle -= Application_Idle;
                mIdleHooked_b = false;
            }
            base.Dispose(disposing);
        }
    }
}
