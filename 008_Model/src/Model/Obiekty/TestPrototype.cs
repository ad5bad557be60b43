/*
 * Abstract base for one measurement of a test, keeping its IDs, date, tester, evaluation, display
 * text and a name-to-value Results dictionary. Concrete classes are found by reflection under the
 * name ETCXmlParser.TestsStructure.Value plus a TestType name. Each declares a nested TableField
 * type whose public static field names list the result keys to keep. objectFromRow picks the class
 * from a DataRow's table name, TestFromEngineMeasrument picks it from a measurement's SubType, and
 * MeasrumentFromTestPrototype turns an instance back into a measurement. While loading, any column
 * or key whose name contains polarization or polarisation sets the polarization flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using static Model.DostawcyDanych.Settings;

namespace Model.Obiekty
{
    public abstract class TestPrototype
    {
        protected bool _polarizationDetected = false;

        protected long _id, _testID;
        protected DateTime _testDate;
        protected string _tester;
        protected Evaluate _evaluation;
        /// <summary>
        /// Created empty by both constructors. When loading, only keys listed by
        /// RetrieveTableFields are added.
        /// </summary>
        protected Dictionary<string, string> _results;

        private string _displayText;

        public abstract TestType TestType { get;}
        public long TESTID { get { return _testID; } set { _testID = value; } }
        public long ID { get { return  _id; } set{ _id = value; } }
        public DateTime TestDate { get { return _testDate; } set{ _testDate = value; } }
        public string Tester { get { return string.IsNullOrEmpty(_tester) ? string.Empty : _tester; } set{ _tester = value; } }
        public Dictionary<string,string> Results { get { return  _results; } set{ _results = value; } }
        public Evaluate Evaluation { get { return _evaluation; } set{ _evaluation = value; } }

        public abstract string mainLimit { get; }
        public abstract string mainMeasure { get; }

        public string DisplayText { get { return string.IsNullOrEmpty(_displayText) ? string.Empty : _displayText; } set { _displayText = value; } }

        public TestPrototype()
        {
            _results = new Dictionary<string, string>();
        }


        /// <summary>
        /// Returns an empty list when no Value class exists for the type. Type.GetType with a name
        /// that carries no assembly looks only in the calling assembly and mscorlib. A class that
        /// is found must declare a nested TableField type, because fields is used without a null
        /// check.
        /// </summary>
        protected static List<string> RetrieveTableFields(TestType testType)
        {
            List<string> fieldNames = new List<string>();

            Type test = Type.GetType("ETCXmlParser.TestsStructure.Value"+testType.ToString(), false);

            if (test == null)
            {
                return fieldNames;
            }

            Type fields = Type.GetType("ETCXmlParser.TestsStructure." + test.Name + "+TableField");

            var all = fields.GetFields(BindingFlags.Static | BindingFlags.Public);

            List<string> allbutcommon = new List<string>();

            foreach (var item in all)
            {
                fieldNames.Add(item.Name);
            }

            return fieldNames;
        }

        /// <summary>
        /// Matches input, ignoring case, against "value" plus each TestType name and returns the
        /// matching name with a "Value" prefix. For example, "valueblob" gives "ValueBLOB". With no
        /// match, the result is "ValueUnknown".
        /// </summary>
        private static string TypeName(string input)
        {
            string toReturn = "Unknown";


            foreach (var item in (TestType[])Enum.GetValues(typeof(TestType)))
            {
                if ("value"+item.ToString().ToLower() == input.ToLower())
                {
                    toReturn = item.ToString();
                    break;
                }
            }

            return "Value" + toReturn;
        }

        internal static TestPrototype TestFromEngineMeasrument(PrivaRen.Database.Structure.Measurment measurment)
        {

            // Only measurements with Type 1 become tests, the same Type that
            // MeasrumentFromTestPrototype writes. Any other Type, or a null measurement, gives
            // null.
            if (measurment != null && measurment.Type == 1)
            {


                // SubType holds a TestType name, so "VisualInspection" leads to the class
                // ETCXmlParser.TestsStructure.ValueVisualInspection.
                Type test = Type.GetType("ETCXmlParser.TestsStructure." + TypeName("Value" + measurment.SubType), false);
                
                if (test == null)
                {
                    return null;
                }

                // Requires a public parameterless constructor on the class that was found.
                TestPrototype toReturn = (TestPrototype)Activator.CreateInstance(test);

                if (toReturn != null)
                {
                    List<string> tableFields = RetrieveTableFields(toReturn.TestType);


                    foreach (var item in measurment.MeasurmentValues)
                    {
                        // Keys not named by TableField are dropped, but the polarization check
                        // below looks at every key. Results.Add throws on a repeated key, and
                        // nothing here catches it.
                        if (tableFields.Contains(item.Key)) toReturn.Results.Add(item.Key, item.Value);

                        if (item.Key.ToLower().Contains("polarization") || item.Key.ToLower().Contains("polarisation") )
                        {
                            toReturn._polarizationDetected = true;
                        }
                        
                    }

                    toReturn.ID = measurment.MeasurmentId;
                    toReturn._testID = measurment.TestId;
                    // Evaluate is an int cast straight to the enum, so numbers without a named
                    // member pass through unchanged.
                    toReturn.Evaluation = (Evaluate)measurment.Evaluate;
                    toReturn.DisplayText = measurment.Description;
                }

                return toReturn;

            }
            else
            {
                return null;
            }
        }

        internal static PrivaRen.Database.Structure.Measurment MeasrumentFromTestPrototype(TestPrototype test)
        {
            if (test != null)
            {
                // Type 1 is the marker TestFromEngineMeasrument requires, so the result can be
                // read back. SubType stores the TestType name.
                PrivaRen.Database.Structure.Measurment toRet = new PrivaRen.Database.Structure.Measurment()
                {
                    SubType = test.TestType.ToString(),
                    Type = 1,
                    Date = test.TestDate,
                    Evaluate = (int)test.Evaluation,
                    Description = test.DisplayText,
                    MeasurmentId =  test.ID,
                    TestId = test.TESTID
                };

                // Each result entry becomes one value row carrying the measurement ID and the
                // test's overall evaluation.
                foreach (var item in test.Results)
                {
                    toRet.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue()
                    {
                         MeasurmentId = test.ID,
                         Evaluate = (int)test.Evaluation,
                         Key = item.Key,
                         Value = item.Value
                    });
                }

                return toRet;

            }
            else
            {
                return null;
            }
        }

        public static TestPrototype objectFromRow(DataRow row)
        {
            // Any failure, including a missing column or a cast mismatch, is swallowed and gives
            // null.
            try
            {
                // The table name selects the class. For example, a table named "ValueBLOB" in any
                // letter case leads to ValueBLOB.
                Type test = Type.GetType("ETCXmlParser.TestsStructure." + TypeName(row.Table.TableName), false);
                
                if (test == null)
                {
                    return null;
                }

                TestPrototype toReturn = (TestPrototype)Activator.CreateInstance(test);

                if (toReturn != null)
                {
                    List<string> tableFields = RetrieveTableFields(toReturn.TestType);
                    foreach (DataColumn item in row.Table.Columns)
                    {
                        if (tableFields.Contains(item.ColumnName)) toReturn.Results.Add(item.ColumnName, row[item].ToString());

                        if (item.ColumnName.ToLower().Contains("polarization") || item.ColumnName.ToLower().Contains("polarisation"))
                        {
                            toReturn._polarizationDetected = true;
                        }
                    }

                    toReturn.ID = (long)row["VALk_1_ID"];
                    toReturn._testID = (long)row["VAL_TESID"];
                    // Unboxing to the enum needs the column to hold a value of the enum's
                    // underlying type.
                    toReturn.Evaluation = (Evaluate)row["VAL_EVALUATE"];
                    // TXT is optional: when it is absent or DBNull, DisplayText stays empty.
                    toReturn.DisplayText = row.Table != null && row.Table.Columns.Contains("TXT") && row["TXT"].GetType() != typeof(DBNull) && row["TXT"] != null ? row["TXT"].ToString() : string.Empty;

                }

                return toReturn;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// TestType is read through the derived override before the derived constructor body runs,
        /// so that override must not rely on fields the constructor sets. Unlike objectFromRow,
        /// this constructor reads neither the evaluation nor TXT, and it lets cast errors escape.
        /// </summary>
        public TestPrototype(DataRow dataRow)
        {
            _results = new Dictionary<string, string>();
            List<string> tableFields = RetrieveTableFields(TestType);

            foreach (DataColumn item in dataRow.Table.Columns)
            {
                if (tableFields.Contains(item.ColumnName))
                {
                    _results.Add(item.ColumnName, dataRow[item].ToString());
                }

                if (item.ColumnName.ToLower().Contains("polarization") || item.ColumnName.ToLower().Contains("polarisation"))
                {
                    _polarizationDetected = true;
                }
            }

            ID = (long)dataRow["VALk_1_ID"];
            _testID = (long)dataRow["VAL_TESID"];
        }

        /// <summary>
        /// Looks up by key.ToString(), so any object whose text form is a result key works. A
        /// missing key gives an empty string.
        /// </summary>
        public string getValue(object key)
        {
            if (Results.ContainsKey(key.ToString())) return Results[key.ToString()]; else return string.Empty;
        }


        internal void SetPolarization(bool value)
        {
            this._polarizationDetected = value;
        }
        public bool HasPolarization { get { return _polarizationDetected; } }

        public string GetPolarizationTag
        {
            get
            {
                if (_polarizationDetected)
                {
                    // The British spelling is checked first. If the flag is set but neither key
                    // exists, the result is an empty string.
                    if (this.Results.ContainsKey("Polarisation")) return Results["Polarisation"];
                    else if (this.Results.ContainsKey("Polarization")) return Results["Polarization"];
                    else return string.Empty;
                }
                else return string.Empty;
            }
        }
    }
}
