/*
 * Stores URES results as strings keyed by TableField names. The measured text is produced by
 * formatting the stored URES value, and the limit text is always empty.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueURES : TestPrototype
    {
        public enum TableField
        {
            tU, U, URES, f
        }

        public override TestType TestType { get { return TestType.URES; } }

        /// <summary>
        /// Replaces the previous value under the same field name.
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
        /// Returns null for a field that was never set.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
                return result;
            else
                return null;
        }

        public override string mainLimit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string mainMeasure
        {
            get
            {
                // Reads Results directly rather than through GetResult. The stored URES text is
                // passed through ValueOperation.ParseToAwesomeValue. An absent entry gives an
                // empty string, not "---".
                if (Results.ContainsKey(TableField.URES.ToString()))
                    return ValueOperation.ParseToAwesomeValue(Results[TableField.URES.ToString()]);
                else
                    return string.Empty;
            }
        }

        public ValueURES(DataRow row) : base(row) { }
        public ValueURES() { }
    }
}
