/*
 * Writes node and test data from the data providers into an Excel workbook with one worksheet,
 * saved to the given path. All the layouts share one pattern: a running rowIndex walks down the
 * sheet. Helpers such as CreateNodeInfo and CreateTestPrototypeInfo write a block starting at that
 * row and return how many rows they used, and the caller adds that count to rowIndex. Each node's
 * info block comes first, followed by rows for the tests found through its nodeProvider. Most
 * exports log errors, but ExportSearchResult drops them silently and ExportMedicalTest lets them
 * propagate.
 */
using System;
using System.Collections.Generic;
using Model.Obiekty;
using DranelorFetcher.Structures.Base;
using ExcelLibrary.SpreadSheet;
using static DranelorFetcher.Structures.Base.MemoryStructure;

namespace Model.DostawcyDanych
{
    public class ExportToXls
    {
        /// <summary>
        /// Lays out measurement results grouped by test type. For each node it writes the info
        /// block, then the node's tests sorted by type. A row with the type name and a row of
        /// result identifiers are written whenever the type changes. Each test then takes two rows:
        /// one of measured values and one of the strings supplied for that test in the dictionary.
        /// </summary>
        public static void ExportMedicalTest(string path, Dictionary<itemNode, Dictionary<TestMemoryNode, List<string>>> data, MyLang lang)
        {
            Workbook book = new Workbook();
            Worksheet worksheet = new Worksheet("MEST");

            int rowIndex = 0;
            // Starts from a value cast from -1 so that the first test's type normally differs and
            // gets a header. The variable is not reset per node, so a node whose first test has
            // the same type as the previous node's last test gets no new header.
            TestType testType = (TestType)(-1);
            foreach (itemNode node in data.Keys)
            {
                rowIndex += CreateNodeInfo(node, worksheet, rowIndex, lang);
                List<TestMemoryNode> sortedTestList = new List<TestMemoryNode>();
                foreach (TestMemoryNode test in data[node].Keys)
                {
                    sortedTestList.Add(test);
                }
                // Sorting groups tests of the same type so each type's header appears once per
                // node; List.Sort is not stable, so order within a type may change.
                SortList(sortedTestList);
                foreach (TestMemoryNode test in sortedTestList)
                {
                    int colIndex = 0;
                    if (test.TestType != testType)
                    {
                        worksheet.Cells[rowIndex, 0] = new Cell(test.TestType.ToString());
                        testType = test.TestType;
                        rowIndex++;
                        // Header columns come from the first test of each type; later tests of
                        // that type are written in their own key order under these headers.
                        foreach (ResultIdentificator resultIdentificator in test.MeasurementResults.Keys)
                        {
                            worksheet.Cells[rowIndex, colIndex] = new Cell(resultIdentificator.ToString());
                            colIndex++;
                        }
                        rowIndex++;
                    }

                    colIndex = 0;

                    foreach (ResultIdentificator resultIdentificator in test.MeasurementResults.Keys)
                    {
                        worksheet.Cells[rowIndex, colIndex] = new Cell(test.MeasurementResults[resultIdentificator]);
                        // The supplied list is indexed by column position, so it needs at least as
                        // many entries as the test has measurement results. For example, three
                        // results need three strings, or an ArgumentOutOfRangeException is thrown.
                        worksheet.Cells[rowIndex + 1, colIndex] = new Cell(data[node][test][colIndex]);
                        colIndex++;
                    }
                    rowIndex += 2;
                }
            }
            book.Worksheets.Add(worksheet);
            book.Save(path);
        }
        private static void SortList(List<TestMemoryNode> data)
        {
            data.Sort(delegate(TestMemoryNode test1, TestMemoryNode test2) { return test1.TestType.CompareTo(test2.TestType); });
        }

