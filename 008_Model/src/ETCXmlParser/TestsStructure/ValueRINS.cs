/*
 * Holds one RINS test's results as strings keyed by field name, and formats them for display.
 * SetResult and GetResult turn TableField members into their names and use those as keys in the
 * inherited _results store. mainLimit and mainMeasure read those entries back to build the limit
 * and measured-value texts.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRINS : TestPrototype
    {
        public enum TableField
        {
            RISO_UN, 
            RISO_METHODE, 
            RISO_LEITER, 
            RISO, 
            RISO_Max, 
            RISO_Min, 
            UISO, 
            UISO_Min, 
            UISO_Max, 
            IISO, 
            Time
        }

        public override TestType TestType { get { return TestType.RINS; } }

        /// <summary>
        /// The key is the member name, so TableField.RISO_Max becomes "RISO_Max". Removing an
        /// existing key first lets a repeated field replace its value instead of adding a
        /// duplicate.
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
        /// A field that was never set gives null, not the empty initial value, because TryGetValue
        /// overwrites result when the key is missing.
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
        /// RISO_Max "10" with RISO_Min "1" gives "MAX 10 MIN 1". Only a maximum gives "MAX 10 "
        /// with a trailing space, and neither gives an empty string.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO_Max))) limit += "MAX " + GetResult(TableField.RISO_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO_Min))) limit += "MIN " + GetResult(TableField.RISO_Min);
                return limit;
            }
        }

        /// <summary>
        /// Shows the stored RISO text, or "---" when it is missing or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RISO))) measure += GetResult(TableField.RISO); else measure = "---";
                return measure;
            }
        }

        public ValueRINS(DataRow row) : base(row) { }
        public ValueRINS() { }
    }
}
