/*
 * Holds IAP test values keyed by TableField names in the inherited _results dictionary. SetResult
 * replaces existing entries and GetResult returns null for absent ones. mainLimit shows only
 * IAP_Limit, and mainMeasure shows only IAP_I; the other fields are stored but not summarised.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueIAP : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.IAP; }
        }

        public enum TableField
        {
            IAP_U,
            IAP_I,
            IAP_Polarization,
            IAP_Mode,
            IAP_ReferenceVoltage,
            IAP_Limit
        }

        /// <summary>
        /// Remove-then-Add makes this an overwrite, so setting a field twice keeps the last value
        /// and never throws a duplicate-key exception.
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
        /// Returns null for a field that was never set.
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
                // A present limit gets a trailing space, so "30mA" becomes "30mA ". An absent
                // limit leaves an empty string.
                if (!string.IsNullOrEmpty(GetResult(TableField.IAP_Limit)))
                    limit += GetResult(TableField.IAP_Limit) + " ";
                return limit;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // Falls back to "---" when IAP_I is null or empty; otherwise the raw stored text
                // is shown.
                if (!string.IsNullOrEmpty(GetResult(TableField.IAP_I)))
                    measure += GetResult(TableField.IAP_I);
                else
                    measure = "---";

                return measure;
            }
        }

        public ValueIAP(DataRow row)
            : base(row)
        {
        }

        public ValueIAP()
        {

        }
    }
}
