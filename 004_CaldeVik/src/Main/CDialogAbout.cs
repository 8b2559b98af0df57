using System.Windows.Forms;

namespace CaldeVik.Main
{
    /// <summary>
    /// Help > About: the program's name and the version of its assembly.
    /// </summary>
    public partial class CDialogAbout : Form
    {
        public CDialogAbout()
        {
            InitializeComponent();
            mLabelVersion.Text = "Version " + typeof(CDialogAbout).Assembly.GetName().Version.ToString();
        }
    }
}
