/*
 * Holds clamp-meter current values keyed by TableField names. The summary properties look keys up
 * in the Results collection and format values with ValueOperation.ParseToAwesomeValue. They test
 * only whether a key exists, so a field stored as null or empty is still passed to the formatter.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueICLAMP : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.ICLAMP; }
        }

        public enum TableField
        {
            ICLAMP,
            ICLAMP_MAX,
            ICLAMP_MIN,
            ClampSensor
        }

        /// <summary>
        /// Replaces any earlier value for the field by removing the key before adding it again.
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
        /// Returns null when the field was never set.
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
                string limit = string.Empty;

                // The maximum is followed by a newline, so both limits display on separate lines,
                // for example "MAX …" then "MIN …". A missing maximum leaves only the MIN line.
                if (Results.ContainsKey(TableField.ICLAMP_MAX.ToString()))
                    limit += "MAX " + ValueOperation.ParseToAwesomeValue(Results[TableField.ICLAMP_MAX.ToString()]) + "\n";
                if (Results.ContainsKey(TableField.ICLAMP_MIN.ToString()))
                    limit += "MIN " + ValueOperation.ParseToAwesomeValue(Results[TableField.ICLAMP_MIN.ToString()]);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                // Returns an empty string, not "---", when no ICLAMP reading was stored.
                if (Results.ContainsKey(TableField.ICLAMP.ToString()))
                    return ValueOperation.ParseToAwesomeValue(Results[TableField.ICLAMP.ToString()]);
                else
                    return string.Empty;
            }
        }

        public ValueICLAMP(DataRow row)
            : base(row)
        {
        }

        public ValueICLAMP()
        {

        }
    }
}
