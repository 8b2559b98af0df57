using System.Windows.Forms;

namespace CaldeVik
{
    /// <summary>
    /// Shown, with the main window hidden, while monitoring stops before the application exits.
    /// It has no button: Application.Exit closes it once the polling worker has ended.
    /// </summary>
    public partial class CDialogCloseApplication : Form
    {
        public CDialogCloseApplication()
        {
            InitializeComponent();
        }
    }
}
