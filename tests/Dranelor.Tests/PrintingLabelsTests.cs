using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dranelor.Printing;
using Dranelor.Printing.LabelPrinting;
using ETCXmlParser.TestsStructure;
using Model.Obiekty;
using Xunit;
using static Dranelor.Tests.Reach;

namespace Dranelor.Tests
{
    public sealed partial class InApp
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// The pages of a print document as a printer gets them: its own begin/page/end handlers on bitmaps (1/100 inch
        /// a pixel). Mono's print and preview controllers refuse to start without an installed print queue
        /// ("No printers are installed"), so the test draws the pages itself, in preview mode.
        /// </summary>
        private static List<Bitmap> Pages(PrintDocument doc)
        {
            PageSettings ps = doc.DefaultPageSettings;
            PaperSize paper = (PaperSize)typeof(PageSettings).GetField("paperSize", Any).GetValue(ps);
            Margins m = (Margins)typeof(PageSettings).GetField("margins", Any).GetValue(ps) ?? new Margins(100, 100, 100, 100);
            int w = paper == null ? 827 : paper.Width, h = paper == null ? 1169 : paper.Height;
            PrintEventArgs begin = new PrintEventArgs();
            typeof(PrintEventArgs).GetField("action", Any).SetValue(begin, PrintAction.PrintToPreview);
            typeof(PrintDocument).GetMethod("OnBeginPrint", Any).Invoke(doc, new object[] { begin });
            var pages = new List<Bitmap>();
            bool more = true;
            while (more && pages.Count < 20)
            {
                Bitmap page = new Bitmap(w, h);
                Graphics g = Graphics.FromImage(page);
                g.Clear(Color.White);
                var e = new PrintPageEventArgs(g, new Rectangle(m.Left, m.Top, w - m.Left - m.Right, h - m.Top - m.Bottom), new Rectangle(0, 0, w, h), ps);
                typeof(PrintDocument).GetMethod("OnPrintPage", Any).Invoke(doc, new object[] { e });
                g.Dispose();
                pages.Add(page);
                more = e.HasMorePages;
            }
            typeof(PrintDocument).GetMethod("OnEndPrint", Any).Invoke(doc, new object[] { new PrintEventArgs() });
            return pages;
        }

        /// <summary>Saves the pages as name-1.png, name-2.png, … and gives their count.</summary>
        private static int Save(List<Bitmap> pages, string name)
        {
            for (int i = 0; i < pages.Count; i++) pages[i].Save(name + "-" + (i + 1) + ".png");
            return pages.Count;
        }

        private static string _error = string.Empty;

        /// <summary>Answers every modal window with a, until a returns true (done); the work runs outside the closing timer, so nested windows are answered too.</summary>
        private static void Answer(Func<Form, bool> a)
        {
            Action<Form> h = null;
            h = f => f.BeginInvoke(new MethodInvoker(() =>
            {
                _onDialog = h;
                // A failing answer closes its window, so the test ends and reports it.
                try { if (a(f)) _onDialog = null; } catch (Exception x) { _error += x.InnerException ?? x; f.Close(); }
            }));
            _onDialog = h;
        }

