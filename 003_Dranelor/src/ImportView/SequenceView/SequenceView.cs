/*
 * Shows a named step as a label beside an info button whose tooltip lists the step's key/value
 * settings. The constructor copies the settings into Data and builds the tooltip text. When a
 * Limit entry has no unit, it then appends Ω or A depending on the type. Click and hover both show
 * the same tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Model;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.ImportView.SequenceView
{
    public partial class SequenceView : UserControl
    {
        string TipMsg;
        Dictionary<string, string> Data;

        public SequenceView()
        {
            InitializeComponent();
        }

        public SequenceView(String type, Dictionary<string, string> Values):this()
        {
            this.kryptonLabel1.Text=type;
            // Data is a separate dictionary, so later writes to the caller's dictionary, including
            // the unit suffix below, do not reach it.
            Data = new Dictionary<string, string>();
            foreach (String s in Values.Keys)
            {
                Data.Add(s, Values[s]);
            }
            this.kryptonButton1.Click += new EventHandler(kryptonButton1_Click);
            this.kryptonButton1.MouseHover+=new EventHandler(kryptonButton1_MouseHover);

            // Each pair becomes one "key: value" line, e.g. Limit 5 gives "Limit: 5\n"; the text
            // is built before the unit step, so it shows the limit as passed in.
            StringBuilder s1 = new StringBuilder();
            foreach (String s in Values.Keys)
            {
                s1.Append(s + ": " + Values[s]+"\n");
            }

            // The suffix is written into the caller's dictionary, not Data; types not listed leave
            // Limit unchanged.
            if (Values.ContainsKey("Limit"))
            {
                switch (type) 
                {
                    case "RPE":
                    case "RINS":
                        if (ValueOperation. ParseUnitFromValue(Values["Limit"]) == ValueOperation.EnumUnit.NaN)
                            Values["Limit"] = Values["Limit"] + ValueOperation.EnumUnit.Ω.ToString();
                        break;
                    case "IE":
                    case "IT":
                    case "IP":
                    case "IAP":
                        if (ValueOperation. ParseUnitFromValue(Values["Limit"]) == ValueOperation.EnumUnit.NaN)
                            Values["Limit"] = Values["Limit"] + ValueOperation.EnumUnit.A.ToString();
                        break;

                }
            }

            TipMsg = s1.ToString();

        }

        
        void kryptonButton1_MouseHover(object sender, EventArgs e)
        {
            ShowToolTip();
        }

        void kryptonButton1_Click(object sender, EventArgs e)
        {
            ShowToolTip();
        }

        void ShowToolTip()
        {
            toolTip1.Show(TipMsg, kryptonButton1);
        }
        public string GetName
        {
            get
            {
                return this.kryptonLabel1.Text;
            }
        }
        /// <summary>
        /// Returns the stored dictionary itself, so callers share it and can change it.
        /// </summary>
        public Dictionary<string, string> Values
        {
            get
            {
                return Data;
            }
        }
    }
}
