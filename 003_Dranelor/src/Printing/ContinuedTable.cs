using System.Collections.Generic;
using System.Drawing;

namespace Dranelor.Printing
{
    /// <summary>
    /// A table that continues the table printed just before it: it takes that table's columns
    /// (addColumns, RecalculateColumns) and keeps their widths, so its rows line up with it.
    /// </summary>
    class ContinuedTable : PrintableTable
    {
        public ContinuedTable(string header, Font font)
            : base(header, font)
        {
        }

        public void addColumns(PrintableColumn column)
        {
            AddColumn(column);
        }

        public void addRow(object[] elements)
        {
            AddRow(elements);
        }

        /// <summary>
        /// Takes the widths of the given columns, by position.
        /// </summary>
        public void RecalculateColumns(List<PrintableColumn> columns)
        {
            for (int i = 0; i < colList.Count && i < columns.Count; i++)
                colList[i].Width = columns[i].Width;
        }

        /// <summary>
        /// With widths taken from the previous table only the row heights are measured; without
        /// them the table is measured as any other.
        /// </summary>
        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            if (!HasWidths())
                return base.Print(g, StartPoint, MarginBounds);
            RecalculateRowHeight(g, MarginBounds);
            return Print(g, StartPoint, MarginBounds, false);
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return ResumePrint(g, StartPoint, MarginBounds, !HasWidths());
        }

        private bool HasWidths()
        {
            if (colList.Count == 0) return false;
            foreach (PrintableColumn column in colList)
                if (column.Width <= 0) return false;
            return true;
        }
    }
}
