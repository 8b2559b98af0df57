using System.Windows.Forms;

namespace CaldeVik.Host
{
    /// <summary>
    /// Asks for the row index of a MIB table column before it is read.
    /// </summary>
    public partial class CDialogGetIndex : Form
    {
        public CDialogGetIndex()
        {
            InitializeComponent();
        }

        public int Index
        {
            get { return (int)mNumericIndex.Value; }
        }
    }
}