        /// <summary>Runs a on the UI thread, then selects the node that was current before, as the other jobs expect.</summary>
        private static void UiKeepNode(Action a)
        {
            Ui(() =>
            {
                long was = Ctl.CurrentNode.getID;
                try { a(); }
                finally
                {
                    TreeView tree = Field<TreeView>(View, "tree");
                    tree.SelectedNode = All(tree.Nodes).First(n => n.Tag is itemNode && ((itemNode)n.Tag).getID == was);
                }
            });
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        /// <summary>A new device with a PAT (RPE) test under the customer, made the current node.</summary>
        private static itemNode NewTestedDevice(bool tested)
        {
            TreeView tree = Field<TreeView>(View, "tree");
            tree.SelectedNode = tree.Nodes[0];
            View.addNewNode(itemNode.NodeType.Device);
            if (tested)
            {
                // As a meter download saves it: the test, then its measurements.
                Test test = new Test(-1, Ctl.CurrentNode.getID, DateTime.Now, "admin", Model.DostawcyDanych.Settings.Evaluate.PASS);
                Ctl.addNewTest(test);
                ValueRPE rpe = new ValueRPE { Evaluation = Model.DostawcyDanych.Settings.Evaluate.PASS };
                rpe.SetResult(ValueRPE.TableField.RPE, "0.12");
                rpe.SetResult(ValueRPE.TableField.RPE_Max, "0.30");
                Ctl.addNewTest(test, new List<TestPrototype> { rpe });
            }
            return Ctl.CurrentNode;
        }

        /// <summary>
        /// Job 8: tree menu Report > "PAT report for last test" (frmReportViewer), the ribbon's Print > Report > PAT
        /// (frmPrintAsist with the PAT protocol), Report > "Electric installation
        /// report" of the customer (frmInstalationReport, Preview: PrintPreviewDialog) and the ribbon's Print > List >
        /// Short (frmPrintAsist). Each report's pages are saved as PNGs in dir. Returns "window:pages|…" and the device.
        /// </summary>
        public string Reports(string dir)
        {
            var r = new List<string>();
            string device = null;
            UiKeepNode(() =>
            {
                device = NewTestedDevice(true).ShortName;
                Answer(f =>
                {
                    if (f.GetType().Name == "frmReportViewer")
                    {
                        Field<CheckBox>(f, "cbNodeInfo").Checked = true;
                        Click(f, "Refresh");
                        r.Add("frmReportViewer:" + Save(Pages(Field<PrintDocument>(f, "_document")), Path.Combine(dir, "pat")));
                        f.Close();
                        return true;
                    }
                    if (!Click(f, "OK")) f.Close();
                    return false;
                });
                Call(View, "menuPATLastTest_Click");

                Answer(f =>
                {
                    if (f is frmPrintAsist) { r.Add("PatDocument:" + Save(Pages(Field<PrintDocument>(f, "_document")), Path.Combine(dir, "pat-protocol"))); f.Close(); return true; }
                    if (!Click(f, "OK")) f.Close();
                    return false;
                });
                Call(frmMain.MainForm, "kryptonContextMenuItem25_Click");

                TreeView tree = Field<TreeView>(View, "tree");
                tree.SelectedNode = tree.Nodes[0];
                Answer(f =>
                {
                    if (f.GetType().Name == "frmInstalationReport") { Call(f, "btnPreview_Click"); f.Close(); return true; }
                    if (f is PrintPreviewDialog) { r.Add("frmInstalationReport:" + Save(Pages(((PrintPreviewDialog)f).Document), Path.Combine(dir, "installation"))); f.Close(); return false; }
                    if (!Click(f, "OK")) f.Close();
                    return false;
                });
                Call(View, "kryptonContextMenuItem4_Click");

                Answer(f =>
                {
                    if (f is frmPrintAsist) { r.Add("frmPrintAsist:" + Save(Pages(Field<PrintDocument>(f, "_document")), Path.Combine(dir, "list"))); f.Close(); return true; }
                    if (!Click(f, "OK")) f.Close();
                    return false;
                });
                Call(frmMain.MainForm, "kryptonContextMenuItem23_Click");
                _onDialog = null;
            });
            return string.Join("|", r) + "|" + device + _error;
        }

        /// <summary>Share of page pixels in the demo watermark's grey (black at alpha 100 on white), per page of the device's PAT report.</summary>
        public string WatermarkShare()
        {
            string r = null;
            UiKeepNode(() =>
            {
                NewTestedDevice(true);
                Answer(f =>
                {
                    if (f.GetType().Name != "frmReportViewer") { if (!Click(f, "OK")) f.Close(); return false; }
                    r = string.Join(",", Pages(Field<PrintDocument>(f, "_document")).Select(p =>
                    {
                        int grey = 0;
                        for (int x = 0; x < p.Width; x += 2)
                            for (int y = 0; y < p.Height; y += 2)
                            {
                                Color c = p.GetPixel(x, y);
                                if (c.R == c.G && c.G == c.B && Math.Abs(c.R - 155) <= 1) grey++;
                            }
                        return (grey * 400 / (p.Width * p.Height)).ToString();
                    }));
                    f.Close();
                    return true;
                });
                Call(View, "menuPATLastTest_Click");
                _onDialog = null;
            });
            return r + "|demo=" + Registration.IsDemo + "|" + Registration.UserName + _error;
        }

        /// <summary>
        /// Nothing to print: "PAT report for last test" of a device never tested says so, and the ribbon's electric
        /// installation report is not offered for a device. Returns the windows that opened.
        /// </summary>
        public string NothingToPrint()
        {
            var said = new List<string>();
            UiKeepNode(() =>
            {
                NewTestedDevice(false);
                Answer(f => { said.Add(Said(f)); if (!Click(f, "OK")) f.Close(); return false; });
                Call(View, "menuPATLastTest_Click");
                Call(frmMain.MainForm, "kryptonContextMenuItem27_Click");
                _onDialog = null;
            });
            return string.Join("\n", said) + _error;
        }

        /// <summary>A window's name and, for a message box, its message.</summary>
        private static string Said(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", Any);
            return f.GetType().Name + ": " + (text == null ? f.Text : text.GetValue(f));
        }

        /// <summary>
        /// Job 9: ribbon "Labels"; then the label settings window as the ribbon opens it where a Brother printer is
        /// installed: its labels (QR code) for the printer picked in its list, each tape width of that printer rendered
        /// by the width's label generator (PNG in dir), and "Load from template" (.lbx) printed through b-PAC.
        /// Returns "ribbon message|labels|first line|width:pages,…|template window result".
        /// </summary>
        public string Labels(string dir, string template)
        {
            var r = new List<string>();
            UiKeepNode(() =>
            {
                NewTestedDevice(true);
                var said = new List<string>();
                Answer(f => { said.Add(Said(f)); if (!Click(f, "OK")) f.Close(); return false; });
                Call(frmMain.MainForm, "OnBrotherPrintButtonClick");
                r.Add(string.Join(";", said));

                Answer(f =>
                {
                    if (f is BrotherPrintSettings)
                    {
                        // The printer the user picks in the window's list (Mono lists no print queue here).
                        LabelPrinter printer = new LabelPrinterDetector().CreatePrinterObject(Ctl, "Brother PT-9700PC");
                        f.GetType().GetField("_selectedPrinter", Any).SetValue(f, printer);
                        var labels = (List<DeviceLabelData>)f.GetType().GetMethod("RetrieveDeviceLabelData", Any).Invoke(f, null);
                        r.Add(labels.Count + "|" + labels[0].TextLines[0]);
                        // Each width's generator, as the printer's GenerateLabelsDocument picks it; the document is made
                        // for no printer name, since Mono can't name a print queue it doesn't have.
                        r.Add(string.Join(",", printer.SupportedPaperSizes.Select(size =>
                        {
                            string mm = size.ToString().Replace("Width", "");
                            var gen = (LabelDocumentGenerator)Activator.CreateInstance(typeof(LabelDocumentGenerator).Assembly.GetType("Dranelor.Printing.LabelPrinting.LabelDocumentGenerator_" + mm), new object[] { printer.IsBarcodeSelected });
                            return mm + ":" + Save(Pages(gen.GenerateDocument(labels, "")), Path.Combine(dir, "label-" + mm));
                        })));
                        _file = template;
                        Call(f, "btnLoadTemplateFile_Click");
                        f.Close();
                        return true;
                    }
                    if (f is BrotherTemplatePrinting) { Call(f, "btnPrint_Click"); r.Add(f.DialogResult.ToString()); return false; }
                    if (_file != null && Fill(f, _file)) { _file = null; return false; }
                    if (!Click(f, "OK")) f.Close();
                    return false;
                });
                BrotherPrintSettings.ShowForm(frmMain.MainForm, Ctl);
                _onDialog = null;
            });
            return string.Join("|", r) + _error;
        }
    }

