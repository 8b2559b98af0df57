using System.Drawing;
using System.Windows.Forms;

namespace CustomMessageBox
{
    /// <summary>
    /// A message box whose buttons are given by the caller: SetButtons names them and sets the
    /// DialogResult each one returns from ShowDialog.
    /// </summary>
    public partial class MsgBox : Form
    {
        public MsgBox(string _Text_s, string _Caption_s, MessageBoxIcon _Icon_e)
        {
            InitializeComponent();
            mLabelText.Text = _Text_s;
            Text = _Caption_s;
            switch (_Icon_e)
            {
                case MessageBoxIcon.Error:
                    mPictureBoxIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Warning:
                    mPictureBoxIcon.Image = SystemIcons.Warning.ToBitmap();
                    break;
                case MessageBoxIcon.Information:
                    mPictureBoxIcon.Image = SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    mPictureBoxIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the first _Count_i labels as buttons, left to right.
        /// </summary>
        public void SetButtons(string[] _Labels_s, DialogResult[] _Results_e, int _Count_i)
        {
            mFlowLayoutPanelButtons.Controls.Clear();
            // The panel lays out right to left, so the buttons are added from the last one.
            for (int i = _Count_i - 1; i >= 0; i--)
            {
                Button button_O = new Button();
                button_O.Text = _Labels_s[i];
                button_O.DialogResult = _Results_e[i];
                button_O.UseVisualStyleBackColor = true;
                mFlowLayoutPanelButtons.Controls.Add(button_O);
            }
        }
    }
}
