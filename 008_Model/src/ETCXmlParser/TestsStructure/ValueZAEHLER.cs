/*
 * Stores meter test results as strings under TableField names. Only P is used for display, and no
 * limit text is produced.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueZAEHLER : TestPrototype
    {
        public enum TableField
        {
            P,
            ULN,
            f,
        }

        public override TestType TestType { get { return TestType.ZAEHLER; } }

        /// <summary>
        /// Removing an existing key first means a repeated field overwrites its value.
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
        /// Null means the field was never stored.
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
        /// Always empty, so this test shows no limit.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the P value, or "---" when it is missing or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.P))) measure += GetResult(TableField.P); else measure = "---";
                return measure;
            }
        }

        public ValueZAEHLER(DataRow row) : base(row) { }
        public ValueZAEHLER() { }
    }
}
