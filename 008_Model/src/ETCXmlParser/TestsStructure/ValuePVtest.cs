/*
 * Holds photovoltaic test values keyed by TableField names in the inherited _results dictionary.
 * SetResult overwrites and GetResult returns null for missing fields. mainMeasure joins whichever
 * of UOC, ISC, RISO and RLOW are present, each formatted by ValueOperation.ParseToAwesomeValue.
 * mainLimit is always "---".
 */
using System.Collections.Generic;
using System.Data;
using Model;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
using Model.DostawcyDanych;

namespace ETCXmlParser.TestsStructure
{
    public class ValuePVtest : TestPrototype
    {
        public ValuePVtest() { }

        public ValuePVtest(DataRow row) : base (row){}

        public enum TableField
        {
            E,
            ISC,
            IB,
            N,
            RISO,
            RLOW,
            T,
            UOC,
            UE,
            UISO
        }

        /// <summary>
        /// Removing an existing key before Add lets a field be set again without a duplicate-key
        /// exception.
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

        public override TestType TestType
        {
            get { return TestType.PVtest; }
        }

        public override string mainLimit
        {
            get
            {
                return "---";
            }
        }

        public override string mainMeasure
        {
            get
            {
                string measure = string.Empty;
                 // UOC assigns the text rather than appending, and each later part starts with a
                 // space. With all four present the result reads "UOC: … ISC: … RISO: … RLOW: …".
                 // Without UOC the text begins with a space, for example " ISC: …". With none of
                 // them it is empty.
                 if (Results.ContainsKey(TableField.UOC.ToString()))
                {
                        measure = "UOC: " + ValueOperation.ParseToAwesomeValue(Results[TableField.UOC.ToString()]);
                    
                }
                 if (Results.ContainsKey(TableField.ISC.ToString()))
                {
                        measure += " ISC: " + ValueOperation.ParseToAwesomeValue(Results[TableField.ISC.ToString()]);
                    
                }
                 if (Results.ContainsKey(TableField.RISO.ToString()))
                 {
                     measure += " RISO: " + ValueOperation.ParseToAwesomeValue(Results[TableField.RISO.ToString()]);

                 }
                 if (Results.ContainsKey(TableField.RLOW.ToString()))
                 {
                     measure += " RLOW: " + ValueOperation.ParseToAwesomeValue(Results[TableField.RLOW.ToString()]);

                 }
                
                return measure;
            }
        }
    }
}
