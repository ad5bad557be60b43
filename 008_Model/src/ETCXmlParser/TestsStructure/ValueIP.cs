/*
 * Holds IP test values, including current and voltage fields, keyed by TableField names in the
 * inherited _results dictionary. mainLimit combines IP_rms_Max and IP_rms_Min, and mainMeasure
 * shows IP_rms. Both show values as stored, without ParseToAwesomeValue formatting.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueIP : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.IP; }
        }

        public enum TableField
        {
            Mode,
            Time,
            Polarization,
            ReferenceVoltage,
            IP_rms,
            IP_rms_Min,
            IP_rms_Max,
            IP_AC,
            IP_DC,
            ULN,
            f,
            U_rms,
            U_AC,
            U_DC
        }

        /// <summary>
        /// An existing key is removed before Add, so this overwrites rather than throwing on a
        /// duplicate key.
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
        /// Returns null for a never-set field, which the properties below treat as absent.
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
                // Max "10" and min "1" give "MAX 10 MIN 1". A max alone keeps a trailing space.
                // With no limits the result is an empty string, not "---" as in some sibling
                // classes.
                if (!string.IsNullOrEmpty(GetResult(TableField.IP_rms_Max)))
                    limit += "MAX " + GetResult(TableField.IP_rms_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.IP_rms_Min)))
                    limit += "MIN " + GetResult(TableField.IP_rms_Min);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // Shows the raw IP_rms text, or "---" when it is null or empty.
                if (!string.IsNullOrEmpty(GetResult(TableField.IP_rms)))
                    measure += GetResult(TableField.IP_rms);
                else
                    measure = "---";
                return measure;
            }
        }

        public ValueIP(DataRow row)
            : base(row)
        {
        }

        public ValueIP()
        {

        }
    }
}
