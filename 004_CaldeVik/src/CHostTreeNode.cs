using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Tree node of one host. The host can be replaced (Edit) while the node stays in place.
    /// </summary>
    public class CHostTreeNode : TreeNode
    {
        private IHost m_Host_O;

        public CHostTreeNode(IHost _Host_O, int _ImageIndex_i, int _SelectedImageIndex_i)
            : base(_Host_O.Name_s, _ImageIndex_i, _SelectedImageIndex_i)
        {
            m_Host_O = _Host_O;
        }

        public IHost Host
        {
            get { return m_Host_O; }
            set { m_Host_O = value; }
        }
    }
}
