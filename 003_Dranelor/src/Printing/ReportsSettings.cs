/*
 * Builds the ordered list of printable pieces (tables, device blocks, page breaks) that make up a
 * test report, appending everything to PrintList. Each public Generate method adds one kind of
 * section: node information, electrical or PAT test results, other tests, attachments,
 * medical-test parameters, or the full electrical installation protocol. The protocol path resets
 * the shared state (SummaryReportTest, TesterList and the two include flags) and then walks the
 * node tree recursively through PrepareTableForElectricalReport, which reads that state while
 * filling one or more result tables. Several methods store the controller passed to them in the
 * controler field, and GenerateMasterData, CustomerInfo and PrepareTableForElectricalReport read
 * that field, so one of those methods must run before them. PrintList must already exist before
 * any method other than GenerateElectricalInstalationProtocol is called, because only that method
 * creates it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Printing = System.Drawing.Printing;
using Drawing2D = System.Drawing.Drawing2D;
using Model.Obiekty;
using ETCXmlParser.TestsStructure;
using static Model.DostawcyDanych.Settings;
using System.Drawing;
using System.Reflection;
using ResultIdentificator = DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator;
using Model;
using System.Text.RegularExpressions;

namespace Dranelor.Printing { 

  /// <summary>
  /// Klasa generująca dokument zgodny z założeniami CE. Pod postacią tablicy kwalifikacyjnej.
  /// </summary>
  class ReportsSettings{

    public enum PrintType{ NormalReport, NodeInfoOnly, ChildNodesInfo }
    /// <summary>
    /// Output of every generator in call order; methods only append to it and none clears it, so
    /// calling two generators on one instance concatenates their sections.
    /// </summary>
    public List<PrintableObject> PrintList { get; set; } // Cała lista drukowanych elementów.
    /// <summary>
    /// Set by GenerateElectricalInstalationProtocol to every TesterModel value except five excluded
    /// ones, then handed to getTestForNode whenever PrepareTableForElectricalReport recurses into a
    /// child.
    /// </summary>
    private List<TesterModel> TesterList; // Kliencki parametr okreslajacy, jakim testem dla danego PM czytamy dane.
    /// <summary>
    /// Reset to null at the start of the protocol, replaced in PrepareTableForElectricalReport as
    /// tests are visited, and read once at the end to fill the protocol summary.
    /// </summary>
    private Test SummaryReportTest; // Test z datą testu natsępnego zdefiniowana w summary.
    /// <summary>
    /// Assigned by most Generate methods; GenerateMasterData, CustomerInfo and
    /// PrepareTableForElectricalReport take no controller argument and depend on it already being
    /// set here.
    /// </summary>
    public Controler.Controler controler;
    /// <summary>
    /// Copied from the protocol arguments; when true, PrepareTableForElectricalReport appends an
    /// attachments table after each test that holds BLOB entries.
    /// </summary>
    private bool IncludeAttachments = false;
    /// <summary>
    /// Copied from the protocol arguments; when true, PrepareTableForElectricalReport emits the
    /// other-tests section for each test without a page break.
    /// </summary>
    private bool IncludeOtherTests = false;

    /// <summary>
    /// Mapa drzew do testów, wykorzystywan w ElectricalInstalationProtocol
    /// </summary>
    public Dictionary<itemNode, List<Test>> NodeTests { get; set; }

   

    /// <summary>
    /// Generuje listę elementów do wydruku na podstawie wybranego drzewa i informacji na temat jego testów.
    /// Wykorzystywana funkcja w opcji "Document type -> Information"
    /// </summary>
    /// <param name="node"> Drzewo w którym znajdują się potrzebne nam informacje do wydruku.</param>
    public void GenerateDeviceInfoReport(itemNode node, Controler.Controler _controler) {
      // Stored on the instance so later calls that use the field, such as
      // PrepareTableForElectricalReport, work with the same controller.
      controler = _controler;
      // Device nodes become a PATItemNode block; every other node type gets a three-column
      // information table.
      switch (node.type) {
        // PAT
        case itemNode.NodeType.Device: {
          // The empty test map means the block is built from the node alone, with no test results
          // attached.
          PATItemNode DeviceNode = new PATItemNode(node, new Dictionary<Test, List<TestPrototype>>(), controler);
          this.PrintList.Add(DeviceNode);
        }
        break;

        default: {
          // The table has no printed headers, so its title is the only caption shown above the
          // node rows.
          PrintableTable table = new PrintableTable(_controler.readString("frmReportViewer", "cbNodeInfo", "Node information"));
          // Three unnamed columns: a label, a short-name slot and the value; the contact and
          // location rows leave the middle slot empty.
          table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
          table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
          table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
          // Headers are switched off both at the start and when the table continues on a new page,
          // and only the outer border is drawn.
          table.PrintColumnHeaders = false;
          table.PrintHeadersOnResume = false;
          table.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
          List<PrintableCell> row;
          // Builds the contact text as name and surname, each followed by a space, so a person
          // with only a name still yields that name plus one space; no person gives an empty
          // string.
          ContactPerson cont = controler.asociatedPerson(node);
          string conPesrn = string.Empty;
          if (cont != null) {
            if (!string.IsNullOrEmpty(cont.Name)) {
              conPesrn += cont.Name + " ";
            }
            if (!string.IsNullOrEmpty(cont.Surrname)) {
              conPesrn += cont.Surrname + " ";
            }
          }

          //dodaj wiersz z kategorią
          table.AddRow(new object[] { _controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()), node.ShortName, node.Name }, out row);
          table.AddRow(new object[] { _controler.readString("CustomerNode", "lblContactPerson", "Contact person"),"", conPesrn }, out row);
          // The third cell holds the node's path as produced by GenerateNodePath.
          table.AddRow(new object[] { _controler.readString("Printing", "PAT_Path", "Localisation"),"", _controler.GenerateNodePath(node) }, out row);

          this.PrintList.Add(table);
        }
        break;
      }
      // lastSize only receives the out value that GetDefaultNodePhoto requires; this method does
      // not read it afterwards.
      long lastSize = 0;
      Image imgTmp = _controler.GetDefaultNodePhoto(node, out lastSize);
      // The photo table is added only when the node has a default photo; it has one image column
      // and borders on every cell.
      if (imgTmp != null) {
        PrintableTable imgHolder = new PrintableTable("Node photo");
        imgHolder.AddColumn("", PrintableTable.ElementType.Image, PrintableTable.Orientation.Horizontal);
        imgHolder.AddRow(new object[] { imgTmp });
        imgHolder.BorderStyle = PrintableTable.DrawCellBording.All;
        this.PrintList.Add(imgHolder);
      }
    }

    /// <summary>
    /// Generuje cześc dokumentu responsywną za informajce o żęczy testowym lub żęczy CUSTOM.
    /// </summary>
    /// <param name="node"> Żęcz, o którym chcemy uzysakć informacje.</param>
    /// <param name="controler"> Wykorzystywany kontroler.</param>
    public void GenerateDeviceNodeLabel(itemNode node, Controler.Controler controler) {
      // Same device block as the Device case of GenerateDeviceInfoReport, without the photo table.
      this.controler = controler;
      PATItemNode DeviceNode = new PATItemNode(node, new Dictionary<Test, List<TestPrototype>>(), controler);
      this.PrintList.Add(DeviceNode);
    }
    /// <summary>
    /// Generuje sekcję dokumentu związaną z metadanymi odrelcznego węzła. 
    /// </summary>
    /// <param name="node"> Węzeł, o którym będą tworzone informacje</param>
    /// <param name="controler"> Wykorzystywany kontroler.</param>
    public void GenerateNodeLabel(itemNode node, Controler.Controler controler, List<PrintableObject> testsList) {
      // Produces the same three-row information table as the non-device branch of
      // GenerateDeviceInfoReport, then appends the caller's ready-made test objects directly after
      // it.
      this.controler = controler;
      PrintableTable table = new PrintableTable("Info");
      table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      table.PrintColumnHeaders = false;
      table.PrintHeadersOnResume = false;
      table.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
      List<PrintableCell> row;
      // Znajdź osobę powiązaną z tym punktem pomiarowym
      ContactPerson cont = controler.asociatedPerson(node);
      string conPesrn = string.Empty;
      if (cont != null) {
        if (!string.IsNullOrEmpty(cont.Name)) {
          conPesrn += cont.Name + " ";
        }
        if (!string.IsNullOrEmpty(cont.Surrname)) {
          conPesrn += cont.Surrname + " ";
        }
      }

      //dodaj wiersz z kategorią
      table.AddRow(new object[] { controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()), node.ShortName, node.Name }, out row);
      table.AddRow(new object[] { controler.readString("CustomerNode", "lblContactPerson", "Contact person"), "", conPesrn },out row);
      table.AddRow(new object[] { controler.readString("Printing", "PAT_Path", "Localisation"), "", controler.GenerateNodePath(node) }, out row);

      // The table is added before the test objects so the node header prints above its results.
      this.PrintList.Add(table);
      // AddRange throws ArgumentNullException when testsList is null, so callers must pass a list,
      // even an empty one.
      this.PrintList.AddRange(testsList);
    }
    /// <summary>
    /// Returns the first VisualInspection prototype in list order, cast to ValueVisualInspection,
    /// or null when the list has none.
    /// </summary>
    private ValueVisualInspection VisualTest(List<TestPrototype> testList) {
      foreach (TestPrototype t in testList) {
        if (t.TestType == TestType.VisualInspection) return (ValueVisualInspection)t;
      }
      return null;
    }
    /// <summary>
    /// Generuje sekcję dokumentu, która zawiera informację na temat badanej jednostki.W zależności od jej typu.
    /// </summary>
    /// <param name="parent">Węzeł, który posłuży jako źródło metadanych</param>
    /// <param name="testList">Wszystkie wykonane badania.</param>
    /// <param name="controler">Wykorzystywany kontroler.</param>
    public void GenerateElecricalInstalation(itemNode parent, List<Test> testList, Controler.Controler controler) {
      // Both branches do the same thing. The PrintableTable method is chosen by name from the node
      // type, e.g. Object calls generatePEObject. A type with no such public instance method
      // throws a MissingMethodException.
      if (parent.type == itemNode.NodeType.Object) {
        // The invoked generatePE method receives the node, the whole test list and the controller,
        // and fills CurrentLabel in place before it is appended.
        PrintableTable CurrentLabel = new PrintableTable();
        Type DynamicType = typeof(PrintableTable);
        DynamicType.InvokeMember("generatePE" + parent.type.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
            null, CurrentLabel, new object[] { parent, testList, controler });
        this.PrintList.Add(CurrentLabel);
      }
      else {
        PrintableTable CurrentLabel = new PrintableTable();
        Type DynamicType = typeof(PrintableTable);
        DynamicType.InvokeMember("generatePE" + parent.type.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
            null, CurrentLabel, new object[] { parent, testList, controler });
        this.PrintList.Add(CurrentLabel);
      }
    }
    /// <summary>
    /// Generuje sekcję dokumentu, która zawiera informację na temat wykonanego badania. 
    /// </summary>
    /// <param name="parent">Węzeł żródło dla metadanych</param>
    /// <param name="test">Test, ktory posłuży jako źrodło wyników.</param>
    /// <param name="controler">Wykorzystywany kontroler.</param>
    public void GenerateElecricalTestsLabel(itemNode parent, Test test, Controler.Controler controler) {
      // getTests expands one Test into its measured prototypes; with no prototypes the method
      // returns without adding anything, whatever the node type.
      List<TestPrototype> result = controler.getTests(test);
      if (result == null || result.Count < 1) return;


      // Every node type other than Customer gets the detailed sections below (norm, visual
      // inspection, measurements, functional test, summary); a Customer node reaches the final
      // else branch.
      if (parent.type != itemNode.NodeType.Customer) {

        // Dodaj informację o norie badania (jeśli istnieje)
        if (!string.IsNullOrEmpty(test.Norm)) {
          // A title-only table used as a heading line; it is added only when the test carries a
          // norm.
          PrintableTable Norm_Table = new PrintableTable(controler.readString("Printing", "NormLabel", "The report complies with the") + " " + test.Norm);
          this.PrintList.Add(Norm_Table);
        }
        // The visual inspection table is built only when the prototypes contain a visual
        // inspection entry.
        ValueVisualInspection visualTest = VisualTest(result);
        if (visualTest != null) {
          PrintableTable tbl = new PrintableTable(controler.readString("Printing", "PrintVisual", "Visual inspection"));
          tbl.PrintColumnHeaders = false;
          tbl.PrintHeadersOnResume = false;
          tbl.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
          // Two columns: a checkbox-style Boolean cell and the item text.
          tbl.AddColumn("", PrintableTable.ElementType.Boolean, PrintableTable.Orientation.Horizontal);
          tbl.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);

          string[] results = visualTest.Results[ValueVisualInspection.TableField.Results.ToString()].Split(new char[] { '\u0001' });
          string[] descs = visualTest.Results[ValueVisualInspection.TableField.Checked.ToString()].Split(new char[] { '\u0001' });
          for (int i = 0; i < results.Length; i++) {
            bool result_Bool = false;
            // spradź typ wartośći
            if (!string.IsNullOrEmpty(results[i]) && bool.TryParse(descs[i], out result_Bool))
            {
              tbl.AddRow(new object[]{ 
                                        result_Bool,
                                         results[i]
                                        });
            }
          }
          // Blank spacer row between the item list and the overall evaluation lines.
          tbl.AddRow(new object[] { " ", " " });

          // The break ensures that only the first visual inspection prototype adds its name row
          // and evaluation row.
          string testName = controler.readString("TestType", "VisualInspection", "Visual test");
          foreach (TestPrototype var in result) {
            if (var.TestType == TestType.VisualInspection) {
              Eval evt = new Eval();
              // The evaluation text is read under the key "eval" plus the numeric value of the
              // Evaluate enum, falling back to the enum name.
              evt.Text = controler.readString("Evaluate", "eval" + (int)var.Evaluation, var.Evaluation.ToString());
              evt.Evaluate = var.Evaluation;
              tbl.AddRow(new object[] { "", testName });
              tbl.AddRow(new object[] { "", evt });
              break;
            }
          }

          this.PrintList.Add(tbl);
        }
        // Measurements table with four headed columns; the last column is of type Evaluate, so its
        // cells carry Eval objects rather than plain text.
        PrintableTable Test1Test = new PrintableTable(controler.readString("Printing", "PAT_Measurments", "Measurments"));
        Test1Test.AddColumn(controler.readString("Printing", "Print_TestType", "Test type"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Test1Test.AddColumn(controler.readString("Printing", "Evalute", "Evalute"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Test1Test.AddColumn(controler.readString("Printing", "Print_Limit", "Limit"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Test1Test.AddColumn(controler.readString("Printing", "Print_Note", "Test evaluate"), PrintableTable.ElementType.Evaluate, PrintableTable.Orientation.Horizontal);
        Test1Test.BorderStyle = PrintableTable.DrawCellBording.All;
        // Headers are printed at the start and again whenever the table continues on a new page.
        Test1Test.PrintColumnHeaders = true;
        Test1Test.PrintHeadersOnResume = true;
        
        // Szukaj testu funkcjonalnego
        bool certainFuntionalTest = false;
        // Holds the last functional test seen that has a non-default evaluation; it drives the
        // separate functional test table below.
        ValueFunctionalTest functionalTest = null;
        
        // Dodaj wyniki wykonanych pomiarów.
        foreach (TestPrototype var in result) {
          
          // Tabelka do podsumowania?
          if (var.TestType != TestType.VisualInspection && var.TestType != TestType.FunctionalTest) {
            Eval evt = new Eval();

            evt.Text = controler.readString("Evaluate", "eval" + (int)var.Evaluation, var.Evaluation.ToString());
            evt.Evaluate = var.Evaluation;

            // The type name is followed by DisplayText with that name removed, so a TestType X
            // with DisplayText "X 10A" gives "X  10A".
            string testTypeDesciption = var.TestType.ToString() + " " + var.DisplayText.Replace(var.TestType.ToString(),"");
            // Polarized tests get their polarization tag appended so that the two polarities show
            // up as separate, distinguishable rows.
            if (var.HasPolarization) {
              testTypeDesciption += " " + var.GetPolarizationTag;
            }

            List<PrintableCell> row;
            Test1Test.AddRow(new object[] { 
                                          testTypeDesciption,
                                          ValueOperation.ParseToAwesomeValue(var.mainMeasure).Replace("NaN",""),
                                          ValueOperation.ParseToAwesomeValue(var.mainLimit).Replace("NaN",""),
                                          evt
                            },out row);
            // Value, limit and evaluation cells are centered; the description cell keeps the
            // table's default alignment.
            row[1].aligment = StringAlignment.Center;
            row[2].aligment = StringAlignment.Center;
            row[3].aligment = StringAlignment.Center;
          }
          else
          //Tabelka dl atestu funkcjonalnego?
          if (var.TestType == TestType.FunctionalTest ) {
            // Functional tests left at the default evaluation are ignored; when several qualify,
            // the later one in the list replaces the earlier.
            if (var.Evaluation != default(Evaluate)) {
              certainFuntionalTest = true;
              functionalTest = (ValueFunctionalTest)var;
              // usuń puste wartości.
              List<string> toRemove = new List<string>();
              foreach (string key in functionalTest.Results.Keys) {
                if (string.IsNullOrEmpty(functionalTest.Results[key])) {
                  toRemove.Add(key);
                }
              }
              foreach (string key in toRemove) {
                functionalTest.Results.Remove(key);
              }
            }
          }

        }
        
        // Dodaj sekcję pomiarową
        this.PrintList.Add(Test1Test);
        

        // The functional test table is printed only when a qualifying functional test was found.
        if (certainFuntionalTest && functionalTest != null) {
          // A ContinuedTable in Arial 10 that reuses the measurement table's column objects, so
          // both tables share headings and layout; its own headers are then switched off.
          ContinuedTable functionalTestTable = new ContinuedTable(controler.readString("Printing", "PAT_FunctionalTest", "Functional test"), new System.Drawing.Font("Arial", 10));
          functionalTestTable.BorderStyle = PrintableTable.DrawCellBording.All;
          List<PrintableColumn> cols = Test1Test.Columns;
          foreach (PrintableColumn col in cols) functionalTestTable.addColumns(col);
          foreach (string key in functionalTest.Results.Keys) {
            double dVal_Tmp = 0;
            // specjalny przypadek z PF w wynikach
            if (key == "PF" && double.TryParse(functionalTest.Results[key], out dVal_Tmp)) {
              functionalTestTable.addRow(new object[]{
                        key,
                        dVal_Tmp.ToString("N"),
                        string.Empty,
                        string.Empty
                      });
            }
            else {
              // Values that start with "U" and contain 'V' lose their "U " prefix, so "U 230V"
              // becomes "230V" before formatting.
              string val = functionalTest.Results[key];
              if (val.StartsWith("U") && val.Contains('V')) {
                val = val.Replace("U ", "");
              }
              // After formatting, "E" is lowered to "e" and "NaN" is removed from the printed
              // value.
              functionalTestTable.addRow(new object[]{
                        key,
                        ValueOperation.ParseToAwesomeValue(val).Replace("E","e").Replace("NaN",""),
                        string.Empty,
                        string.Empty
                      });
            
            }
          }
          functionalTestTable.PrintColumnHeaders = false;
          functionalTestTable.PrintHeadersOnResume = false;
          this.PrintList.Add(functionalTestTable);
        }

        // Four-column borderless-header summary: label, value, a second label or value, and a
        // spare column.
        PrintableTable Summary = new PrintableTable(controler.readString("Printing", "Print_Summary", "Summary"));
        Summary.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
        Summary.PrintColumnHeaders = false;
        Summary.PrintHeadersOnResume = false;
        Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        // Wartość offstetu z PM
        object valueOffset_Tmp = parent.getValue(itemNode.TREEFILED.TRE_Value14);
        int monthOffset_Tmp = 0;
        if (valueOffset_Tmp != null) monthOffset_Tmp = int.Parse(valueOffset_Tmp.ToString());

        // Wiersz
        Summary.AddRow(
         new object[] { 
                        controler.readString("DeviceNode", "lblCycle", "Offset"),
                        monthOffset_Tmp.ToString(),
                        controler.readString("Printing", "PAT_NextTest", "Next test date"),
                        test.Date.AddMonths(monthOffset_Tmp).Date.ToShortDateString() }
          );

        // The tester's name is shown when one is set, otherwise the TesterModel enum name; the
        // serial number column gets an "SN:" prefix or stays empty.
        Summary.AddRow(
         new object[] { 
                        controler.readString("Printing", "PAT_usedMeter", "Tester used"),
                        test.Tester != null && !string.IsNullOrEmpty(test.Tester.Name) && test.Tester.Name != "" ? test.Tester.Name : test.TesterModel.ToString(),
                        (test.Tester != null && test.Tester.SerialNumber != null ? "SN:" + test.Tester.SerialNumber : string.Empty),
                        string.Empty }
          ); 
        
        Summary.AddRow(
       new object[] { 
                        controler.readString("Printing", "PAT_Date", "Test date"),
                        test.Date.ToShortDateString(),
                        string.Empty,
                        string.Empty }
        );
        List<PrintableCell> cc;
        // Overall result row; after it is added, its second cell is converted into an Evaluate
        // cell so it is drawn as an evaluation rather than plain text.
        Summary.AddRow(new object[] { 
                        controler.readString("Printing", "PAT_EvaluateReport", "Overall result"),
                        controler.readString("Evaluate", "eval" + (int)test.Evaluate, test.Evaluate.ToString()),
                        string.Empty,
                        string.Empty},out cc);
        // Content, the Eval TAG and the ValueType are all set together, because an Evaluate cell
        // carries its localized text in Content and its evaluation in the TAG.
        cc[1].Content = controler.readString("Evaluate", "eval" + (int)test.Evaluate, test.Evaluate.ToString());
        Eval TMP = new Eval();
        TMP.Evaluate = test.Evaluate;
        TMP.Text = controler.readString("Evaluate", "eval" + (int)test.Evaluate, test.Evaluate.ToString());
        cc[1].TAG = TMP;
        cc[1].ValueType = PrintableTable.ElementType.Evaluate;
        

        // The signature cell shows the logged-in user's image when there is one, otherwise a
        // dotted line for a handwritten signature.
        object userImage = controler.USER != null && controler.USER.HasImage ? controler.USER.Image : null;
        if (userImage == null) {
          userImage = "..........................................";
        }
        Summary.AddRow(
       new object[] { 
                        controler.readString("Printing", "PAT_Tester", "User"),
                        test.USER, 
                        userImage,
                        string.Empty }
        );

        // The summary closes this node's section, and the page break makes the next report start
        // on a new page.
        this.PrintList.Add(Summary);
        this.PrintList.Add(new PageBreaker());
      }else if(parent.type == itemNode.NodeType.Object){
        List<Test> tmp = new List<Test>();
        tmp.Add(test);
        PrintableTable generateBuilding = new PrintableTable();
        Type DynamicType = typeof(PrintableTable);
        DynamicType.InvokeMember("generatePE" + parent.type.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
            null, generateBuilding, new object[] { parent, tmp, controler });
        this.PrintList.Add(generateBuilding);
        List<itemNode> nodes = controler.getAllNonDevice(parent);
        for (int p = 0; p < nodes.Count; p++) {
          Test test_2Test = controler.getLastTestForNode(nodes[p]);
          if (test_2Test == null) continue;
          tmp = new List<Test>();
          tmp.Add(test_2Test);
          generateBuilding = new PrintableTable();
          DynamicType = typeof(PrintableTable);
          DynamicType.InvokeMember("generatePE" + nodes[p].type.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
              null, generateBuilding, new object[] { nodes[p], tmp, controler });
          this.PrintList.Add(generateBuilding);
        }
        this.PrintList.Add(new PageBreaker());
      }
      else
      {
        // The single test is wrapped in a list because the generatePE methods take a test list;
        // the method name is built from the node type, for example Customer gives
        // generatePECustomer.
        List<Test> tmp = new List<Test>();
        tmp.Add(test);
        PrintableTable CurrentLabel = new PrintableTable();
        Type DynamicType = typeof(PrintableTable);
        DynamicType.InvokeMember("generatePE" + parent.type.ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod,
            null, CurrentLabel, new object[] { parent, tmp, controler });
        this.PrintList.Add(CurrentLabel);
        this.PrintList.Add(new PageBreaker());
      }

    }
    /// <summary>
    /// Generuje sekcję dokumentu, która zawiera informację o wykonanych testach dodatkowych.
    /// </summary>
    /// <param name="parent">Węzeł źródło dla metadancyh</param>
    /// <param name="CurrentTest">Test, ktory posłuży, jako źrodło dla wyników.</param>
    /// <param name="controler">Wykorzystywany kontroler.</param>
    public void GenerateOtherTestsLabel(itemNode parent, Test CurrentTest, Controler.Controler controler) {
      // Convenience overload that always appends a page break after the other-tests tables.
      GenerateOtherTestsLabel(parent, CurrentTest, controler, true);
    }
    /// <summary>
    /// Generuje sekcję dokumentu, która zawiera informację o wykonanych testach dodatkowych.
    /// </summary>
    /// <param name="parent">Węzeł źródło dla metadancyh</param>
    /// <param name="CurrentTest">Test, ktory posłuży, jako źrodło dla wyników.</param>
    /// <param name="controler">Wykorzystywany kontroler.</param>
    public void GenerateOtherTestsLabel(itemNode parent, Test CurrentTest, Controler.Controler controler, bool addBreak) {
      // Fetches the additional tests linked to this node and test; with none, the method returns
      // without adding anything, not even the page break.
      List<OtherTest> result = controler.GetOtherTestsForNode(parent, CurrentTest);
      if (result == null || result.Count < 1) return;
      for (int i = 0; i < result.Count; i++) {
        OtherTest other_Tmp = result[i];
        // Title format: test name, short date and the recalculated evaluation, separated by " | ".
        PrintableTable table = new PrintableTable(other_Tmp.Name + " | " + other_Tmp.Date.ToShortDateString() + " | " + other_Tmp.RecalculateEvaluate().ToString());
        table.AddColumn(controler.readString("frmInspectorWindow", "lblInspectorName", "Name"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn(controler.readString("frmDfPlusResultsView", "TAB_VALUE", "Value"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn("Limit", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn(controler.readString("Printing", "Evalute", "Evalute"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.PrintColumnHeaders = true;
        table.PrintHeadersOnResume = true;
        table.PrintTableDescription = true;

        // One row per sub-test holding its name, its stored value, its limit and its evaluation.
        for (int p = 0; p < other_Tmp.TestList.Count; p++) {
          List<PrintableCell> row;
          OtherSubTest test_Tmp = other_Tmp.TestList[p];
          Eval ev = new Eval();
          ev.Evaluate = test_Tmp.TryGetEvaluate();
          table.AddRow(new object[] { 
                       test_Tmp.Name,
                       test_Tmp.GetValue(OtherSubTest.TreeField.MyST_Value),
                       test_Tmp.GetValue(OtherSubTest.TreeField.MyST_Limit),
                       ev.Evaluate},out row);
          // The last cell is converted into an Evaluate cell: Content gets the localized
          // evaluation text and TAG gets the Eval object.
          PrintableCell actual = row[row.Count -1];
          actual.ValueType = PrintableTable.ElementType.Evaluate;
          ev.Text = "PASS";
          actual.Content = controler.readString("Evaluate", "eval" + (int)ev.Evaluate, ev.Evaluate.ToString());
          actual.TAG = ev;
        }
        PrintList.Add(table);

      }
      // Callers that embed these tables inside a larger protocol pass false so that no page break
      // splits the protocol.
      if(addBreak)
        PrintList.Add(new PageBreaker()); // Spacja pomiędzy raportami.
    }


    /// <summary>
    /// Returns null for a null or empty input; otherwise returns the BLOB prototypes cast to
    /// ValueBinary, which may be an empty list.
    /// </summary>
    private List<ValueBinary> DocsDetected(List<TestPrototype> subTest) {
      if (subTest == null || subTest.Count < 1) return null;
      List<ValueBinary> ret = new List<ValueBinary>();
      foreach (TestPrototype b in subTest) { if(b.TestType == TestType.BLOB) ret.Add((ValueBinary)b); }
      return ret;

    }

    /// <summary>
    /// Generuje sekcję dokumentu, która zawiera informację na temat załączników znajdujących się w teście XE.
    /// </summary>
    /// <param name="parent">Węzeł żródło dla metadancyh</param>
    /// <param name="test">Test, ktory posłuży, jako źrodło dla wyników.</param>
    /// <param name="controler">Wykorzystywany kontroler.</param>
    public void GenerateAttachmentsLabel(itemNode parent, Test test, Controler.Controler controler) {
      // Nothing is printed, including the device header, unless the test contains at least one
      // BLOB attachment.
      List<ValueBinary> docs = DocsDetected(controler.getTests(test));
      if (docs != null && docs.Count > 0) {
        // For device nodes, a device block is added first so the attachment list appears under the
        // device it belongs to.
        if (parent.type == itemNode.NodeType.Device) {
          GenerateDeviceNodeLabel(parent, controler);
        }
        PrintableTable table = new PrintableTable(controler.readString("Printing", "Attachmnets", "Attachmnets"));
        table.AddColumn(controler.readString("Printing", "AttachmnetsName", "File name"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn(controler.readString("Printing", "AttachmnetsType", "Type"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn(controler.readString("Printing", "AttachmnetsDate", "Creation time"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.PrintColumnHeaders = true;
        table.PrintHeadersOnResume = true;
        table.PrintTableDescription = true;

        // One row per attachment: file name, file type and creation date in short date format.
        foreach (ValueBinary name in docs) {
          table.AddRow(new object[]{name.fileInfo.fileName,
                                    name.fileInfo.fileType,
                                    name.fileInfo.creationTime.ToShortDateString()});
        }
        PrintList.Add(table);
        PrintList.Add(new PageBreaker()); // Spacja pomiędzy raportami.
      }

    }

    /// <summary>
    /// Tworzy tabelkę z wynikami od SIGMA dla zdefiniowanego testu.
    /// </summary>
    public void GenerateDfPlusLabel(itemNode parent, Test test, Controler.Controler controler) {

      // Each medical test result becomes a parameter table followed by a title-only evaluation
      // line; one signature table and one page break then close the whole test.
      List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> DFResults = controler.DFResultsForTest(test);
      if (DFResults == null || DFResults.Count < 1) return;

      foreach (Model.Obiekty.TestsStructure.DFPlus.MedicalTest result in DFResults) {
        // The table title is read under the result's TestType name, with that name as fallback.
        PrintableTable testPrint = new PrintableTable(controler.readString("Printing", result.Result.TestType.ToString(), result.Result.TestType.ToString()));
        testPrint.AddColumn(controler.readString("Printing", "DfParams", "Parameter name"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
        testPrint.AddColumn(controler.readString("Printing", "DfValues", "Value"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
        testPrint.AddColumn(controler.readString("Printing", "DFSet", "DUT Settings"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
        testPrint.AddColumn(controler.readString("Printing", "DFDifferences", "Differences"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
        testPrint.PrintColumnHeaders = true;
        testPrint.PrintHeadersOnResume = true;
        testPrint.PrintTableDescription = true;
        testPrint.BorderStyle = PrintableTable.DrawCellBording.All;

        // Row per result identifier: the name without the "TestType_" prefix (so "X_Current" under
        // type X gives "Current"), the measured value, the configured DUT setting and their
        // percentage difference.
        foreach (ResultIdentificator Res in result.ResultsValues.Keys) {
          testPrint.AddRow(new object[]{
            Res.ToString().Replace(result.Result.TestType.ToString()+"_",""),
            result.ResultsValues[Res],
            result.GetDescriptionForField(Res),
            CalculateDifferences(result.ResultsValues[Res], result.GetDescriptionForField(Res))
            });
        }

        PrintList.Add(testPrint);
        // A table with only a title, used to print the overall evaluation as a caption line under
        // the parameter table.
        PrintableTable tblSummary = new PrintableTable(controler.readString("Printing", "PAT_EvaluateReport", "Overall evaluate") + " " + controler.readString("Evaluate", "eval" + ((int)result.Evaluation).ToString(), result.Evaluation.ToString()));
        tblSummary.PrintColumnHeaders = true;
        tblSummary.PrintHeadersOnResume = true;
        tblSummary.PrintTableDescription = true;
        tblSummary.BorderStyle = PrintableTable.DrawCellBording.All;
        PrintList.Add(tblSummary);

      }

      // Added once after all results, so a test with several medical results still gets a single
      // signature block.
      PrintList.Add(GenerateTestDdescriptonWithSignatureTable(test, controler));
      PrintList.Add(new PageBreaker());

    }
    /// <summary>
    /// Orzysakiwana przy gen. raportow SIGMA
    /// </summary>
    private PrintableObject GenerateTestDdescriptonWithSignatureTable(Test test, Controler.Controler controler) {

      // Two-column table without headers or description; each row pairs a label with a value.
      PrintableTable table = new PrintableTable(controler.readString("Printing", "SignatureTable", "Summary"));
      table.PrintColumnHeaders = false;
      table.PrintHeadersOnResume = false;
      table.PrintTableDescription = false;
      table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
      table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal, StringAlignment.Near);
      List<PrintableCell> rowRef;


      itemNode nodeTemp = null;
      // The node owning the test is looked up by treID to read its retest interval from
      // TRE_Value14.
      nodeTemp = controler.getNodeById(test.treID);
      object valueOffset_Tmp = nodeTemp.getValue(itemNode.TREEFILED.TRE_Value14);

      if (test != null) {
        int monthOffset_Tmp = 0;
        if (valueOffset_Tmp != null) monthOffset_Tmp = int.Parse(valueOffset_Tmp.ToString());

        // The first row pairs the test date with its evaluation; the second cell becomes an
        // Evaluate cell whose Eval TAG carries the raw enum name as its text.
        table.AddRow(new object[]{  test.Date.ToShortDateString(), test.Evaluate.ToString()}, out rowRef);
        rowRef[1].ValueType = PrintableTable.ElementType.Evaluate;
        rowRef[1].TAG = new Eval(){  Evaluate = test.Evaluate,
                                      Text = test.Evaluate.ToString()};

        // Offset in months, and the next test date computed as the test date plus that offset; a
        // missing offset counts as 0.
        table.AddRow(new object[]{  controler.readString("DeviceNode", "lblCycle", "Offset"), 
                                    monthOffset_Tmp.ToString()});


        table.AddRow(new object[]{  controler.readString("Printing", "PAT_NextTest",   "Next test date"), 
                                    test.Date.AddMonths(monthOffset_Tmp).Date.ToShortDateString()});
        table.AddRow(new object[]{  controler.readString("Printing", "Tester",   "Test device"), 
                                  test.TesterModel.ToString() }, out rowRef);

        // The serial number falls back to "n/a" when no tester is set or its serial number is
        // empty.
        string serialNo = test != null && test.Tester != null && !string.IsNullOrEmpty(test.Tester.SerialNumber) ? test.Tester.SerialNumber : "n/a";

        table.AddRow(new object[] { controler.readString("Printing", "TesterSn", "Serial no."), serialNo}, out rowRef);
      }

      // The inspector row is included only when a current inspector with a non-empty name exists.
      if (controler.CurrentInspector != null && !string.IsNullOrEmpty(controler.CurrentInspector.Name)) {
        table.AddRow(new object[]{controler.readString("Printing", "Inspector",   "Inspector"),
                                controler.CurrentInspector.Name},out rowRef);
      }



      // Uses the user's image when available, otherwise a dotted line left for a handwritten
      // signature.
      object userImage = controler.USER != null && controler.USER.HasImage ? controler.USER.Image : null;
      if (userImage == null) {
        userImage = ".............................................";
      }
      table.AddRow(new object[]{
                                controler.readString("Printing", "Signature",   "Signature"),
                                userImage}, out rowRef);

      return table;


    }
    /// <summary>
    /// Metoda porównuje 2 wartości.
    /// </summary>
    /// <param name="TesterVal">Wartość pobrana z testera</param>
    /// <param name="SettingsVal">Wartośc ustawiona w ETC</param>
    /// <returns>Wartośc w postaci procentowej poznicy.</returns>
    private string CalculateDifferences(string TesterVal, string SettingsVal) {
      // Any exception, such as a null input reaching Replace, is caught and produces an empty cell
      // instead of aborting the report.
      try {
        string ret = string.Empty;
        // Both ',' and '.' are mapped to the current culture's separator, so "10.5" and "10,5"
        // parse the same way under any culture.
        TesterVal = TesterVal.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
        SettingsVal = SettingsVal.Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
        // Everything except digits, '.' and ',' is stripped, so units and signs vanish; "-10.5 mA"
        // compares as 10.5.
        Regex rgx = new Regex("[^0-9.,]");
        TesterVal = rgx.Replace(TesterVal, "");
        SettingsVal = rgx.Replace(SettingsVal, "");
        double tTmp = 0, sTmp = 0;
        // If either value fails to parse, the result stays empty and the cell prints blank.
        if (double.TryParse(TesterVal, out tTmp) && double.TryParse(SettingsVal, out sTmp)) {
          // The larger value is divided by the smaller, so the ratio is at least 1 for positive
          // inputs; 10.5 against 10 gives 1.05, and after subtracting 1 that is 0.05, printed as
          // "5.0%".
          double res = tTmp >= sTmp ? tTmp / sTmp : sTmp / tTmp;
          // Equal values give a ratio of exactly 1, which takes the else branch and becomes 0,
          // printed as "0.0%"; a zero divisor yields infinity or NaN rather than an exception.
          if (res > 1) {
            res--;
          } else {
            res = 1 - res;
          }
          ret = string.Format("{0:0.0%}", res);
        }

        return ret;
      }
      catch (Exception) {
        return string.Empty;
      }
    }

    #region // Nowy raport dla elektryki
    /// <summary>
    /// Generuje fragment dokumentu, który sianowi sumaryczne okienko z danymi, które nadajesię do późniejszej zmiany.
    /// </summary>
    public void GenerateMasterData() {

      // Reads the controler field, so it must run after a method that assigned it; the headings
      // come from the Printing section with empty fallbacks.
      PrintableTable Summary = new PrintableTable(controler.readString("Printing", "MasterData", ""));
      Summary.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
      // Four columns: customer heading, customer text, registration heading, registration text;
      // the last column uses vertical orientation.
      Summary.AddColumn(controler.readString("Printing", "customer", ""),
                        PrintableTable.ElementType.Text,
                        PrintableTable.Orientation.Horizontal);
      Summary.AddColumn("",
                        PrintableTable.ElementType.Text,
                        PrintableTable.Orientation.Horizontal);

      Summary.AddColumn(controler.readString("Printing", "regUserValue", ""),
                        PrintableTable.ElementType.Text,
                        PrintableTable.Orientation.Horizontal);


      Summary.AddColumn("",
                        PrintableTable.ElementType.Text,
                        PrintableTable.Orientation.Vertical);
      // Headers print once at the top and are not repeated if the table continues on another page.
      Summary.PrintColumnHeaders = true;
      Summary.PrintHeadersOnResume = false;

      // A single row; the first and third cells are empty because the headings already label the
      // two text blocks.
      Summary.AddRow(new object[]{
                                   "",CustomerInfo(),
                                   "",Registration.GetFullInfo()
                                  }
                    );

      this.PrintList.Add(Summary);
    }

    /// <summary>
    /// Builds the customer block from the current customer's name and fields Value1 to Value5, one
    /// line each, skipping absent fields and prefixing Value4 with a telephone symbol.
    /// </summary>
    private string CustomerInfo() {

      System.Text.StringBuilder ret = new StringBuilder();
      itemNode customer = controler.CurrentCustomer;

      ret.Append(customer.Name + "\n");
      ret.Append(customer.getValue(itemNode.TREEFILED.TRE_Value1).ToString() + "\n|");
      if (customer.getValue(itemNode.TREEFILED.TRE_Value1) != null) { ret.Append(customer.getValue(itemNode.TREEFILED.TRE_Value1).ToString() + "\n"); }
      if (customer.getValue(itemNode.TREEFILED.TRE_Value2) != null) { ret.Append(customer.getValue(itemNode.TREEFILED.TRE_Value2).ToString() + "\n"); }
      if (customer.getValue(itemNode.TREEFILED.TRE_Value3) != null) { ret.Append(customer.getValue(itemNode.TREEFILED.TRE_Value3).ToString() + "\n"); }
      if (customer.getValue(itemNode.TREEFILED.TRE_Value4) != null) { ret.Append("☎ " + customer.getValue(itemNode.TREEFILED.TRE_Value4).ToString() + "\n"); }
      if (customer.getValue(itemNode.TREEFILED.TRE_Value5) != null) { ret.Append(customer.getValue(itemNode.TREEFILED.TRE_Value5).ToString() + "\n"); }
      // Trailing newlines are trimmed by walking back from the end and cutting at each '\n' until
      // another character appears, so "A\nB\n\n" becomes "A\nB".
      string ret_tmp = ret.ToString();
      char[] TMP = ret_tmp.ToCharArray();
      for (int i = TMP.Length - 1; i >= 0; i--) {
        if (TMP[i] == '\n') ret_tmp = ret_tmp.Remove(i);
        else break;
      }
      return ret_tmp;
    }

    /// <summary>
    /// Metoda zamienia informacje o node'zie na elementy, które mogą być przedstawione w tabeli
    /// </summary>
    /// <param name="node">Węzeł, o którym chcemy posiadać informacje.</param>
    /// <param name="testList">Testy wykonane dla węzła</param>
    /// <param name="from">Poczatek badań o którym chcemy mieć informację</param>
    /// <param name="to">Koniec badań</param>
    /// <param name="table">Tabelka, do której dopisujemy wiersze; gdy null, tworzona jest nowa</param>
    private void PrepareTableForElectricalReport(itemNode node, List<Test> testList, DateTime from, DateTime to, PrintableTable table) {
      // Recursive worker of the protocol: it writes this node's tests into a results table, then
      // visits the children, passing either the same table or null so that a child starts a new
      // table.
      bool added = false;
      // A null table means this node starts its own section: a new table titled with the node is
      // created and added to PrintList at once.
      if (table == null) {
        // Title format: localized type, ": ", Name, " | ", ShortName; a measuring point that has
        // Value5 also gets its localization appended.
        string masterDescription = controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()) + ": " + node.getTextValue(itemNode.TREEFILED.TRE_Name) + " | " + node.getTextValue(itemNode.TREEFILED.TRE_ShortName);
        if (node.type == itemNode.NodeType.Mesuring_Point && node.getValue(itemNode.TREEFILED.TRE_Value5) != null) {
          masterDescription += " | " + controler.readString("Printing", "MesPointLocalization", "Localization") + ": " + node.getTextValue(itemNode.TREEFILED.TRE_Value5);
        }
        table = new PrintableTable(masterDescription);
        table.AddColumn(controler.readString("Printing", "MesPoint", "Measuring point"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        table.AddColumn(controler.readString("Printing", "MesPointLocalization", "Localization"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
        // The third column holds a nested PrintableTable per test rather than text.
        table.AddColumn(controler.readString("Printing", "Results", "Results"), PrintableTable.ElementType.PrintableObject, PrintableTable.Orientation.Horizontal);
        table.PrintColumnHeaders = true;
        table.PrintHeadersOnResume = true;
        table.BorderPen = Pens.Black;
        this.PrintList.Add(table);
        added = true;
      } else {
        added = true;
      }

      if (testList != null && testList.Count > 0) {
        string path = controler.GenerateNodePath(node);
        bool pathAdded = false;
        foreach (Test tmp in testList) {
          // Szukana karta max
          if (this.SummaryReportTest == null) {
            this.SummaryReportTest = tmp;
          }
          // Im późniejszy, tym brzdziej uprzywilejowany
          if (this.SummaryReportTest.Date < tmp.Date || tmp.Evaluate == Evaluate.SKIP) {
            this.SummaryReportTest = tmp;
          }




          // Tests without prototypes produce no row at all, though they can still update
          // SummaryReportTest above.
          List<TestPrototype> contents = controler.getTests(tmp);
          if (contents != null && contents.Count > 0) {
            List<PrintableCell> prc = null;
            // Only the first test with content shows the node name and path; later tests of the
            // same node get empty first cells so they read as a continuation.
            if (!pathAdded) {
              table.AddRow(new object[] { 
                        node.getTextValue(itemNode.TREEFILED.TRE_Name) + " | " + node.getTextValue(itemNode.TREEFILED.TRE_ShortName),
                        path,
                        "" }, out prc);
              pathAdded = true;
            } else {
              table.AddRow(new object[] { "", "", "" }, out prc);
            }
            // The last cell is typed as PrintableObject so it can hold the nested test table
            // assigned below.
            prc[prc.Count - 1].ValueType = PrintableTable.ElementType.PrintableObject;
            int rest = contents.Count;
            // The nested table's title is "Test <short date> : <evaluation> | <norm>", followed by
            // the tester model and serial number when a serial number is present.
            string TMP_TestDescription = "Test " + tmp.Date.ToShortDateString() + " : " + tmp.Evaluate.ToString() + " | " + (string.IsNullOrEmpty(tmp.Norm) ? "" : tmp.Norm) ?? "";
            if (tmp.Tester != null && tmp.Tester.SerialNumber != null) {
              TMP_TestDescription += " " + tmp.Tester.Model.ToString() + " SN: " + tmp.Tester.SerialNumber;
            }
            // Borderless two-column nested table at minimal width; each result key and its value
            // form one row.
            PrintableTable sub = new PrintableTable(TMP_TestDescription);
            sub.UseMinimalWidth = true;
            sub.BorderPen = Pens.Black;
            sub.BorderStyle = PrintableTable.DrawCellBording.None;
            sub.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            sub.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            prc[prc.Count - 1].Content = sub;
            sub.PrintHeadersOnResume = true;
            sub.PrintTableDescription = true;
            sub.PrintTableDescription = true;
            // rest counts the prototypes not yet read and p is the read position; each prototype
            // consumed lowers rest by one, so the while loop ends once all have been read.
            int p = 0;
            const int cols = 2;
            while (rest > 0) {
              object[] currRow = new object[cols];
              for (int i = 0; i < cols; i++) {
                if (p <= contents.Count - 1) {
                  TestPrototype contentTest = contents[p];

                  #region // Skoro to DOCS to nie dodawać
                  if (contentTest.TestType == TestType.BLOB) {
                    p++;
                    i++;
                    rest--;
                    continue;
                  }
                  #endregion

                  // Each prototype adds one nested row per result key whose formatted value is
                  // non-empty.
                  foreach (string key in contentTest.Results.Keys) {
                    string val_Tmp = ValueOperation.ParseToAwesomeValue(contentTest.Results[key]);
                    if (string.IsNullOrEmpty(val_Tmp)) continue;
                    // A value ending in NaN has that text removed, leaving only any unit or prefix
                    // that came before it.
                    if (val_Tmp.ToLower().EndsWith("nan")) {
                      val_Tmp = val_Tmp.Replace("NaN", "");
                    }
                    sub.AddRow(new object[] { key, 
                                               val_Tmp });
                  }
                  p++;
                }
                else {
                  break;
                }
                rest--;

              }
            }

            #region Generowanie załączników
            // The attachments table goes straight into PrintList, so it prints after whatever was
            // last added there rather than inside the results table.
            if (IncludeAttachments) {
              List<ValueBinary> docs = DocsDetected(contents);
              if (docs != null && docs.Count > 0) {
                PrintableTable table2 = new PrintableTable(controler.readString("Printing", "Attachmnets", "Attachmnets"));
                table2.AddColumn(controler.readString("Printing", "AttachmnetsName", "File name"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                table2.AddColumn(controler.readString("Printing", "AttachmnetsType", "Type"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                table2.AddColumn(controler.readString("Printing", "AttachmnetsDate", "Creation time"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                table2.PrintColumnHeaders = true;
                table2.PrintHeadersOnResume = true;
                table2.PrintTableDescription = true;

                foreach (ValueBinary name in docs) {
                  table2.AddRow(new object[]{name.fileInfo.fileName,
                                    name.fileInfo.fileType,
                                    name.fileInfo.creationTime.ToShortDateString()});
                }
                PrintList.Add(table2);
              }

            }
            #endregion
            #region Generowanie testów dodatkowych
            // Other tests are added without a page break so the protocol continues on the same
            // page.
            if (IncludeOtherTests) {
              GenerateOtherTestsLabel(node, tmp, controler, false);
            }
            #endregion

          }
        }
      }else{
        // A node without tests in the range still gets a row, with "---" in the results column.
        table.AddRow(new object[] { 
                      node.getTextValue(itemNode.TREEFILED.TRE_Name) + " | " + node.getTextValue(itemNode.TREEFILED.TRE_ShortName),
                      controler.GenerateNodePath(node),
                      "---"});
        added = true;
      }

      // Children are processed depth-first, each with its own tests filtered by the same date
      // range and tester list.
      List<itemNode> childs = controler.getChilds(node);
      if (childs != null && childs.Count > 0) {
        if (!added) {
          PrintList.Add(table);
          added = true;
        }
        foreach (itemNode child in childs) {
          PrintableTable table_Tmp = null;
          // Object, Plane and RCD children first get a node information block and then their own
          // new table, because table_Tmp stays null; all other child types keep adding rows to the
          // current table.
          switch (child.type) {
            case itemNode.NodeType.Object:
            case itemNode.NodeType.Plane:
            case itemNode.NodeType.RCD:
              GenerateDeviceInfoReport(child, this.controler);
              break;
            default:
              table_Tmp = table;
              break;
          }
          PrepareTableForElectricalReport(child, controler.getTestForNode(child, from, to, this.TesterList), from, to, table_Tmp);
        }
      }
    }

    /// <summary>
    /// Generuje raport client tailored dla elektryki
    /// </summary>
    /// <param name="Root">Węzeł reprezentujący gałąż drzewa, którą chcemy przetworzyć.</param>
    /// <param name="from">Date rozpoczęcia zakresu testów</param>
    /// <param name="to">Data zakończenia badań</param>
    /// <param name="includeChilds">Czy wliczać podrzewa?</param>
    public void GenerateElectricalInstalationProtocol(
          itemNode Root,
          DateTime from,
          DateTime to,
          bool includeChilds,
          bool includeAttachments,
          bool includeOtherTests,
          List<PrintableObject> objList
      ) {

      // Wartośc domyślna, na wypadek gdybysmy chceli generować go z poziomu raportu
      if (PrintList == null) {
        // An existing PrintList is kept, so any objects added earlier stay in front of the
        // protocol.
        PrintList = new List<PrintableObject>();
      }
      // Per-run state is reset here because PrepareTableForElectricalReport reads these fields
      // while it recurses.
      this.SummaryReportTest = null;
      this.IncludeAttachments = includeAttachments;
      this.IncludeOtherTests = includeOtherTests;

      // Master data comes first and relies on the controler field, which this method does not
      // assign.
      this.GenerateMasterData();

      // Caller-supplied objects are placed right after the master data and before any node
      // sections.
      if (objList != null && objList.Count > 0) PrintList.AddRange(objList);

      List<itemNode> nodeList = new List<itemNode>();
      bool show_Description = false;

      // A Customer root is processed alone with includeChilds forced on, leaving its descendants
      // to the recursion in PrepareTableForElectricalReport; any other root is processed itself,
      // followed by its direct children when includeChilds is set.
      if (nodeList != null && nodeList.Count == 0 && Root != null && Root.type == itemNode.NodeType.Customer) {
        nodeList.Add(Root);
        includeChilds = true;
      }
      else if (Root != null) {
        if (nodeList != null && nodeList.Count == 0) {
          nodeList.Add(Root);
        }
        List<itemNode> childNodes = controler.getChilds(Root);
        if ((childNodes != null && childNodes.Count > 0) & includeChilds) {
          nodeList.AddRange(childNodes);
        }
      }
      // Pobierz wszystkie modele
      TesterList = new List<TesterModel>();
      // Builds the tester list from every TesterModel value except five excluded ones;
      // getTestForNode receives it as a filter.
      foreach (TesterModel m in (TesterModel[])Enum.GetValues(typeof(TesterModel))) {
        if (
          m != TesterModel.DH10 &&
          m != TesterModel.DH10_C &&
          m != TesterModel.DH10_EXT &&
          m != TesterModel.Unknown &&
          m != TesterModel.WS03
            ) {
          TesterList.Add(m);
        }
      }
      // The shared table's title follows the same "type: Name | ShortName" pattern as in
      // PrepareTableForElectricalReport, including the measuring point localization.
      string masterDescription = controler.readString("DefaultValues", Root.type.ToString(), Root.type.ToString()) + ": " + Root.getTextValue(itemNode.TREEFILED.TRE_Name) + " | " + Root.getTextValue(itemNode.TREEFILED.TRE_ShortName);
      if (Root.type == itemNode.NodeType.Mesuring_Point && Root.getValue(itemNode.TREEFILED.TRE_Value5) != null) {
        masterDescription += " | " + controler.readString("Printing", "MesPointLocalization", "Localization") + ": " + Root.getTextValue(itemNode.TREEFILED.TRE_Value5);
      }
      PrintableTable table = new PrintableTable(masterDescription);
      table.AddColumn(controler.readString("Printing", "MesPoint", "Measuring point"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      table.AddColumn(controler.readString("Printing", "MesPointLocalization", "Localization"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      table.AddColumn(controler.readString("Printing", "Results", "Results"), PrintableTable.ElementType.PrintableObject, PrintableTable.Orientation.Horizontal);
      table.PrintColumnHeaders = true;
      table.PrintHeadersOnResume = true;

      // Usuwanie duplikatów
      foreach (itemNode nodeTmp in nodeList) {
        while (nodeList.Where(n => n.getID == nodeTmp.getID).Count() > 1) {
          itemNode toRem = nodeList.Where(n => n.getID == nodeTmp.getID).LastOrDefault();
          nodeList.Remove(toRem);
        }
      }
      // Each node's tests are fetched for the from and to range before its section is generated.
      foreach (itemNode p in nodeList) {

        List<Test> tmpTmp = controler.getTestForNode(p, from, to, TesterList);

        switch (p.type) {
          // Object, Plane and RCD nodes get a node information block plus their own table;
          // continue skips the rest of the loop body for them.
          case itemNode.NodeType.Object:
          case itemNode.NodeType.Plane:
          case itemNode.NodeType.RCD:
            GenerateDeviceInfoReport(p, this.controler);
            PrepareTableForElectricalReport(p, tmpTmp, from, to, null);
            continue;
          default:
            // Only the first node of any other type adds a node information block and the shared
            // table; later nodes of those types append rows to that same table.
            if (!show_Description) {
              GenerateDeviceInfoReport(p, this.controler);
              PrintList.Add(table);
              show_Description = true;
            }
            PrepareTableForElectricalReport(p, tmpTmp, from, to, table);
            break;
        }
      }

      #region Tworzenie podsumowania -- jedno proste okienko na TO i za miesiąc.

      PrintableTable Summary = new PrintableTable(controler.readString("Printing", "Print_Summary", "Summary"));
      Summary.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
      Summary.PrintColumnHeaders = false;
      Summary.PrintHeadersOnResume = false;
      Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      Summary.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
      // Wartość offstetu z PM
      object valueOffset_Tmp = Root.getValue(itemNode.TREEFILED.TRE_Value14);
      int monthOffset_Tmp = 0;
      if (valueOffset_Tmp != null) monthOffset_Tmp = int.Parse(valueOffset_Tmp.ToString());

      // Data badań
      Test testTmp = this.SummaryReportTest;

      // For the GSAS model the tester's name is printed, for other models the enum name, and "N/A"
      // when no test exists.
      Summary.AddRow(
       new object[] { 
                        controler.readString("Printing", "PAT_usedMeter", "Tester used"),
                        testTmp != null ? testTmp.TesterModel == TesterModel.GSAS ? testTmp.Tester.Name : testTmp.TesterModel.ToString() : "N/A",
                        (testTmp != null && testTmp.Tester != null && testTmp.Tester.SerialNumber != null ? "SN:" + testTmp.Tester.SerialNumber : string.Empty),
                        string.Empty }
        );
      Summary.AddRow(
     new object[] { 
                        controler.readString("Printing", "PAT_Tester", "User"),
                        testTmp!= null ? testTmp.USER: "N/A",
                        string.Empty,
                        string.Empty }
      );
      Summary.AddRow(
     new object[] { 
                        controler.readString("Printing", "PAT_Date", "Test date"),
                        testTmp != null ? testTmp.Date.ToShortDateString() : "",
                        string.Empty,
                        string.Empty }
      );
      // The overall result row is added only when a summary test exists, and its second cell is
      // converted into an Evaluate cell with an Eval TAG.
      if (testTmp != null) {
        List<PrintableCell> cc;
        Summary.AddRow(new object[] { 
                        controler.readString("Printing", "PAT_EvaluateReport", "Overall result"),
                        controler.readString("Evaluate", "eval" + (int)testTmp.Evaluate, testTmp.Evaluate.ToString()),
                        string.Empty,
                        string.Empty},out cc);
        cc[1].Content = controler.readString("Evaluate", "eval" + (int)testTmp.Evaluate, testTmp.Evaluate.ToString());
        Eval TMP = new Eval();
        TMP.Evaluate = testTmp.Evaluate;
        TMP.Text = controler.readString("Evaluate", "eval" + (int)testTmp.Evaluate, testTmp.Evaluate.ToString());
        cc[1].TAG = TMP;
        cc[1].ValueType = PrintableTable.ElementType.Evaluate;
      }

      // The signature row shows the user's image or a dotted line, and is added even when no test
      // was found.
      object userImage = controler.USER != null && controler.USER.HasImage ? controler.USER.Image : null;
      if (userImage == null) {
        userImage = ".............................................";
      }
      Summary.AddRow(
       new object[] { 
                        controler.readString("Printing", "Signature", "Signature"),
                        userImage,
                        "",
                        ""}
      );

      // The summary is the final element of the protocol; unlike the per-test sections, no page
      // break is added after it.
      this.PrintList.Add(Summary);

      #endregion
    }

    #endregion
  } //class
} //namespace
