/*
 * Holds high-voltage test values keyed by TableField names in the inherited _results dictionary.
 * SetResult overwrites entries and GetResult returns null for missing ones. mainLimit and
 * mainMeasure build display text from those entries: the limits are shown raw, while the voltage
 * and current are formatted through ValueOperation.ParseToAwesomeValue.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueHVTest : TestPrototype
    {
        public override string mainLimit
        {
            get
            {
                string limit = string.Empty;
                // With U_Max "5000" and U_Min "100" the result is "MAX 5000 MIN 100". With only
                // U_Max it is "MAX 5000 " with a trailing space. With neither it stays empty;
                // there is no "---" fallback here.
                if (!string.IsNullOrEmpty(GetResult(TableField.U_Max)))
                    limit += "MAX " + GetResult(TableField.U_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.U_Min)))
                    limit += "MIN " + GetResult(TableField.U_Min);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                if (!string.IsNullOrEmpty(GetResult(TableField.U)))
                {
                    measure = "U:" + ValueOperation.ParseToAwesomeValue(GetResult(TableField.U));

                }
                else
                    measure = "---";
                if (!string.IsNullOrEmpty(GetResult(TableField.I)))
                {
                    measure += " / I:" + ValueOperation.ParseToAwesomeValue(GetResult(TableField.I));
                }
                return measure;
            }
        }

        public enum TableField
        {
            U,
            U_Max,
            U_Min,
            UPN,
            I,
            Duration,
            RampUpDuration
        }

        public override TestType TestType
        {
            get { return TestType.HVTest; }
        }

        /// <summary>
        /// Removing an existing key before Add lets a repeated call replace the value instead of
        /// throwing on the duplicate key.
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
        /// Yields null for a field that was never set, which the IsNullOrEmpty checks above treat
        /// as absent.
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

        public ValueHVTest(DataRow row)
            : base(row)
        {
            // empty
        }

        public ValueHVTest()
        {

        }
    }
}
