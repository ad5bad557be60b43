/*
 * Prints the report for one device node. It first draws a device-info table. Then, for each test
 * in the supplied dictionary, it may draw a norm line, a visual inspection checklist, a
 * measurements table, a functional test table and a summary table. Print lays these out top to
 * bottom by moving StartPoint.Y down by each printed height and adds those heights to the returned
 * size. Summary tables that do not finish are queued in a list that ResumePrint later continues
 * and prunes. setFont must be called before Print, because Print builds bold cell fonts from the
 * stored font.
 */
using System;
using Model;
using Model.DostawcyDanych;
using Model.Obiekty;
using System.Collections.Generic;
using Controler;
using ETCXmlParser.TestsStructure;
using System.Drawing;

namespace Dranelor.Printing
{
    class PATItemNode:PrintableObject
    {
        /// <summary>
        /// Font for every table built in Print and the base for the bold label cells; it is set
        /// only through setFont.
        /// </summary>
        private System.Drawing.Font font;
        /// <summary>
        /// Device whose fields, contact person and path fill the device-info table.
        /// </summary>
        private itemNode node;
        /// <summary>
        /// Summary tables that did not finish on their page; ResumePrint continues them and removes
        /// the finished ones.
        /// </summary>
        private List<PrintableObject> _notPrintedList = new List<PrintableObject>();
        /// <summary>
        /// Each key is one test run and its value holds that run's individual measurements; Print
        /// emits one block of tables per key, in the dictionary's enumeration order.
        /// </summary>
        Dictionary<Model.Obiekty.Test, List<TestPrototype>> values;
        private Controler.Controler _controler;


        /// <summary>
        /// Only stores the references; nothing is read or printed until Print.
        /// </summary>
        public PATItemNode(Model.Obiekty.itemNode node, Dictionary<Test, List<TestPrototype>> tests, Controler.Controler contr)
        {
            this.node = node;
            values = tests;
            _controler = contr;
        }

        /// <summary>
        /// Retrurn visual test
        /// </summary>
        /// <param name="testList"></param>
        /// <returns></returns>
        private ValueVisualInspection VisualTest(List<TestPrototype> testList)
        {
            // Returns the first visual inspection entry in list order, or null when the list holds
            // none; any later visual entries are ignored.
            foreach (TestPrototype tp in testList)
            {
                // Going through object makes this a runtime cast, so an entry whose actual type is
                // not ValueVisualInspection throws InvalidCastException.
                if (tp.TestType == Model.DostawcyDanych.Settings.TestType.VisualInspection) return (ValueVisualInspection)(object)tp;
            }
            return null;
        }

        #region PrintableObject Members

        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private PrintableObject currentObj = null;
       
