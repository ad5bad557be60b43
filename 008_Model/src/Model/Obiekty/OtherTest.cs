using System;
using System.Collections.Generic;
using Model.DostawcyDanych;

namespace Model.Obiekty
{
    /// <summary>
    /// A user-defined test (or its template): a named list of sub-tests with one evaluation.
    /// </summary>
    public class OtherTest
    {
        public List<OtherSubTest> _TestList = new List<OtherSubTest>();

        public OtherTest()
        {
        }

        public long ID { get; set; }

        public string Name { get; set; }

        public DateTime Date { get; set; }

        public Settings.Evaluate Eval { get; set; }

        /// <summary>The test (TESTS row) this result belongs to.</summary>
        public long TestId { get; set; }

        public itemNode ParentNode { get; set; }

        public List<OtherSubTest> TestList
        {
            get { return _TestList; }
            set { _TestList = value; }
        }

        /// <summary>
        /// FAIL when any sub-test failed, else PASS when any passed, else SKIP; the result is kept in Eval.
        /// </summary>
        public Settings.Evaluate RecalculateEvaluate()
        {
            Settings.Evaluate result = Settings.Evaluate.SKIP;
            if (_TestList != null)
                foreach (OtherSubTest sub in _TestList)
                {
                    Settings.Evaluate e = sub.TryGetEvaluate();
                    if (e == Settings.Evaluate.FAIL) { result = e; break; }
                    if (e == Settings.Evaluate.PASS) result = e;
                }
            Eval = result;
            return result;
        }
    }
}
