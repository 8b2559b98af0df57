using System;
using System.Collections;
using System.Windows.Forms;

namespace CaldeVik
{
    /// <summary>
    /// Chooses the grid's columns and their order: the checked names, top to bottom. The
    /// callers read SelectedColumnNames whatever the result, so it holds the columns given to
    /// Init until OK is pressed.
    /// </summary>
    public partial class CDialogOrganizeColumns : Form
    {
        private ArrayList m_SelectedColumnNames_O = new ArrayList();

        public CDialogOrganizeColumns()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the selected columns first, in their order, then the other properties.
        /// </summary>
        public void Init(ArrayList _SelectedColumnNames_O, ArrayList _AllColumnNames_O)
        {
            m_SelectedColumnNames_O = new ArrayList(_SelectedColumnNames_O);
            mCheckedListBoxColumns.Items.Clear();
            foreach (string name_s in _SelectedColumnNames_O)
            {
                mCheckedListBoxColumns.Items.Add(name_s, true);
            }
            foreach (string name_s in _AllColumnNames_O)
            {
                if (!_SelectedColumnNames_O.Contains(name_s))
                {
                    mCheckedListBoxColumns.Items.Add(name_s, false);
                }
            }
            UpdateButtons();
        }

        public ArrayList SelectedColumnNames
        {
            get { return m_SelectedColumnNames_O; }
        }

        private void mButtonOk_Click(object sender, EventArgs e)
        {
            ArrayList names_O = new ArrayList();
            foreach (object item_O in mCheckedListBoxColumns.CheckedItems)
            {
                names_O.Add(item_O);
            }
            m_SelectedColumnNames_O = names_O;
        }

        private void mButtonUp_Click(object sender, EventArgs e)
        {
            MoveSelectedItem(-1);
        }

        private void mButtonDown_Click(object sender, EventArgs e)
        {
            MoveSelectedItem(1);
        }

        private void MoveSelectedItem(int _Offset_i)
        {
            int index_i = mCheckedListBoxColumns.SelectedIndex;
            int newIndex_i = index_i + _Offset_i;
            if (index_i < 0 || newIndex_i < 0 || newIndex_i >= mCheckedListBoxColumns.Items.Count)
            {
                return;
            }
            object item_O = mCheckedListBoxColumns.Items[index_i];
            bool checked_b = mCheckedListBoxColumns.GetItemChecked(index_i);
            mCheckedListBoxColumns.Items.RemoveAt(index_i);
            mCheckedListBoxColumns.Items.Insert(newIndex_i, item_O);
            mCheckedListBoxColumns.SetItemChecked(newIndex_i, checked_b);
            mCheckedListBoxColumns.SelectedIndex = newIndex_i;
        }

        /// <summary>
        /// The grid needs at least one column, so OK is enabled only while one is checked.
        /// </summary>
        private void mCheckedListBoxColumns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck is raised before the item changes, so the new state is counted here.
            int count_i = mCheckedListBoxColumns.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0)
                          - (e.CurrentValue == CheckState.Checked ? 1 : 0);
            mButtonOk.Enabled = (count_i > 0);
        }

        private void UpdateButtons()
        {
            mButtonOk.Enabled = (mCheckedListBoxColumns.CheckedItems.Count > 0);
        }
    }
}
