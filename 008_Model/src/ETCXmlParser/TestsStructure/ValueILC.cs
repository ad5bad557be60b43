/*
 * Holds ILC test values keyed by TableField names. The summary properties check the Results
 * collection for each key and format found values with ValueOperation.ParseToAwesomeValue. A
 * missing maximum shows as "---", but a missing reading shows as an empty string.
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValueILC : TestPrototype
    {
        public override TestType TestType
        {
            get { return TestType.ILC; }
        }

        public enum TableField
        {
            ILC,
            ILC_MAX
        }

        /// <summary>
        /// Deleting an existing key first means setting a field twice keeps the newer value instead
        /// of throwing.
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
        /// Returns null when the field is absent.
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
                // Only a maximum limit exists for this test; the key's presence alone decides
                // between "MAX " plus the formatted value and "---".
                if (Results.ContainsKey(TableField.ILC_MAX.ToString()))
                    return "MAX " + ValueOperation.ParseToAwesomeValue(Results[TableField.ILC_MAX.ToString()]);
                else
                    return "---";
            }
        }

        public override string mainMeasure
        {
            get
            {
                // Unlike mainLimit, an absent reading yields an empty string rather than "---".
                if (Results.ContainsKey(TableField.ILC.ToString()))
                    return ValueOperation.ParseToAwesomeValue(Results[TableField.ILC.ToString()]);
                else
                    return string.Empty;
            }
        }

        public ValueILC(DataRow row)
            : base(row)
        {
        }

        public ValueILC()
        {

        }
    }
}
