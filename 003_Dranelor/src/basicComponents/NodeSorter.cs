using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Dranelor.basicComponents
{
    /// <summary>
    /// Orders sibling tree nodes by their text (as shown: id, name or both), ignoring case.
    /// </summary>
    public class NodeSorter : IComparer<TreeNode>
    {
        public int Compare(TreeNode x, TreeNode y)
        {
            return string.Compare(x.Text, y.Text, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
