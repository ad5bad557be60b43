/*
 * Stores the result of a continuity test on top of TestPrototype. SetResult writes values into the
 * inherited _results dictionary under the enum member's name, and GetResult reads them back.
 * Neither summary property uses those values; both always return an empty string.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueContinuityTest : TestPrototype
    {
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                return measure;
            }
        }

        public override TestType TestType
        {
            get { return TestType.ContinuityTest; }
        }

        public enum TableField
        {
            Result
        }

        /// <summary>
        /// A key that already exists is removed before Add, so setting the same field again
        /// replaces its value instead of throwing a duplicate-key exception. The key is the enum
        /// name, so Result is stored under "Result".
        /// </summary>
        public void SetResult(TableField field, string value)
        {
            string fieldString = field.ToString();
            if (_results.ContainsKey(fieldString))
            {
                _results.Remove(fieldString);
            }
            _results.Add(fieldString, value);
        }

        /// <summary>
        /// Returns null, not an empty string, when the field was never set. The initial empty
        /// string is overwritten by TryGetValue either way.
        /// </summary>
        public string GetResult(TableField field)
        {
            string result = string.Empty;
            if (_results.TryGetValue(field.ToString(), out result))
            {
                return result;
            }
            else
            { return null; }
        }

        public ValueContinuityTest(DataRow row)
            : base(row)
        {
        }

        public ValueContinuityTest()
        {

        }
    }
}
