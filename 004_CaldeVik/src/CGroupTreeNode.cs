using System.Windows.Forms;
using ZenroLin.Host;

namespace CaldeVik
{
    /// <summary>
    /// Tree node of one host group, a child of the root; its children are CHostTreeNode.
    /// </summary>
    public class CGroupTreeNode : TreeNode
    {
        private CHostGroup m_HostGroup_O;

        public CGroupTreeNode(CHostGroup _HostGroup_O, int _ImageIndex_i, int _SelectedImageIndex_i)
            : base(_HostGroup_O.ToString(), _ImageIndex_i, _SelectedImageIndex_i)
        {
            m_HostGroup_O = _HostGroup_O;
        }

        public CHostGroup HostGroup
        {
            get { return m_HostGroup_O; }
        }
    }
}
