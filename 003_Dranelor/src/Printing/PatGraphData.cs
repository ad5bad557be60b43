using System;
using System.Collections.Generic;
using Model;
using Model.Obiekty;
using TestType = Model.DostawcyDanych.Settings.TestType;

namespace Dranelor.Printing
{
    /// <summary>
    /// The data behind the node's graph: the node's tests with their measurements, read per test
    /// type as values (in base units) and the dates of the tests they come from.
    /// </summary>
    public class PatGraphData
    {
        public itemNode Node { get; set; }

        /// <summary>
        /// Tests in the order they are drawn (the caller adds them oldest first).
        /// </summary>
        public Dictionary<Test, List<TestPrototype>> TestsList { get; set; }

        /// <summary>
        /// Unit of the values last read, e.g. "Ω"; empty when none is known.
        /// </summary>
        public string CurrentUnit { get; private set; }

        public PatGraphData()
        {
            CurrentUnit = string.Empty;
        }

        /// <summary>
        /// The main measurement of every measurement of the given type that reads as a number.
        /// </summary>
        public double[] getValues(TestType type)
        {
            List<double> values = new List<double>();
            Read(type, values, new List<DateTime>());
            return values.ToArray();
        }

        /// <summary>
        /// The test dates matching getValues(type) index by index.
        /// </summary>
        public DateTime[] getDateValues(TestType type)
        {
            List<DateTime> dates = new List<DateTime>();
            Read(type, new List<double>(), dates);
            return dates.ToArray();
        }

        private void Read(TestType type, List<double> values, List<DateTime> dates)
        {
            if (TestsList == null) return;
            CurrentUnit = string.Empty;
            foreach (KeyValuePair<Test, List<TestPrototype>> test in TestsList)
            {
                if (test.Value == null) continue;
                foreach (TestPrototype proto in test.Value)
                {
                    double value;
                    if (proto.TestType != type || string.IsNullOrEmpty(proto.mainMeasure)
                        || !ValueOperation.ParseToDefaultUnit(proto.mainMeasure, out value))
                        continue;
                    values.Add(value);
                    dates.Add(test.Key.Date);
                    string unit = ValueOperation.ParseUnitFromValueString(proto.mainMeasure);
                    if (!string.IsNullOrEmpty(unit)) CurrentUnit = unit;
                }
            }
        }
    }
}
