/*
 * Builds a measurement summary table with one row per test run. It has eleven columns with
 * vertical headers, and the last column holds the run's evaluation. Selected measurement results
 * are copied into fixed columns according to their test type. Each run's measurements come from
 * the controller, and a run is added only when at least one of its measurements has a mapped type.
 */
using Model.Obiekty;
using Controler;
using Model.DostawcyDanych;
using ETCXmlParser.TestsStructure;
namespace Dranelor.Printing
{
    class PETable : PrintableTable
    {

        public PETable(Controler.Controler controler,System.Collections.Generic.List<Test> testList)
            : base(controler.readString("Printing", "Measurments", "Measurments"))
        {
            BorderStyle = DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            // The column order fixes the indexes used below: 0 Zs, 1 Zi, 2 Ik, 3 RISO, 4 RCD In, 5
            // RCD Idn, 6 IF ID, 7 IDN ta, 8 IF UB, 9 RLO, 10 evaluation.
            AddColumn(controler.readString("Printing", "ZS", "Zs"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "ZI", "Zi"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "Ik", "Ik"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "RISO", "RISO"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "RCDIn", "RCD In"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "RCDIdn", "RCD Idn"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "IFID", "IF ID"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "IDNta", "IDN ta"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "IFUB", "IF UB"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "RLO", "RLO"), ElementType.Text, Orientation.Vertical);
            AddColumn(controler.readString("Printing", "Evalute", "Evalute"), ElementType.Text, Orientation.Vertical);
            foreach (Test row in testList)
            {
               System.Collections.Generic.List<TestPrototype> tpl= controler.getTests(row);
               // A string[] held as object[], so only strings can be stored in it; every column
               // starts as an empty string.
               object[] rowValues = new string[] { "", "", "", "", "", "", "", "", "", "", "" };
                bool isSomeThing=false;
                // The evaluation goes in the last cell, index 10, as the enum's name without a
                // text lookup.
                rowValues[rowValues.Length - 1] = row.Evaluate.ToString();
                foreach (TestPrototype tp in tpl)
                {
                    // Types without a case leave the row unchanged and do not count toward adding
                    // it; columns 0, 1, 3, 5 and 9 are never written here and stay empty.
                    switch (tp.TestType)
                    { 
                        case Model.DostawcyDanych.Settings.TestType.IDN_UIDN:
                            rowValues[4] = tp.Results[ValueIDN_UIDN.TableField.RE.ToString()];
                            isSomeThing = true;
                            break;
                        case Model.DostawcyDanych.Settings.TestType.IDN_ta:
                            rowValues[7] = tp.Results[ValueIDN_ta.TableField.ta.ToString()];
                            isSomeThing = true;
                            break;
                        case Model.DostawcyDanych.Settings.TestType.IF_UIDN:
                            rowValues[8] = tp.Results[ValueIF_UIDN.TableField.UIDN.ToString()];
                            isSomeThing = true;
                            break;
                        case Model.DostawcyDanych.Settings.TestType.IF_ID:
                            rowValues[6] = tp.Results[ValueIF_ID.TableField.ID.ToString()];
                            isSomeThing = true;
                            break;
                        // ZLPE and ZLN_IK both write index 2, so when a run has both, the one
                        // later in the list is kept.
                        case Model.DostawcyDanych.Settings.TestType.ZLPE:
                            rowValues[2] = tp.Results[ValueZLPE.TableField.ZLPE.ToString()];
                            isSomeThing = true;
                            break;
                        case Model.DostawcyDanych.Settings.TestType.ZLN_IK:
                            rowValues[2] = tp.Results[ValueZLN_IK.TableField.ZLN.ToString()];
                            isSomeThing = true;
                            break;
                    }
                }
                // A run with no mapped measurement is skipped entirely, including its evaluation.
                if(isSomeThing)
                AddRow(rowValues);
            }
        }
    }
}