        /// <summary>
        /// Prints the whole report in one call. Only the device-info table is gated by a space
        /// check; the later tables are drawn at the running StartPoint with no check here.
        /// </summary>
        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            // Only Height is added to after the device table, so Width stays whatever the device
            // table returned.
            SizeF totalSize = new SizeF();
            // More than 50 units must remain between StartPoint and the bottom margin; e.g.
            // StartPoint.Y 1000 with Bottom 1040 leaves 40, so nothing is drawn.
            if ((MarginBounds.Bottom - StartPoint.Y) > 50)
            {

                // Four-column grid with no headers: columns 0 and 2 hold labels and columns 1 and
                // 3 hold values, so every row pairs two label/value fields.
                PrintableTable nodePropPrint = new PrintableTable(_controler.readString("Printing", "PAT_device", "Device Info"));
                nodePropPrint.BorderStyle = PrintableTable.DrawCellBording.All;
                nodePropPrint.PrintColumnHeaders = false;
                nodePropPrint.PrintHeadersOnResume = false;
                nodePropPrint.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                nodePropPrint.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                nodePropPrint.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                nodePropPrint.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                // Each AddRow refills this with the cells it created, in column order, so indexes
                // 0 and 2 are the label cells made bold below.
                List<PrintableCell> Cells; ;
                nodePropPrint.AddRow(new object[4] { _controler.readString("DefaultValues", "Device", "Device"), node.Name, _controler.readString("DeviceNode", "lblManufacturer", "Manufacturer"), node.getTextValue(itemNode.TREEFILED.TRE_Value6) }, out Cells);

                // Derives a bold copy of the stored font; if setFont was never called the font is
                // null and this throws.
                Cells[0].font=new System.Drawing.Font(font,FontStyle.Bold);
                Cells[2].font=new System.Drawing.Font(font,FontStyle.Bold);
                //нужно проверить не равен ли protection класс null (это значит, что он не указан)
                string t=!String.IsNullOrEmpty(node.getTextValue("PROTECTION_CLASS_INFO"))
                    && !node.getTextValue("PROTECTION_CLASS_INFO").ToLower().Equals("unknown")
                    ? 
                 node.getTextValue("PROTECTION_CLASS_INFO") : string.Empty;
                // The protection class cell is the ProtectionCLass-section text for TRE_Value9,
                // with the raw value as the last argument. It is followed by a space and the
                // PROTECTION_CLASS_INFO text, but only when that text is non-empty and is not
                // "unknown" in any letter case.
                nodePropPrint.AddRow(new object[4] { _controler.readString("DeviceNode", "lblType", "Type"),
                    node.getTextValue(itemNode.TREEFILED.TRE_Value2), _controler.readString("DeviceNode", "lblProtClass", "Protection class"),
                    _controler.readString("ProtectionCLass",node.getTextValue(itemNode.TREEFILED.TRE_Value9),node.getTextValue(itemNode.TREEFILED.TRE_Value9))+" "+t}, out Cells);
                Cells[0].font = new System.Drawing.Font(font, FontStyle.Bold);
                Cells[2].font = new System.Drawing.Font(font, FontStyle.Bold);
                nodePropPrint.AddRow(new object[4] { _controler.readString("DeviceNode", "lblSN", "Serial no."), node.getTextValue(itemNode.TREEFILED.TRE_Value3),
                _controler.readString("DeviceNode", "lblShortName", "Id"), node.getTextValue(itemNode.TREEFILED.TRE_Name)}, out Cells);
                Cells[0].font = new System.Drawing.Font(font, FontStyle.Bold);
                Cells[2].font = new System.Drawing.Font(font, FontStyle.Bold);
                // The last-test row is added only when the controller returns a test; otherwise
                // the table has no such row.
                Test lastTest = _controler.getLastTestForNode(node);
                if (lastTest != null)
                {
                    List<PrintableCell> cellList;
                    // The evaluation text key is "eval" plus the enum's integer value, so a value
                    // of 2 looks up "eval2"; the enum's name is passed as the last argument.
                    nodePropPrint.AddRow(new object[4] { _controler.readString("Printing", "PAT_lastTest", "Last test date"),lastTest.Date.ToShortDateString(),_controler.readString("Printing","LastTestEvalute", "Evaluate"),_controler.readString("Evaluate", "eval"+((int)lastTest.Evaluate).ToString(), lastTest.Evaluate.ToString())  }, out cellList);
                    Eval eval = new Eval();
                    eval.Text = _controler.readString("Evaluate", "eval" + ((int)lastTest.Evaluate).ToString(), lastTest.Evaluate.ToString());
                    eval.Evaluate = lastTest.Evaluate;
                    // Turns the last cell into an Evaluate cell tagged with an Eval that carries
                    // the same text and the raw evaluation value.
                    cellList[cellList.Count - 1].TAG = eval;
                    cellList[cellList.Count-1].ValueType = PrintableTable.ElementType.Evaluate;
                    cellList[0].font = new System.Drawing.Font(font, FontStyle.Bold);
                    cellList[2].font = new System.Drawing.Font(font, FontStyle.Bold);
                }
                 // Name and surname are joined with a space and either part is skipped when empty.
                 // A missing name leaves a leading space before the surname; no person gives an
                 // empty string.
                 ContactPerson person = _controler.asociatedPerson(node);
                 string personString = string.Empty; 
                if (person != null  && !String.IsNullOrEmpty(person.Name))
                {   
                    personString = person.Name;
                }
                
                if (person != null  && !String.IsNullOrEmpty(person.Surrname))
                {
                    personString = personString +" "+ person.Surrname;
                }
                nodePropPrint.AddRow(new object[4] { _controler.readString("Printing", "PAT_Path", "Path"),_controler.GenerateNodePath(node),_controler.readString("Printing","PAT_contactPerson","Contact person"),personString}, out Cells);

                Cells[0].font = new System.Drawing.Font(font, FontStyle.Bold);
                Cells[2].font = new System.Drawing.Font(font, FontStyle.Bold);
                nodePropPrint.AddRow(new object[4] { _controler.readString("DeviceNode", "kryptonLabel3", "Departament"),node.Department,_controler.readString("DeviceNode", "kryptonLabel4", "Cost"),node.Cost}, out Cells);
                Cells[0].font=new System.Drawing.Font(font, FontStyle.Bold);
                Cells[2].font=new System.Drawing.Font(font, FontStyle.Bold);
                
                // The description uses only the first label/value pair; the other two cells are
                // empty strings.
                nodePropPrint.AddRow(new object[4] { _controler.readString("DeviceNode", "lblDescription ", "Description"),node.getTextValue(itemNode.TREEFILED.TRE_Value8),"","" }, out Cells);
                Cells[0].font=new System.Drawing.Font(font, FontStyle.Bold);

                // The font is applied after all rows are added, and the table is then drawn at
                // StartPoint.
                nodePropPrint.setFont(font);
                totalSize = nodePropPrint.Print(g, StartPoint, MarginBounds);
                // From here Finished stays true unless a summary table further down does not
                // finish.
                printingFinished = true;
            }
            else
            {
                // With too little room nothing is drawn, and an empty size is returned with
                // Finished false.
                printingFinished = false;
                return totalSize;
            }

