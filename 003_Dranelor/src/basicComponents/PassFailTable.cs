/*
 * Builds a question grid: a header row with two column captions, then one row per question holding
 * a pair of radio buttons and the question text. setValues must run first to create the rows. The
 * Values getter then rebuilds the shared values dictionary from the buttons and returns it,
 * mapping each question label to whether that row's first button is checked. btn_CheckedChanged
 * writes into the same field, but each read of Values replaces it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.basicComponents
{
    public partial class PassFailTable : UserControl
    {
        /// <summary>
        /// Maps question text to its answer; replaced by a new dictionary on every read of Values.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> values;
        
        public PassFailTable()
        {
            InitializeComponent();            
            values = new Dictionary<string, bool>();
        }

        public Dictionary<string, bool> Values
        {
            get
            {
                values = new Dictionary<string, bool>();
                foreach (Control ctrl in tableLayoutPanel1.Controls)
	            {
		            if (ctrl  is KryptonGroup)
	                {
		                 // Panel.Controls keeps add order, so the first button is recorded and the
		                 // ContainsKey test skips the second. The value is therefore true only
		                 // when the first button is checked, and false when the second or neither
		                 // is.
		                 foreach (Control control in (ctrl as KryptonGroup).Panel.Controls)
	                    {
		                     if (control is KryptonRadioButton)
	                        {
                                TableLayoutPanelCellPosition cell = tableLayoutPanel1.GetCellPosition(ctrl);
                                // Column 2 of the group's row holds the question label placed
                                // there by setValues.
                                KryptonLabel lbl = (KryptonLabel)tableLayoutPanel1.GetControlFromPosition(2, cell.Row);
                                KryptonRadioButton rb = (KryptonRadioButton)control;
                                // A question repeated in the list keeps the first row's answer.
                                if (!values.ContainsKey(lbl.Text))
                                    values.Add(lbl.Text, rb.Checked); 
	                        }
                        }
	                }
	            }
                return values;
            }
        }

        /// <summary>
        /// Each call appends rows after the existing ones. The designer starts the table with one
        /// row for the lblTrue and lblFalse captions, so the first question lands in row 1, the
        /// second in row 2, and so on.
        /// </summary>
        public void setValues(string col1, string col2, List<string> questions)
        {
            lblTrue.Text = col1;
            lblFalse.Text = col2;
            tableLayoutPanel1.AutoScroll = true;

            foreach (string item in questions)
            {
                // Borders and background match the table, so the group shows only its buttons;
                // each question's two buttons share this group's panel.
                KryptonGroup group = new KryptonGroup();
                group.StateCommon.Back.Color1 = tableLayoutPanel1.BackColor;
                group.StateCommon.Back.Color2 = tableLayoutPanel1.BackColor;
                group.StateCommon.Border.Color1 = tableLayoutPanel1.BackColor;
                group.StateCommon.Border.Color2 = tableLayoutPanel1.BackColor;
                tableLayoutPanel1.RowCount += 1;

                KryptonRadioButton btn = new KryptonRadioButton();
                btn.Text = "";
                btn.Tag = item;
                btn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                btn.Location = new Point(0, 2);
                btn.CheckedChanged += new EventHandler(btn_CheckedChanged);
                // The first button's preferred size places the second button 20 pixels past it and
                // sizes the group to three button widths by button height plus 5.
                Size s = btn.GetPreferredSize(new Size());
                group.Panel.Controls.Add(btn);

                btn = new KryptonRadioButton();
                btn.Text = "";
                btn.Tag = item;
                btn.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                btn.CheckedChanged += new EventHandler(btn_CheckedChanged);
                btn.Location = new Point(s.Width + 20, 2);
                group.Panel.Controls.Add(btn);

                // The group spans columns 0 and 1 under both captions; the question label goes in
                // column 2.
                tableLayoutPanel1.Controls.Add(group, 0, tableLayoutPanel1.RowCount - 1);
                tableLayoutPanel1.SetColumnSpan(group, 2);

                KryptonLabel lbl = new KryptonLabel();
                lbl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                lbl.Margin = new Padding(0);              
                lbl.Text = item;
                tableLayoutPanel1.Controls.Add(lbl, 2, tableLayoutPanel1.RowCount - 1);

                group.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                group.Size = new Size(s.Width * 3, s.Height + 5);
                
                group.Margin = new Padding(15, 0, 0, 0);
                
            }
            // Leaves one extra empty row after the last question.
            tableLayoutPanel1.RowCount += 1;
            tableLayoutPanel1.Refresh();
        }

        private void btn_CheckedChanged(object sender, EventArgs e)
        {
            KryptonRadioButton btn = (KryptonRadioButton)sender;
            if (btn.Checked)
            {
                // Column 0 records true and column 1 records false, under the question text
                // carried in Tag.
                switch (tableLayoutPanel1.GetColumn(btn))
	            {
	                case 0:
                        if(values.ContainsKey(btn.Tag.ToString()))
                        {
                            values[btn.Tag.ToString()] = true;
                        }
                        else
                        {
                            values.Add(btn.Tag.ToString(), true);
                        }
                        break;
                    case 1:
                        if (values.ContainsKey(btn.Tag.ToString()))
                        {
                            values[btn.Tag.ToString()] = false;
                        }
                        else
                        {
                            values.Add(btn.Tag.ToString(), false);
                        }
                        break;
                }

                
            }
        }
        

        
    }
}
