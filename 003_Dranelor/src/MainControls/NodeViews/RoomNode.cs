using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Room: dimensions and floor (TRE_Value1..9).
    /// </summary>
    public class RoomNode : NodeView
    {
        public RoomNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Room)
        {
            AddField("lblLength", "Length [m]", itemNode.TREEFILED.TRE_Value1);
            AddField("lblWidth", "Width [m]", itemNode.TREEFILED.TRE_Value2);
            AddField("lblHeight", "Height [m]", itemNode.TREEFILED.TRE_Value3);
            AddField("lblUsableArea", "Usable area", itemNode.TREEFILED.TRE_Value4);
            AddField("lblUsableVolume", "Usable volume", itemNode.TREEFILED.TRE_Value5);
            AddField("lblFloorType", "Floor type", itemNode.TREEFILED.TRE_Value6);
            AddField("lblFloorManufacturer", "Floor manufacturer", itemNode.TREEFILED.TRE_Value7);
            AddField("lblFloorClassification", "Floor classification", itemNode.TREEFILED.TRE_Value8);
            AddField("lblFloorColor", "Floor color", itemNode.TREEFILED.TRE_Value9);
            updateView(node);
        }
    }
}