    [Collection("tsa")]
    public class PrintingLabelsTests
    {
        private readonly TsaApp _app;
        public PrintingLabelsTests(TsaApp app) { _app = app; }

        private static string Dir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Job8_ReportsPreviewTheDeviceTest()
        {
            string[] r = _app.App.Reports(Dir("tsa-reports")).Split('|');
            Assert.Equal("frmReportViewer:1", r[0]);
            Assert.StartsWith("PatDocument:", r[1]);
            Assert.Equal("frmInstalationReport:1", r[2]);
            Assert.Equal("frmPrintAsist:1", r[3]);
            Assert.Equal(5, r.Length);
        }

        [Fact]
        public void ReportPagesCarryTheDemoWatermark()
        {
            // The licence stand-in never registers: every page is overprinted with the demo user's name.
            string r = _app.App.WatermarkShare();
            Assert.EndsWith("|demo=True|DEMO", r);
            Assert.True(int.Parse(r.Split('|')[0].Split(',')[0]) >= 5, r);
        }

        [Fact]
        public void NothingToPrintOpensNoReport()
        {
            string seen = _app.App.NothingToPrint();
            Assert.Contains("There is no data", seen);
            Assert.DoesNotContain("frmPrintAsist", seen);
        }

        [Fact]
        public void Job9_LabelsForEachTapeWidthAndTemplate()
        {
            string template = Path.Combine(Path.GetTempPath(), "tsa-label.lbx");
            File.WriteAllText(template, "template");
            string[] r = _app.App.Labels(Dir("tsa-labels"), template).Split('|');
            Assert.Contains("No Brother printers available", r[0]);
            Assert.Equal("1", r[1]);
            Assert.StartsWith("Id: ", r[2]);
            Assert.Equal("36mm:1,24mm:1,18mm:1,12mm:1,9mm:1", r[3]);
            Assert.Equal("OK", r[4]);
        }

        [Fact]
        public void TapeWidthsTheLabelPrinterHasNot()
        {
            // A printer offers only its own tape widths; a width it has no generator for gives no document.
            var detector = new LabelPrinterDetector();
            LabelPrinter pt = detector.CreatePrinterObject(null, "Brother PT-9700PC");
            LabelPrinter ql = detector.CreatePrinterObject(null, "Brother QL-720NW");
            Assert.Null(detector.CreatePrinterObject(null, "Office laser"));
            Assert.DoesNotContain(LabelPrinter.SupportedPaperSize.Width62mm, pt.SupportedPaperSizes);
            Assert.Null(pt.GenerateLabelsDocument(new List<DeviceLabelData>(), LabelPrinter.SupportedPaperSize.Width62mm));
            Assert.Equal(new[] { LabelPrinter.SupportedPaperSize.Default, LabelPrinter.SupportedPaperSize.Width62mm }, ql.SupportedPaperSizes.ToArray());
            Assert.Null(ql.GenerateLabelsDocument(new List<DeviceLabelData>(), LabelPrinter.SupportedPaperSize.Width36mm));
        }
    }
}
