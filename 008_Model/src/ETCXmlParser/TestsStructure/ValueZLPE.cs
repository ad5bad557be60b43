/*
 * Stores ZLPE results as strings keyed by TableField names in the inherited _results. The limit
 * text uses the IK bounds, while the measured text uses ZLPE, so the two displayed values come
 * from different fields.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueZLPE : TestPrototype
    {
        public enum TableField
        {
            STKR_I_N,
            STKR_CHARAKTERISTIK,
            STKR_LEITERART,
            STKR_QUERSCHNITT,
            STKR_LEITERANZAHL,
            STKR_WELLE,
            STKR_STECKER,
            RCD_BERUEHRSPANNUNG,
            STKR_LEITER,
            NET_TYPE, 
            IK, 
            IK_Max, 
            IK_Min, 
            ZLPE, 
            ULN, 
            f
        }

        public override TestType TestType { get { return TestType.ZLPE; } }

        /// <summary>
        /// Overwrites any earlier value stored under the same field name.
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string key = field.ToString();
            if (_results.ContainsKey(key))
            {
                _results.Remove(key);
            }
            _results.Add(key, value);
        }

        /// <summary>
        /// Returns null when the field was never set.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
                return result;
            else
                return null;
        }

        /// <summary>
        /// IK_Max "400" and IK_Min "80" give "MAX 400 MIN 80". Only IK_Min gives "MIN 80", and no
        /// bounds gives an empty string.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.IK_Max))) limit += "MAX " + GetResult(TableField.IK_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.IK_Min))) limit += "MIN " + GetResult(TableField.IK_Min);
                return limit;
            }
        }

        /// <summary>
        /// Shows the ZLPE value, or "---" when it is missing or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.ZLPE))) measure += GetResult(TableField.ZLPE); else measure = "---";
                return measure;
            }
        }

        public ValueZLPE(DataRow row) : base(row) { }
        public ValueZLPE() { }
    }
}
