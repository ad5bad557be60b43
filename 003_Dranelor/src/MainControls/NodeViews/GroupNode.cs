using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Group: name and id only.
    /// </summary>
    public class GroupNode : NodeView
    {
        public GroupNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Group)
        {
            updateView(node);
        }
    }
}
