/*
 * Holds IPL test values keyed by TableField names. The summary properties test the Results
 * collection for each key and format found values with ValueOperation.ParseToAwesomeValue. The
 * Mode field is stored but not shown in either summary.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueIPL : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.IPL; }
        }

        public enum TableField
        {
            IPL,
            IPL_MAX,
            Mode
        }

        /// <summary>
        /// Removes the old entry first so that setting the same field again replaces it without a
        /// duplicate-key exception.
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
        /// Returns null if the field was never set.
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


        public override string mainLimit
        {
            get
            {
                // Decides on key presence only: a stored IPL_MAX becomes "MAX " plus the formatted
                // value, otherwise "---".
                if (Results.ContainsKey(TableField.IPL_MAX.ToString()))
                    return "MAX " + ValueOperation.ParseToAwesomeValue(Results[TableField.IPL_MAX.ToString()]);
                else
                    return "---";
            }
        }

        public override string mainMeasure
        {
            get
            {
                // An absent IPL reading gives an empty string instead of "---".
                if (Results.ContainsKey(TableField.IPL.ToString()))
                    return ValueOperation.ParseToAwesomeValue(Results[TableField.IPL.ToString()]);
                else
                    return string.Empty;
            }
        }

        public ValueIPL(DataRow row)
            : base(row)
        {
        }

        public ValueIPL()
        {

        }
    }
}
