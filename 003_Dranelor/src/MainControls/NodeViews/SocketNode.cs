using System.Collections.Generic;
using Model.Obiekty;
using Model.DostawcyDanych;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Socket (measuring point): type, wiring and localization (TRE_Value1..5); new list values are stored.
    /// </summary>
    public class SocketNode : NodeView
    {
        public SocketNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Mesuring_Point)
        {
            Dictionary<string, string[]> values = controler.getSocketValues();
            AddField("lblType", "Type", itemNode.TREEFILED.TRE_Value1, ValuesOf(values, "SocketType"), v => controler.insertSocketValues(Settings.SocketFields.SOC_Type, v));
            AddField("lblCableType", "Cable type", itemNode.TREEFILED.TRE_Value2, ValuesOf(values, "Cable_Type"), v => controler.insertSocketValues(Settings.SocketFields.SOC_Cable_type, v));
            AddField("lblWiresCount", "Wires count", itemNode.TREEFILED.TRE_Value3, ValuesOf(values, "Wires_Count"), v => controler.insertSocketValues(Settings.SocketFields.SOC_WiresNo, v));
            AddField("lblConductor", "Cross-section", itemNode.TREEFILED.TRE_Value4, ValuesOf(values, "Conductor"), v => controler.insertSocketValues(Settings.SocketFields.SOC_Conductor, v));
            AddField("lblLocalization", "Localization", itemNode.TREEFILED.TRE_Value5, ValuesOf(values, "MESPOINTLocalization"), v => controler.insertSocketValues(Settings.SocketFields.SOC_Localization, v));
            updateView(node);
        }
    }
}
