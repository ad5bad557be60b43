/*
 * Stores UISO results as strings keyed by TableField names. Nothing is shown in the summary
 * columns for this test.
 */
using System.Data;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;

namespace ETCXmlParser.TestsStructure
{
    public class ValueUISO : TestPrototype
    {
        public enum TableField 
        {
            UISO, UN, METHOD 
        }

        public override TestType TestType { get { return TestType.UISO; } }

        /// <summary>
        /// Overwrites any earlier value for the same field.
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
        /// Returns null when the field is absent.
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
        /// Both display texts are always empty for this test type, whatever results are stored.
        /// </summary>
        public override string mainLimit
        {
            get { return string.Empty; }
        }

        public override string mainMeasure
        {
            get { return string.Empty; }
        }

        public ValueUISO(DataRow row) : base(row) { }
        public ValueUISO() { }
    }
}
