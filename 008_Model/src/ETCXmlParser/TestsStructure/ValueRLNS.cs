/*
 * Stores RLNS results as strings under TableField member names in the inherited _results. The
 * limit and measurement texts are derived from those entries. The three fields are the measured
 * value and its bounds.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueRLNS : TestPrototype
    {
        public enum TableField { RLNS, RLNS_Min, RLNS_Max }

        public override TestType TestType { get { return TestType.RLNS; } }

        /// <summary>
        /// A second call for the same field replaces the earlier value, because the old key is
        /// removed before Add.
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
        /// Returns null when the field was never set. Callers test the result with IsNullOrEmpty.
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
        /// Joins the bounds as "MAX x MIN y". For example, RLNS_Max "0.3" alone gives "MAX 0.3 ".
        /// With no bounds the text is empty.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RLNS_Max))) limit += "MAX " + GetResult(TableField.RLNS_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.RLNS_Min))) limit += "MIN " + GetResult(TableField.RLNS_Min);
                return limit;
            }
        }

        /// <summary>
        /// Shows the RLNS value, falling back to "---".
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.RLNS))) measure += GetResult(TableField.RLNS); else measure = "---";
                return measure;
            }
        }

        public ValueRLNS(DataRow row) : base(row) { }
        public ValueRLNS() { }
    }
}
