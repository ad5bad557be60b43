using System;
using System.Collections.Generic;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// RCD: characteristic, type, residual (IΔn) and nominal current (TRE_Value1..4); a new
    /// residual current ("30 mA") is stored in the list. Its extra button asks for a new child
    /// node (RequestNewChild, the node as sender).
    /// </summary>
    public class RcdNode : NodeView
    {
        public event EventHandler RequestNewChild;

        public RcdNode(itemNode node, Controler.Controler controler)
            : base(node, controler, itemNode.NodeType.RCD)
        {
            Dictionary<string, string[]> values = controler.getRCDvalues();
            AddField("lblCharacteristic", "Characteristic", itemNode.TREEFILED.TRE_Value1, ValuesOf(values, "Char"), null);
            AddField("lblType", "Type", itemNode.TREEFILED.TRE_Value2, ValuesOf(values, "Type"), null);
            AddField("lblIdN", "IΔn", itemNode.TREEFILED.TRE_Value3, ValuesOf(values, "IdeltaN"), RememberResidualCurrent);
            AddField("lblIN", "In", itemNode.TREEFILED.TRE_Value4, ValuesOf(values, "NomCurr"), null);
            KryptonButton btnNewChild = AddButton("btnNewChild", "Add circuit");
            btnNewChild.Click += (s, e) => { if (RequestNewChild != null) RequestNewChild(_node, EventArgs.Empty); };
            updateView(node);
        }

        /// <summary>
        /// "30 mA" is stored as 30 and "mA"; a value without a leading whole number is not stored.
        /// </summary>
        private void RememberResidualCurrent(string text)
        {
            string[] parts = text.Trim().Split(new char[] { ' ' }, 2);
            int value;
            if (int.TryParse(parts[0], out value))
                _controler.insertRCDValues(value, parts.Length > 1 ? parts[1].Trim() : string.Empty);
        }
    }
}
