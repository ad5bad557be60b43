using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Customer: address and contact data (TRE_Value1..5).
    /// </summary>
    public class CustomerNode : NodeView
    {
        public CustomerNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Customer)
        {
            AddField("lblAddress", "Address", itemNode.TREEFILED.TRE_Value1);
            AddField("lblZipCode", "Zip code", itemNode.TREEFILED.TRE_Value2);
            AddField("lblCity", "City", itemNode.TREEFILED.TRE_Value3);
            AddField("lblPhone", "Phone", itemNode.TREEFILED.TRE_Value4);
            AddField("lblEmail", "E-mail", itemNode.TREEFILED.TRE_Value5);
            updateView(node);
        }
    }
}
