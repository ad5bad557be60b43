/*
 * Holds RSPE results as strings keyed by the names of the three TableField members. The display
 * properties read them back through GetResult. Unset fields are null, and the formatting code
 * treats null the same as empty.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRSPE : TestPrototype
    {
        public enum TableField
        {
            RSPE,
            RSPE_Min,
            RSPE_Max
        }

        public override TestType TestType { get { return TestType.RSPE; } }

        /// <summary>
        /// Stores value under field.ToString(), replacing any previous entry for that field.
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
        /// Null signals that the field was never set.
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
        /// RSPE_Max "5" and RSPE_Min "1" give "MAX 5 MIN 1". With no bounds the text is empty
        /// rather than "---".
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RSPE_Max))) limit += "MAX " + GetResult(TableField.RSPE_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RSPE_Min))) limit += "MIN " + GetResult(TableField.RSPE_Min);
                return limit;
            }
        }

        /// <summary>
        /// Falls back to "---" when no RSPE value is stored.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RSPE))) measure += GetResult(TableField.RSPE); else measure = "---";
                return measure;
            }
        }

        public ValueRSPE(DataRow row) : base(row) { }
        public ValueRSPE() { }
    }
}
