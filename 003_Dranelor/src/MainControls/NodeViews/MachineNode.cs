using System.Collections.Generic;
using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Machine: type, cable and nominal current (TRE_Value1..6), picked from the circuit lists.
    /// </summary>
    public class MachineNode : NodeView
    {
        public MachineNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.Machine)
        {
            Dictionary<string, string[]> values = controler.getELCircuitValues();
            AddField("lblType", "Type", itemNode.TREEFILED.TRE_Value1);
            AddField("lblCableType", "Cable type", itemNode.TREEFILED.TRE_Value2, ValuesOf(values, "Cable_Type"), null);
            AddField("lblWiresCount", "Wires count", itemNode.TREEFILED.TRE_Value3, ValuesOf(values, "Wires_Count"), null);
            AddField("lblConductor", "Cross-section", itemNode.TREEFILED.TRE_Value4, ValuesOf(values, "Conductor"), null);
            AddField("lblNominalCurrent", "Nominal current", itemNode.TREEFILED.TRE_Value5, ValuesOf(values, "Nominal_Current"), null);
            AddField("lblCharacteristic", "Characteristic", itemNode.TREEFILED.TRE_Value6, ValuesOf(values, "Characteristic"), null);
            updateView(node);
        }
    }
}
