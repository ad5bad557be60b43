/*
 * Dialog that prints Brother labels from a .lbx template for the controller's current node,
 * optionally together with its Device-type descendants. The public constructor checks the template
 * path, stores it with the controller and localizes the captions, and the check boxes then choose
 * which named template objects btnPrint_Click fills for each node. For every node it fetches the
 * last test from the controller, opens a fresh copy of the template, writes the chosen fields and
 * prints one label. All handlers share the controller reference, which is dropped when the form is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.Obiekty;

namespace Dranelor.Printing.LabelPrinting
{
    public partial class BrotherTemplatePrinting : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private Controler.Controler _controler;
        private string _templateFile;

        /// <summary>
        /// Private so that callers go through the public constructor, which chains here to build
        /// the controls first.
        /// </summary>
        private BrotherTemplatePrinting()
        {

            InitializeComponent();
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Gives the table panel the group boxes' normal back colour so the space between cells
            // matches the groups.
            tableLayoutPanel1.BackColor = kryptonGroupBox1.StateCommon.PaletteBack.GetBackColor1(ComponentFactory.Krypton.Toolkit.PaletteState.Normal);
        }

        private void BrotherTemplatePrinting_Disposed(object sender, EventArgs e)
        {
            _controler = null;
        }

        /// <summary>
        /// The extension check is an ordinal-case match on the text, so a path ending in ".LBX" is
        /// rejected.
        /// </summary>
        public BrotherTemplatePrinting(Controler.Controler Controler,string TemplatePath)
            : this()
        {
            if (!TemplatePath.EndsWith(".lbx"))
            {
                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this, "Invalid file format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            _templateFile = TemplatePath;
            _controler = Controler;
            // Localizes the controls from the "BrotherTemplatePrinting" section; the two button
            // captions are then set from other sections, with the third argument as the default
            // text.
            _controler.LoadLang(this.Controls, true, "BrotherTemplatePrinting");

            btnPrint.Text = _controler.readString("graphMenu", "print", "Print");
            bntCancel.Text = _controler.readString("frmImportMeterStructure", "btnCancel", "Cancel");
            this.Disposed += BrotherTemplatePrinting_Disposed;
        }

        /// <summary>
        /// Prepare list to print
        /// </summary>
        private List<itemNode> PrepareList()
        {
            // A null result from getAllChilds is treated as an empty list.
            List<itemNode> theList = _controler.getAllChilds(_controler.CurrentNode, itemNode.NodeType.Device);
            if (theList == null)
            {
                theList = new List<itemNode>();
            }
            return theList;
        }

        /// <summary>
        /// Print labels
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            //Prepare list of itemNodes
            List<itemNode> theList = new List<itemNode>();
            if (cbIncludeChilds.Checked)
                theList = PrepareList();
            else
                theList.Add(_controler.CurrentNode);

            // With IncludeChilds checked, the current node is appended after its descendants when
            // it is itself a Device and is not already in the list.
            if (theList != null && !theList.Contains(_controler.CurrentNode) && _controler.CurrentNode.type == itemNode.NodeType.Device)
            {
                theList.Add(_controler.CurrentNode);
            }
            else if (theList == null)
            {
                theList = new List<itemNode>();
                theList.Add(_controler.CurrentNode);
            }
            //Print labels
            if (theList != null && theList.Count > 0)
            {
                // Each node gets its own freshly opened template, so values written for one label
                // never carry over to the next.
                foreach (itemNode node in theList)
                {
                    //Get last test
                    Test lastTest = _controler.getLastTestForNode(node);
                    //Open template label
                    bpac.Document theLabel = new bpac.Document();
                    theLabel.Open(_templateFile);
                    //fill label
                    //LastTestDate
                    if (cbInludeLastTestDate.Checked)
                    {
                        // The template objects are found by name, and a name not present in the
                        // template is skipped without error; only the first two use the field
                        // name, the rest use the "Include..." check box names.
                        bpac.IObject theObject = theLabel.GetObject("LastTestDate");
                        if (theObject != null && lastTest != null)
                        {
                            theObject.Text = lastTest.Date.ToShortDateString();
                        }
                    }
                    //LastTestEvaluation
                    if (cbIncludeLastTestEvaluation.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("LastTestEvaluation");
                        if (theObject != null && lastTest != null)
                        {
                            // The lookup key is "eval" plus the integer value of the evaluation,
                            // e.g. value 2 gives "eval2", and the enum's name is the default text.
                            string evaluateString = _controler.readString("Evaluate", "eval" + ((int)lastTest.Evaluate).ToString(), lastTest.Evaluate.ToString());
                            theObject.Text = evaluateString;
                        }
                    }
                    //TesterSn
                    if (cbIncludeTesterSn.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("IncludeTesterSn");
                        // Writes "N/A" when there is no last test, no tester or a blank serial
                        // number.
                        if (theObject != null && lastTest != null && lastTest.Tester != null && !string.IsNullOrEmpty(lastTest.Tester.SerialNumber))
                        {
                            theObject.Text = lastTest.Tester.SerialNumber;
                        }
                        else if (theObject != null)
                        {
                            theObject.Text = "N/A";
                        }
                    }
                    //Inspector
                    //User
                    if (cbIncludeInspector.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("IncludeInspector");
                        // Falls back in order: the test's inspector name, the test's USER, the
                        // controller's current inspector, the logged-in user's LOGIN, then "N/A".
                        if (theObject != null && lastTest != null && lastTest.Inspector != null && !string.IsNullOrEmpty(lastTest.Inspector.Name))
                        {
                            theObject.Text = lastTest.Inspector.Name;
                        }
                        else if (theObject != null && lastTest != null && !string.IsNullOrEmpty(lastTest.USER))
                        {
                            theObject.Text = lastTest.USER;
                        }
                        else if (theObject != null && _controler.CurrentInspector != null && !string.IsNullOrEmpty(_controler.CurrentInspector.Name))
                        {
                            theObject.Text = _controler.CurrentInspector.Name;
                        }
                        else if (theObject != null && _controler.USER != null && !string.IsNullOrEmpty(_controler.USER.LOGIN))
                        {
                            theObject.Text = _controler.USER.LOGIN;
                        }
                        else if (theObject != null)
                        {
                            theObject.Text = "N/A";
                        }
                    }
                    //DeviceId
                    if (cbIncludeDeviceId.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("IncludeDeviceId");
                        if (theObject != null)
                        {
                            theObject.Text = node.ShortName;
                        }
                    }
                    //IncludeDeviceName
                    if (cbIncludeDeviceName.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("IncludeDeviceName");
                        if (theObject != null)
                        {
                            theObject.Text = node.Name;
                        }
                    }
                    //IncludeNextTest calculate on base LastTestDate + node.TestIntervals
                    if (cbIncludeNextTest.Checked && lastTest != null)
                    {
                        // No next test date is written when the offset is zero or negative, or
                        // when the node has no last test.
                        if (node.GetTestsOffset() > 0)
                        {
                            bpac.IObject theObject = theLabel.GetObject("IncludeNextTest");
                            if (theObject != null)
                            {
                                // AddMonths keeps the day unless the target month is shorter, so
                                // an offset of 12 gives the same day one year later, while a date
                                // on the 31st plus one month lands on that month's last day.
                                theObject.Text = lastTest.Date.AddMonths(node.GetTestsOffset()).ToShortDateString();
                            }
                        }
                    }
                    //IncludeDeviceSerialNumber
                    if (cbIncludeDeviceSerialNumber.Checked)
                    {
                        bpac.IObject theObject = theLabel.GetObject("IncludeDeviceSerialNumber");
                        if (theObject != null)
                        {
                            theObject.Text = node.getTextValue(itemNode.TREEFILED.TRE_Value3);
                        }
                    }

                    // Each node is a separate job of one copy; Close releases the opened template
                    // before the next iteration opens it again.
                    theLabel.StartPrint("", bpac.PrintOptionConstants.bpoAutoCut | bpac.PrintOptionConstants.bpoQuality);
                    theLabel.PrintOut(1, bpac.PrintOptionConstants.bpoAutoCut | bpac.PrintOptionConstants.bpoQuality);
                    theLabel.EndPrint();
                    theLabel.Close();
                }
                // Reached only when at least one node was printed; if IncludeChilds finds no
                // Device descendants and the current node is not a Device, the list is empty and
                // the dialog stays open.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
        /// <summary>
        /// Close dialog box
        /// </summary>
        private void bntCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

    }
}
