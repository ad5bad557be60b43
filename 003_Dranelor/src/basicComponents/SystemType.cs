/*
 * A row of five check boxes, one per earthing system type. SetType ticks the box for an enum
 * value, and SelectedTypes reads back every box's caption with its ticked state.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.basicComponents
{
    public partial class SystemTypeControl : UserControl
    {
        
        public enum SystemType { TN_C, TN_S, TN_C_S, TT, IT }

        /// <summary>
        /// Keys are the check box captions, not enum names: TN_C_S is keyed "TN-C-S". Panel
        /// controls that aren't check boxes are skipped.
        /// </summary>
        public Dictionary<string, bool> SelectedTypes
        {
            get {
                Dictionary<string, bool> selected = new Dictionary<string, bool>();
                foreach (var item in tableLayoutPanel1.Controls)
                {
                    var cb = item as KryptonCheckBox;
                    if (cb != null)
                        selected.Add(cb.Text, cb.Checked);
                                    
                }
                return selected;
            }
        }

        public SystemTypeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ticks one box without clearing the others, so several types can be selected together. A
        /// value outside the enum changes nothing.
        /// </summary>
        public void SetType(SystemType type)
        {
            switch (type)
            { 
                case SystemType.IT:
                    IT.Checked = true;
                    break;

                case SystemType.TN_C:
                    TN_C.Checked = true;
                    break;

                case SystemType.TN_C_S:
                    TN_C_S.Checked = true;
                    break;

                case SystemType.TN_S:
                    TN_S.Checked = true;
                    break;

                case SystemType.TT:
                    TT.Checked = true;
                    break;
            }
        }
    }
}
