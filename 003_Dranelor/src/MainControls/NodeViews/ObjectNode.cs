using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Object (building): address, mains and meter data (TRE_Value1..11).
    /// </summary>
    public class ObjectNode : NodeView
    {
        public ObjectNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Object)
        {
            AddField("lblAddress", "Address", itemNode.TREEFILED.TRE_Value1);
            AddField("lblZipCode", "Zip code", itemNode.TREEFILED.TRE_Value2);
            AddField("lblCity", "City", itemNode.TREEFILED.TRE_Value3);
            AddField("lblPhone", "Phone", itemNode.TREEFILED.TRE_Value4);
            AddField("lblEmail", "E-mail", itemNode.TREEFILED.TRE_Value5);
            AddField("lblMains", "Mains", itemNode.TREEFILED.TRE_Value6, controler.getObjectDefValues(), null);
            AddField("lblVoltage", "Voltage", itemNode.TREEFILED.TRE_Value7);
            AddField("lblFrequency", "Frequency", itemNode.TREEFILED.TRE_Value8);
            AddField("lblMeterSerialNumber", "Meter serial number", itemNode.TREEFILED.TRE_Value9);
            AddField("lblMeterReading", "Meter reading", itemNode.TREEFILED.TRE_Value10);
            AddField("lblDescription", "Description", itemNode.TREEFILED.TRE_Value11);
            updateView(node);
        }
    }
}
