/*
 * Holds IPA test values keyed by TableField names in the inherited _results dictionary. SetResult
 * overwrites and GetResult returns null for missing fields. mainLimit builds "MAX … MIN …" from
 * the two limits, and mainMeasure shows IPA or "---"; neither applies ParseToAwesomeValue.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueIPA : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.IPA; }
        }

        public enum TableField
        {
            IPA,
            IPA_Min,
            IPA_Max
        }

        /// <summary>
        /// Remove-then-Add turns this into an overwrite, so a duplicate field never throws.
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
        /// Returns null when the field was not stored.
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
                // IPA_Max "5" and IPA_Min "1" produce "MAX 5 MIN 1". Only the max produces "MAX 5
                // " with a trailing space. Neither produces an empty string.
                if (!string.IsNullOrEmpty(GetResult(TableField.IPA_Max)))
                    limit += "MAX " + GetResult(TableField.IPA_Max) + " ";
                if (!string.IsNullOrEmpty(GetResult(TableField.IPA_Min)))
                    limit += "MIN " + GetResult(TableField.IPA_Min);

                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // An absent or empty IPA value displays as "---".
                if (!string.IsNullOrEmpty(GetResult(TableField.IPA)))
                    measure += GetResult(TableField.IPA);
                else
                    measure = "---";

                return measure;
            }
        }

        public ValueIPA(DataRow row)
            : base(row)
        {
        }

        public ValueIPA()
        {

        }
    }
}
