/*
 * Turns tests into semicolon-separated text. ExportToCVS writes the node's own row and then one
 * block per test. Each block has a fixed header row, a row with the test's ID, date, evaluation
 * and user, and one row per measurement fetched from the data source. VisualInspection
 * measurements are written from their stored Checked and Results strings; any other type is
 * written as its type name followed by name:value cells. The public overload adds a type filter on
 * top of the same layout.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Model.Obiekty;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;

namespace Model.ExportToCVS
{
    public class TestToCvs
    {
        public static string ExportToCVS(itemNode node, List<Test> list, IDataSource source, MyLang lang)
        {
            System.Text.StringBuilder builder = new StringBuilder();

            builder.Append(ValueBinaryToCVS.getNodeRepresentation(node, lang)+"\n");

            foreach (var item in list)
            {
                // Each block already ends in a newline, so this extra one leaves a blank line
                // between blocks. Rows here end with "\n", not Environment.NewLine.
                builder.Append(getTestCVSRepresentation(item, lang, source)+"\n");
            }

            return builder.ToString();
        }

        private static string getTestCVSRepresentation(Test test,MyLang lang,IDataSource source)
        {
            System.Text.StringBuilder builder = new StringBuilder();

            builder.Append("TEST_ID;DATE;EVALUATE;TESTER;METER\n");
            // The METER column of the header gets an empty cell. The date follows the current
            // culture's short format.
            builder.Append(test.ID + ";" + test.Date.ToShortDateString() + ";" + test.Evaluate.ToString() + ";" + test.USER + ";" + "\n");

            List<TestPrototype> tests = source.getAsociatedTests(test);
            
            foreach (TestPrototype item in tests)
            {
                // Null entries are skipped. For non-visual types, only results with a non-empty
                // value are written, in the dictionary's enumeration order, as the type name
                // followed by Key:Value cells.
                if (item != null && item.TestType != TestType.VisualInspection)
                {
                    string str = string.Empty;
                    str += item.TestType.ToString() + ";";

                    foreach (var display in item.Results.Keys)
                    {
                        if (item.Results.ContainsKey(display) && !string.IsNullOrEmpty(item.Results[display])) str += display + ":" + item.Results[display] + ";";
                    }

                    builder.Append(str+"\n");

                }
                else if(item != null)
                {
                    string first = item.Results["Checked"].Replace('\u0001', ';');
                    string second = item.Results["Results"].Replace('\u0001', ';');

                    // The Checked text is appended directly after the type name with no separator
                    // added. The Results text gets its own row.
                    builder.Append(item.TestType.ToString()+first+"\n" + second + "\n");
                }
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Pozwala na wygenerowanie listy wszystkich testów, lub tych danego rodzaju,wpisanych do CVS w formacie dogodnym dla importu
        /// </summary>
        /// <param name="test"></param>
        /// <param name="lang"></param>
        /// <param name="source"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string getTestCVSRepresentation(Test test, MyLang lang, IDataSource source, TestType type)
        {
            System.Text.StringBuilder builder = new StringBuilder();

            builder.Append("TEST_ID;DATE;EVALUATE;TESTER;METER\n");
            builder.Append(test.ID + ";" + test.Date.ToShortDateString() + ";" + test.Evaluate.ToString() + ";" + test.USER + ";" + "\n");

            List<TestPrototype> tests = source.getAsociatedTests(test);

            foreach (TestPrototype item in tests)
            {
                // Passing TestType.Unknown selects every type. This overload never writes BLOB
                // measurements, and VisualInspection ones fall through to the branch below.
                if (item != null && item.TestType != TestType.BLOB && item.TestType != TestType.VisualInspection && (item.TestType == type || type == TestType.Unknown))
                {
                    string str = string.Empty;
                    str += item.TestType.ToString() + ";";

                    foreach (var display in item.Results.Keys)
                    {
                        if (item.Results.ContainsKey(display) && !string.IsNullOrEmpty(item.Results[display])) str += display + ":" + item.Results[display] + ";";
                    }

                    builder.Append(str + "\n");

                }
                else if (item != null && item.TestType != TestType.BLOB && (item.TestType == type || type == TestType.Unknown))
                {
                    string first = item.Results["Checked"].Replace('\u0001', ';');
                    string second = item.Results["Results"].Replace('\u0001', ';');

                    builder.Append(item.TestType.ToString() + first + "\n" + second + "\n");
                }
            }

            return builder.ToString();

        }
    }
}
