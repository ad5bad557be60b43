/*
 * Holds PRCD test values keyed by TableField names in the inherited _results dictionary. mainLimit
 * is always empty because no limit field exists. mainMeasure shows the stored Phase text, or "---"
 * when there is none; State, CrossSection and Circuit are stored only.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValuePRCD : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.PRCD; }
        }

        public enum TableField
        {
            Phase,
            State,
            CrossSection,
            Circuit
        }

        /// <summary>
        /// Deletes an existing entry before adding, so a repeated field overwrites instead of
        /// throwing.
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
        /// Yields null for a field that was not set.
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
                return string.Empty;
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                // Phase is the only field shown; an absent or empty value falls back to "---".
                if (!string.IsNullOrEmpty(GetResult(TableField.Phase)))
                    measure += GetResult(TableField.Phase);
                else
                    measure = "---";

                return measure;
            }
        }

        public ValuePRCD(DataRow row)
            : base(row)
        {
        }
        public ValuePRCD()
        {

        }
    }
}
