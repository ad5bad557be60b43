/*
 * Holds the values of an IA test in the inherited _results dictionary, keyed by TableField names.
 * The class has no access modifier, so it is internal to its assembly. mainMeasure reads through
 * GetResult, while mainLimit reads the limits through getValue. Missing values show as "-----" in
 * the limit text and "---" in the measurement text.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    class ValueIA : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.IA; }
        }

        /// <summary>
        /// If the key is present it is removed first, so a second call for the same field replaces
        /// the value rather than throwing.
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
        /// Returns null when the field is absent; TryGetValue resets the out variable, so the
        /// empty-string start value is never returned.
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
                // The limits are read with getValue rather than GetResult. Both parts are
                // concatenated with no separator: max "10" and min "2" give "MAX:10MIN:2".
                string temp = getValue(TableField.IA_Max);
                if (!string.IsNullOrEmpty(temp))
                {
                    limit += "MAX:" + temp;
                }
                temp = getValue(TableField.IA_Min);
                if (!string.IsNullOrEmpty(temp))
                {
                    limit += "MIN:" + temp;
                }

                // Five dashes are returned when neither limit is present, unlike the three dashes
                // that mainMeasure uses.
                if (string.IsNullOrEmpty(limit))
                    return "-----";
                else
                    return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // The IA_IA value is shown as stored, without ParseToAwesomeValue formatting.
                if (!string.IsNullOrEmpty(GetResult(TableField.IA_IA)))
                    measure += GetResult(TableField.IA_IA);
                else
                    measure = "---";

                return measure;
            }
        }

        public enum TableField
        {
            Mode,
            Polarization,
            ReferenceVoltage,
            IA_IA,
            IA_Max,
            IA_Min,
            ULN,
            f,
            U_A
        };

        public ValueIA(DataRow row)
            : base(row)
        {
        }

        public ValueIA()
        {

        }
    }
}
