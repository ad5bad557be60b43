/*
 * Wraps a TestMemoryNode together with a second dictionary of per-field descriptions, keyed by the
 * same ResultIdentificator as its measurement results. AddResult writes a value and its
 * description together. The evaluation is translated between MemoryStructure.Evaluate and
 * Settings.Evaluate by member name. Instances are built empty, from a DataRow holding TestType and
 * MED_EVAL, or around an existing node whose descriptions are matched by position.
 */
using System;
using DranelorFetcher.Structures.Base;
using System.Collections.Generic;

namespace Model.Obiekty.TestsStructure.DFPlus
{
    public class MedicalTest
    {
        TestMemoryNode _result = null;
        Dictionary<MemoryStructure.ResultIdentificator, string> _description = null;

        public long ID { get; set; }

        public long TestTableID { get; set; }

        public TestMemoryNode Result { get { return _result; }  internal  set { _result = value; } }

        /// <summary>
        /// Casting an int to an enum does not check that a member exists, so out-of-range numbers
        /// are stored as they are.
        /// </summary>
        internal void TrySetEvaluate(int Evaluate)
        {
            try
            {
                _result.Evaluation = (MemoryStructure.Evaluate)Evaluate;
            }
            catch (Exception)
            {
                _result.Evaluation = MemoryStructure.Evaluate.Other;
            }
        }

        public Model.DostawcyDanych.Settings.Evaluate Evaluation
        {
            get {

                // Converts by name with a case-sensitive parse. A name present only in
                // MemoryStructure, or one differing only in case, lands in the catch and gives
                // OTHER, as does a null node.
                try
                {
                    var y = typeof(Model.DostawcyDanych.Settings.Evaluate);
                    var x = this._result.Evaluation;
                    return (Model.DostawcyDanych.Settings.Evaluate)Enum.Parse(y, x.ToString());
                }
                catch (Exception)
                {

                    return Model.DostawcyDanych.Settings.Evaluate.OTHER;
                }

            }
        }

        public MedicalTest() 
        {
            _result = new TestMemoryNode();
            _result.MeasurementResults = new Dictionary<MemoryStructure.ResultIdentificator, string>();
            _description = new Dictionary<MemoryStructure.ResultIdentificator, string>();
        }

        internal void TrySetType(string type)
        {
            try
            {
                _result.TestType = (MemoryStructure.TestType)Enum.Parse(typeof(MemoryStructure.TestType), type);
            }
            catch (Exception)
            {
                // An unknown type name stores the value -1 instead of throwing.
                _result.TestType = unchecked((MemoryStructure.TestType)(-1));
            }
        }

        public MedicalTest(System.Data.DataRow row)
        {
            _result = new TestMemoryNode();
            // Unlike TrySetType, an unknown TestType name throws here.
            _result.TestType = (MemoryStructure.TestType)Enum.Parse(typeof(MemoryStructure.TestType), row["TestType"].ToString());
            _result.MeasurementResults = new Dictionary<MemoryStructure.ResultIdentificator, string>();
            _description = new Dictionary<MemoryStructure.ResultIdentificator, string>();
            
            try
            {
                // MED_EVAL is read as a Settings.Evaluate number and parsed by name into
                // MemoryStructure.Evaluate. Any failure leaves the node's default evaluation.
                _result.Evaluation = (MemoryStructure.Evaluate)Enum.Parse(typeof(MemoryStructure.Evaluate), ((Model.DostawcyDanych.Settings.Evaluate)(int)row["MED_EVAL"]).ToString());
            }
            catch (Exception)
            {
            }
        }

        public void AddResult(string key,string value,string description)
        {
            // Enum.Parse throws ArgumentException when key names no ResultIdentificator.
            var x = System.Enum.Parse(typeof(MemoryStructure.ResultIdentificator), key);
            AddResult((MemoryStructure.ResultIdentificator)x, value, description);
        }

        public void AddResult(MemoryStructure.ResultIdentificator key,string value, string description)
        {
            // Both Add calls throw on a repeated key. If only the description key already exists,
            // for example after SetDescriptionField, the value is stored but the call still fails.
            _result.MeasurementResults.Add(key, value);
            _description.Add(key, description);
        }


        public MedicalTest(TestMemoryNode result,List<string> fieldDescription)
        {
            this._result = result;

            _description = new Dictionary<MemoryStructure.ResultIdentificator, string>();

            try
            {
                // Descriptions are paired with keys in enumeration order. If the list is shorter,
                // the index error is swallowed and the remaining keys get no description, which
                // GetDescriptionForField reports as an empty string.
                int ind = 0;
                foreach (var item in result.MeasurementResults.Keys)
                {
                    _description.Add(item, fieldDescription[ind]);
                    ind++;
                }
            }
            catch (Exception)
            {
            }
        }

        public DranelorFetcher.Structures.Base.MemoryStructure.TestType Type { get {return _result.TestType ;} }

        public string GetDescriptionForField(MemoryStructure.ResultIdentificator key)
        {
            if (_description.ContainsKey(key))
            {
                return _description[key];
            }
            else return string.Empty;
        }


        public void SetDescriptionField(MemoryStructure.ResultIdentificator key,string description)
        {
            if (_description.ContainsKey(key))
            {
                _description[key] = description;
            }
            else
            {
                _description.Add(key, description);
            }
        }

        /// <summary>
        /// Returns the node's own dictionary, so entries added through it get no description.
        /// </summary>
        public Dictionary<MemoryStructure.ResultIdentificator, string> ResultsValues { get { return _result.MeasurementResults; } }

    }

}
