/*
 * Stores visual inspection results as strings keyed by TableField names. The summary columns
 * always show fixed placeholders, whatever was recorded.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueVisualInspection : TestPrototype
    {
        public enum TableField
        {
            Checked, Results
        }

        public override TestType TestType { get { return TestType.VisualInspection; } }

        /// <summary>
        /// A repeated field replaces its earlier value.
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
        /// Always "---". The stored Checked and Results entries stay reachable only through
        /// GetResult.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                return "---";
            }
        }

        /// <summary>
        /// Also a fixed "---".
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                return "---";
            }
        }

        public ValueVisualInspection(DataRow row) : base(row) { }
        public ValueVisualInspection() { }
    }
}
