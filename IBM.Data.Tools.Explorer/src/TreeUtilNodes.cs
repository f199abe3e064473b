using System.Windows.Forms;

namespace IBM.Data.Tools.Explorer
{
    public partial class TreeUtil
    {
        /// <summary>
        /// Removes the given child nodes on the UI thread; null stands for the connections under
        /// the root node.
        /// </summary>
        public static void deleteChildNodes(TreeNodeCollection nodes)
        {
            if (nodes == null)
            {
                nodes = explorerCtl.TreeView.Nodes[0].Nodes;
            }
            explorerCtl.TreeView.Invoke(new DeleteChildNodesDelegate(nodes.Clear));
        }
    }
}