        /// <summary>
        /// Lists only attached files. For each node with a provider it writes the info block, then
        /// one row per BLOB test of each listed test, with file name, type and creation time in
        /// columns 0 to 2.
        /// </summary>
        public static void ExportFiles(string path, Dictionary<itemNode, List<Test>> data, MyLang lang)
        {
            try
            {
                Workbook book = new Workbook();
                Worksheet worksheet = new Worksheet("Export");
                int rowIndex = 0;
                foreach (itemNode node in data.Keys)
                {
                    if (node.nodeProvider == null)
                        continue;

                    IDataSource provider = node.nodeProvider;
                    rowIndex += CreateNodeInfo(node, worksheet, rowIndex, lang);

                    List<Test> testList = data[node];
                    for (int i = 0; i < testList.Count; i++)
                    {
                        List<TestPrototype> tests = provider.getAsociatedTests(testList[i]);
                        tests = GetTestsByType(Settings.TestType.BLOB, tests);
                        foreach (TestPrototype test in tests)
                        {
                            // The cast requires every BLOB test to be a ValueBinary; any other
                            // type throws InvalidCastException, which the catch below logs, and no
                            // file is saved.
                            ValueBinary binTest = (ValueBinary)test;
                            worksheet.Cells[rowIndex, 0] = new Cell(binTest.fileInfo.fileName);
                            worksheet.Cells[rowIndex, 1] = new Cell(binTest.fileInfo.fileType);
                            worksheet.Cells[rowIndex, 2] = new Cell(binTest.fileInfo.creationTime);
                            rowIndex++;
                        }
                    }
                }
                book.Worksheets.Add(worksheet);
                book.Save(path);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Writes one summary row per node under a translated header row: type, name, short name,
        /// last test date from the given source, and added date. A null or empty list writes no
        /// file, and any exception is dropped without logging.
        /// </summary>
        public static void ExportSearchResult(string path, List<itemNode> data, MyLang lang, IDataSource source)
        {
            if (data != null && data.Count > 0)
            {
                try
                {
                    Workbook book = new Workbook();
                    Worksheet worksheet = new Worksheet("MEST");
                    worksheet.Cells[0, 0] = new Cell(lang.ReadString("frmSearch", "node_type", "Type"));
                    worksheet.Cells[0, 1] = new Cell(lang.ReadString("frmSearch", "node_name", "Name"));
                    worksheet.Cells[0, 2] = new Cell(lang.ReadString("frmSearch", "node_id", "ID"));
                    worksheet.Cells[0, 3] = new Cell(lang.ReadString("frmSearch", "last_test_date", "Last test date"));
                    worksheet.Cells[0, 4] = new Cell(lang.ReadString("frmSearch", "node_add_date", "Added date"));
                    int rowIndex = 1;
                    foreach (itemNode node in data)
                    {
                        worksheet.Cells[rowIndex, 0] = new Cell(lang.ReadString("DefaultValues", node.type.ToString(), node.type.ToString()));
                        worksheet.Cells[rowIndex, 1] = new Cell(node.Name);
                        worksheet.Cells[rowIndex, 2] = new Cell(node.ShortName);//ID EQP
                        Test last = source.getLastTestForNode(node);
                        // A node with no test gets "n/a" in the date column.
                        if (last != null)
                            worksheet.Cells[rowIndex, 3] = new Cell(last.Date.ToShortDateString());
                        else
                            worksheet.Cells[rowIndex, 3] = new Cell("n/a");
                        worksheet.Cells[rowIndex, 4] = new Cell(node.getTextValue(itemNode.TREEFILED.TRE_ADD_Date));
                        rowIndex++;
                    }
                    book.Worksheets.Add(worksheet);
                    book.Save(path);

                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Writes the info blocks of all nodes one under another with no separating row; a null or
        /// empty list writes nothing.
        /// </summary>
        public static void ExportItemNodes(string path, List<itemNode> data, MyLang lang)
        {
            if (data != null && data.Count > 0)
            {
                try
                {
                    Workbook book = new Workbook();
                    Worksheet worksheet = new Worksheet("MEST");
                    int rowIndex = 0;
                    foreach (itemNode node in data)
                    {
                        rowIndex += CreateNodeInfo(node, worksheet, rowIndex, lang);
                    }
                    book.Worksheets.Add(worksheet);
                    book.Save(path);

                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Works like ExportAll but skips BLOB tests. It also opens each node's provider if it is
        /// not already open and closes it again after that node, so a provider that was open
        /// beforehand stays open.
        /// </summary>
        public static void ExportTests(string path, Dictionary<itemNode, List<Test>> data, MyLang lang)
        {
            try
            {
                Workbook book = new Workbook();
                Worksheet worksheet = new Worksheet("Export");
                int rowIndex = 0;
                foreach (itemNode node in data.Keys)
                {
                    if (node.nodeProvider == null)
                        continue;

                    IDataSource provider = node.nodeProvider;
                    bool closeSource = false;
                    if (provider.ConnState != System.Data.ConnectionState.Open)
                    {
                        provider.Open();
                        closeSource = true;
                    }

                    rowIndex += CreateNodeInfo(node, worksheet, rowIndex, lang);

                    List<Test> testList = data[node];
                    for (int i = 0; i < testList.Count; i++)
                    {
                        List<TestPrototype> tests = provider.getAsociatedTests(testList[i]);

                        foreach (TestPrototype test in tests)
                        {
                            // BLOB tests are left out here because ExportFiles lists them
                            // separately.
                            if (test.TestType == Settings.TestType.BLOB)
                                continue;
                            rowIndex += CreateTestPrototypeInfo(test, worksheet, rowIndex);

                        }
                    }
                    if (closeSource)
                        provider.Close();
                }
                
                book.Worksheets.Add(worksheet);
                
                book.Save(path);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Writes every test of every node with a provider, including BLOB tests, which
        /// CreateTestPrototypeInfo renders as a single file row. Unlike ExportTests, it does not
        /// open the provider itself.
        /// </summary>
        public static void ExportAll(string path, Dictionary<itemNode, List<Test>> data, MyLang lang)
        {
            try
            {
                Workbook book = new Workbook();
                Worksheet worksheet = new Worksheet("Export");
                int rowIndex = 0;
                foreach (itemNode node in data.Keys)
                {
                    if (node.nodeProvider == null)
                        continue;

                    IDataSource provider = node.nodeProvider;
                    rowIndex += CreateNodeInfo(node, worksheet, rowIndex, lang);

                    List<Test> testList = data[node];
                    for (int i = 0; i < testList.Count; i++)
                    {
                        List<TestPrototype> tests = provider.getAsociatedTests(testList[i]);

                        foreach (TestPrototype test in tests)
                        {
                            rowIndex += CreateTestPrototypeInfo(test, worksheet, rowIndex);
                        }
                    }
                }
                book.Worksheets.Add(worksheet);
                book.Save(path);
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// A BLOB test takes one row with file name, type and creation time. Any other test takes a
        /// row with its type and evaluation, then one name/value row per entry in Results; for
        /// example, three results give 4 rows. Returns the number of rows used.
        /// </summary>
        private static int CreateTestPrototypeInfo(TestPrototype test, Worksheet worksheet, int rowIndex)
        {
            int i = rowIndex;
            if (test.TestType == Settings.TestType.BLOB)
            {
                ValueBinary binTest = (ValueBinary)test;
                worksheet.Cells[i, 0] = new Cell(binTest.fileInfo.fileName);
                worksheet.Cells[i, 1] = new Cell(binTest.fileInfo.fileType);
                worksheet.Cells[i, 2] = new Cell(binTest.fileInfo.creationTime);
                i++;
            }
            else
            {
                worksheet.Cells[i, 0] = new Cell(test.TestType.ToString());
                worksheet.Cells[i, 1] = new Cell(test.Evaluation.ToString());
                i++;
                foreach (string partialElementName in test.Results.Keys)
                {
                    int colIndex = 0;
                    worksheet.Cells[i, colIndex] = new Cell(partialElementName);
                    colIndex++;
                    worksheet.Cells[i, colIndex] = new Cell(test.Results[partialElementName]);
                    colIndex++;
                    i++;
                }
            }
            

            return (i - rowIndex);
        }

        /// <summary>
        /// Zwraca ilo≈õƒá uzupe≈Çnionych wierszy w arkuszu
        /// </summary>
        private static int CreateNodeInfo(itemNode node, Worksheet worksheet, int rowIndex, MyLang lang)
        {
            // Goes through the field enum in declaration order. It writes a label/value row for
            // each field whose value is neither null nor DBNull, except the excluded fields listed
            // in the condition. The label is looked up in the NodeTranslations section under the
            // node type name joined with the field name.
            int i = rowIndex;
            foreach (itemNode.TREEFILED key in (itemNode.TREEFILED[])Enum.GetValues(typeof(itemNode.TREEFILED)))
            {
                {

                    if (node.getValue(key) != null && !(node.getValue(key) is DBNull) && key != itemNode.TREEFILED.TRE_ADD_Date && key != itemNode.TREEFILED.TRE_AUTOMAILER && key != itemNode.TREEFILED.TRE_CODE && key != itemNode.TREEFILED.TRE_CUSTOMERID && key != itemNode.TREEFILED.TRE_ElementType && key != itemNode.TREEFILED.TRE_FOTO && key != itemNode.TREEFILED.TRE_Index && key != itemNode.TREEFILED.TRE_ParentID)
                    {
                        worksheet.Cells[i, 0] = new Cell(lang.ReadString("NodeTranslations", node.type.ToString() + key.ToString(), key.ToString()));
                        worksheet.Cells[i, 1] = new Cell(node.getTextValue(key));
                        i++;
                    }
                    else if (key == itemNode.TREEFILED.TRE_ADD_Date)
                    {
                        // The added date is written even when its value is empty, and it is stored
                        // as a date cell with a format rather than as text.
                        worksheet.Cells[i, 0] = new Cell(lang.ReadString("NodeTranslations", node.type.ToString() + key.ToString(), key.ToString()));
                        worksheet.Cells[i, 1] = new Cell(node.getValue(key), "YYYY\\-MM\\-DD");
                        i++;
                    }

                }
            }
            return i - rowIndex;
        }

        /// <summary>
        /// Returns a new list holding the tests of the given type in their original order; an empty
        /// input gives an empty list.
        /// </summary>
        private static List<TestPrototype> GetTestsByType(Settings.TestType type, List<TestPrototype> testList)
        {
            List<TestPrototype> resultList = new List<TestPrototype>();
            foreach (var test in testList)
            {
                if (test.TestType == type)
                    resultList.Add(test);
            }

            return resultList;
        }
    }
}