            // PointF is a struct passed by value, so moving it only shifts where the following
            // tables in this call begin.
            StartPoint.Y += totalSize.Height;
           
            // One block per test run; every block is drawn within this single call.
            foreach(Test t in values.Keys)
            {
                List<TestPrototype> testsList = values[t];
                SizeF currentSize = new SizeF();
                 #region norma
                // The norm line appears only when the run has a norm, and its table holds just its
                // title text.
                if(!String.IsNullOrEmpty(t.Norm ))
                {
                PrintableTable normInfo=new PrintableTable(_controler.readString("Printing","NormLabel","The report complies with the")+" "+t.Norm);
                normInfo.setFont(font);
                currentSize = normInfo.Print(g, StartPoint, MarginBounds);

                totalSize.Height += currentSize.Height;
                StartPoint.Y += currentSize.Height;
                }
                #endregion
                // The checklist table is built only when the run contains a visual inspection
                // entry.
                ValueVisualInspection visual =VisualTest(testsList);
               if(visual!=null)
               {
                   PrintableTable visualTable = new PrintableTable(_controler.readString("Printing", "PrintVisual", "Visual inspection"));
                   visualTable.PrintColumnHeaders = false;
                   visualTable.PrintHeadersOnResume = false;
                   visualTable.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
                   visualTable.AddColumn("", PrintableTable.ElementType.Boolean, PrintableTable.Orientation.Horizontal);
                   visualTable.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                   // Both result fields are split on the \x0001 control character into parallel
                   // arrays. Entries from the Checked field become the row text and entries from
                   // the Results field supply the check box value.
                   string[] results=((TestPrototype)visual).Results[ValueVisualInspection.TableField.Checked.ToString()].Split(new char[]{'\x0001'});
                   string[] check=((TestPrototype)visual).Results[ValueVisualInspection.TableField.Results.ToString()].Split(new char[] {'\x0001'});
                   for (int i = 0; i < results.Length;i++)
                   {
                       
                       bool value=false;
                       // A row is added only when its text is non-empty and the paired entry
                       // parses as a bool such as "True". The loop runs over the first array, so
                       // the second must have at least as many entries.
                       if (!string.IsNullOrEmpty(results[i])&&bool.TryParse(check[i],out value)) 
                       {  
                        
                           visualTable.AddRow(new object[]{value,results[i]});
                       }}
                   visualTable.setFont(font);
                   currentSize=visualTable.Print(g,StartPoint,MarginBounds);
                   totalSize.Height+=currentSize.Height;
                   StartPoint.Y+=currentSize.Height;
               
               }

                
                #region tabelaWyników
                // Measurements table whose headers are repeated on resumed pages; its columns are
                // test type, measured value, limit and an Evaluate column.
                PrintableTable table = new PrintableTable(_controler.readString("Printing", "PAT_Measurments", "Measurments"));
                table.AddColumn(_controler.readString("Printing", "Print_TestType", "Test type"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                table.AddColumn( _controler.readString("Printing", "Evalute", "Evalute"),PrintableTable.ElementType.Text,PrintableTable.Orientation.Horizontal);
                table.AddColumn(_controler.readString("Printing", "Print_Limit", "Limit"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                table.AddColumn(_controler.readString("Printing", "Print_Note", "Test evaluate"), PrintableTable.ElementType.Evaluate, PrintableTable.Orientation.Horizontal);
                table.BorderStyle = PrintableTable.DrawCellBording.All;
                table.PrintColumnHeaders = true;
                table.PrintHeadersOnResume = true;
                // Records the functional test to print after the measurements; if several qualify,
                // the last one in list order wins.
                bool functional = false;
                ValueFunctionalTest functionalData=null;
               foreach(TestPrototype tp in testsList)
               {
                // Visual and functional entries get their own tables; every other type becomes one
                // measurement row.
                if(tp.TestType!=Model.DostawcyDanych.Settings.TestType.VisualInspection&&tp.TestType!=Model.DostawcyDanych.Settings.TestType.FunctionalTest)
                {
                    
                     List<PrintableCell> Cells;

                    Eval eval = new Eval();
                    
                        eval.Text = _controler.readString("Evaluate", "eval" + ((int)tp.Evaluation).ToString(), tp.Evaluation.ToString());
                        eval.Evaluate = tp.Evaluation;
                      // A polarized test shows its type name followed by a space and its
                      // polarization tag.
                      string type=tp.TestType.ToString();  
                      if(tp.HasPolarization)
                       {
                        type+=" "+tp.GetPolarizationTag;
                       }
                    table.AddRow(new object[]{type, ValueOperation.ParseToAwesomeValue(tp.mainMeasure),ValueOperation.ParseToAwesomeValue(tp.mainLimit),eval}
                     , out Cells);
                       // The value, limit and evaluation cells are centered; the type column keeps
                       // the default Near alignment.
                       Cells[1].aligment=StringAlignment.Center;
                       Cells[2].aligment=StringAlignment.Center;
                       Cells[3].aligment=StringAlignment.Center;
                }else
                    if(tp.TestType==Model.DostawcyDanych.Settings.TestType.FunctionalTest)
                    {
                        // A functional test is printed only when the integer value of its
                        // Evaluation is not zero.
                        if((int)tp.Evaluation!=0){
                            functional=true;
                            functionalData=(ValueFunctionalTest)(object)tp;
                        }
                    }
               }
                table.setFont(font);
                currentSize = table.Print(g, StartPoint, MarginBounds);
                totalSize.Height += currentSize.Height;
               StartPoint.Y += currentSize.Height;
                if(functional && functionalData!=null)
                {
                    // Reuses the measurement table's column objects so both tables share the same
                    // columns. Each Results key becomes a row holding the key and its value, with
                    // the last two cells left empty.
                    ContinuedTable funtional=new ContinuedTable(_controler.readString("Printing", "PAT_FunctionalTest", "Functional test"), this.font);
                    funtional.BorderStyle = PrintableTable.DrawCellBording.All;
                    List<PrintableColumn> cols = table.Columns;
                    foreach(PrintableColumn pc in cols)
                        funtional.addColumns(pc);
                    foreach(string s in ((TestPrototype)functionalData).Results.Keys)
                    {
                        funtional.addRow(new object[] { s, ((TestPrototype)functionalData).Results[s], string.Empty, string.Empty });
                    }
                    funtional.PrintColumnHeaders = false;
                    funtional.PrintHeadersOnResume = false;
                    currentSize=funtional.Print(g,StartPoint,MarginBounds);
                      totalSize.Height+=currentSize.Height;
                    StartPoint.Y+=currentSize.Height;
                
                } 
                #endregion 
            
                // Four-column summary using the same label/value pairing as the device table.
                PrintableTable Summary = new PrintableTable(_controler.readString("Printing", "Print_Summary", "Summary"),font);
                Summary.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
                Summary.PrintColumnHeaders = false;
                Summary.PrintHeadersOnResume = false;
                Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                // The next test date is the run date plus this many months; e.g. 12 moves it one
                // year on. A missing value gives 0, which is the run date itself, and a
                // non-numeric value makes int.Parse throw.
                object offsetObj= node.getValue(itemNode.TREEFILED.TRE_Value14);
                int offset=0;
                if(offsetObj!=null)offset=int.Parse(offsetObj.ToString());
                Summary.AddRow(new object[] 
                    {_controler.readString("DeviceNode","lblCycle","Offset"),offset.ToString(),_controler.readString("Printing","PAT_NextTest","Next test date"),t.Date.AddMonths(offset).Date.ToShortDateString()});
                // External testers print the tester's name; every other model prints the enum's
                // name.
                Summary.AddRow(new object[] {_controler.readString("Printing","PAT_usedMeter","Tester used"),t.TesterModel==Model.DostawcyDanych.Settings.TesterModel.ExternalTester? t.Tester.Name:t.TesterModel.ToString() ,string.Empty,string.Empty });
                Summary.AddRow(new object[] {_controler.readString("Printing","PAT_Tester","User"),t.USER,string.Empty,string.Empty});
                Summary.AddRow(new object[] { _controler.readString("Printing", "PAT_Date", "Test date"), t.Date.ToShortDateString(), string.Empty, string.Empty });
                List<PrintableCell> cell;
                // The overall result cell becomes an Evaluate cell tagged with the run's
                // evaluation, in the same way as the last-test row.
                Summary.AddRow(new object[] { _controler.readString("Printing", "PAT_EvaluateReport", "Overall result"), _controler.readString("Evaluate", "eval" + ((int)t.Evaluate).ToString(), t.Evaluate.ToString()), string.Empty, string.Empty },out cell);
                cell[1].Content = _controler.readString("Evaluate","eval"+((int)t.Evaluate).ToString(),t.Evaluate.ToString());
                Eval eval1 = new Eval();
                eval1.Evaluate=t.Evaluate;
                eval1.Text = _controler.readString("Evaluate", "eval" + ((int)t.Evaluate).ToString(), t.Evaluate.ToString());
                cell[1].TAG = eval1;
                cell[1].ValueType = PrintableTable.ElementType.Evaluate;
                Summary.Print(g, StartPoint, MarginBounds);
                // Only the summary table's completion is tracked here; an unfinished one is queued
                // for ResumePrint.
                if(!Summary.Finished)
                {
                    printingFinished=false;
                    _notPrintedList.Add(Summary);
                }
            }
            return totalSize;
        }

        /// <summary>
        /// Resumes every queued table at the same StartPoint, sums their heights, and reports
        /// Finished only when all of them have finished.
        /// </summary>
        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF size = new SizeF();
            printingFinished = true;
            foreach (PrintableObject rtf in _notPrintedList)
            {
                size.Height = size.Height + rtf.ResumePrint(g, StartPoint, MarginBounds).Height;
                if (!rtf.Finished) printingFinished = false;
            }
            // Walks backward so that RemoveAt does not shift entries not yet checked; finished
            // tables are dropped so later calls resume only the rest.
            for (int i = _notPrintedList.Count; i > 0; i--)
            {
                if (_notPrintedList[i - 1].Finished)
                {                  
                    _notPrintedList.RemoveAt(i - 1);
                }
            }
            return size;

        }

        /// <summary>
        /// Only stores the font, so it must be called before Print, which builds every table and
        /// bold font from it.
        /// </summary>
        public override void setFont(System.Drawing.Font font)
        {
            this.font = font;
        }
        #endregion
    }
}
