using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Ground: name and id only.
    /// </summary>
    public class GroundNode : NodeView
    {
        public GroundNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Ground)
        {
            updateView(node);
        }
    }
}
