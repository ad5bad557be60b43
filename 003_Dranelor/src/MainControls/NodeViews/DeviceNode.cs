using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Device (appliance): rating, identification and test cycle in months (TRE_Value1..16).
    /// </summary>
    public class DeviceNode : NodeView
    {
        public DeviceNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Device)
        {
            AddField("lblNominalVoltage", "Nominal voltage", itemNode.TREEFILED.TRE_Value1);
            AddField("lblType", "Type", itemNode.TREEFILED.TRE_Value2);
            AddField("lblSerialNumber", "Serial number", itemNode.TREEFILED.TRE_Value3);
            AddField("lblNominalPower", "Nominal power", itemNode.TREEFILED.TRE_Value4);
            AddField("lblNominalCurrent", "Nominal current", itemNode.TREEFILED.TRE_Value5);
            AddField("lblManufacturer", "Manufacturer", itemNode.TREEFILED.TRE_Value6);
            AddField("lblDescription", "Description", itemNode.TREEFILED.TRE_Value8);
            AddField("lblProtClass", "Protection class", itemNode.TREEFILED.TRE_Value9);
            AddField("lblPhase", "Phase", itemNode.TREEFILED.TRE_Value10);
            AddField("lblCertificates", "Certificates", itemNode.TREEFILED.TRE_Value11);
            AddField("lblAppliedParts", "Applied parts", itemNode.TREEFILED.TRE_Value12);
            AddField("lblTouchableParts", "Touchable parts", itemNode.TREEFILED.TRE_Value13);
            AddField("lblCycle", "Offset", itemNode.TREEFILED.TRE_Value14);
            AddField("lblProductionYear", "Production year", itemNode.TREEFILED.TRE_Value16);
            updateView(node);
        }
    }
}
