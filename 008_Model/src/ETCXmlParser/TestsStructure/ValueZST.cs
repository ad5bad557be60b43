/*
 * Stores ZST results as strings keyed by TableField names. The measured text is the ZST value, and
 * the limit column always shows a placeholder.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueZST : TestPrototype
    {
        public enum TableField
        {
            ZST,
            ZST_MAX,
            ZST_MIN,
            ULN,
            f
        }

        public override TestType TestType { get { return TestType.ZST; } }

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
        /// Null means the field is absent.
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
        /// Always "---", whichever fields are stored.
        /// </summary>
        public override string mainLimit
        {
            get
            {
                return "---";
            }
        }

        /// <summary>
        /// Shows ZST, or "---" when it is missing or empty.
        /// </summary>
        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.ZST))) measure += GetResult(TableField.ZST); else measure = "---";
                return measure;
            }
        }

        public ValueZST(DataRow row) : base(row) { }
        public ValueZST() { }
    }
}
