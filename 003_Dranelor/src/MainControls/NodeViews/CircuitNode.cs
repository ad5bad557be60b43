using System.Collections.Generic;
using Model.Obiekty;
using Model.DostawcyDanych;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// Electric circuit: characteristic, cable and nominal current (TRE_Value1..5); new list values are stored.
    /// </summary>
    public class CircuitNode : NodeView
    {
        public CircuitNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.EL_Circuit)
        {
            Dictionary<string, string[]> values = controler.getELCircuitValues();
            AddField("lblCharacteristic", "Characteristic", itemNode.TREEFILED.TRE_Value1, ValuesOf(values, "Characteristic"), v => controler.insertElCircuitValues(Settings.EC_Fileds.Circuit_Characteristic, v));
            AddField("lblCableType", "Cable type", itemNode.TREEFILED.TRE_Value2, ValuesOf(values, "Cable_Type"), v => controler.insertElCircuitValues(Settings.EC_Fileds.Circuit_CablesType, v));
            AddField("lblWiresCount", "Wires count", itemNode.TREEFILED.TRE_Value3, ValuesOf(values, "Wires_Count"), v => controler.insertElCircuitValues(Settings.EC_Fileds.Circuit_Wires_Count, v));
            AddField("lblConductor", "Cross-section", itemNode.TREEFILED.TRE_Value4, ValuesOf(values, "Conductor"), v => controler.insertElCircuitValues(Settings.EC_Fileds.Circuit_Conductor, v));
            AddField("lblNominalCurrent", "Nominal current", itemNode.TREEFILED.TRE_Value5, ValuesOf(values, "Nominal_Current"), v => controler.insertElCircuitValues(Settings.EC_Fileds.Circuit_Nominal_Current, v));
            updateView(node);
        }
    }
}
