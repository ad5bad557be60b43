// Stand-in for ExcelLibrary.SpreadSheet (not served by any registry): the same small API, written
// to a real .xls (BIFF8) through NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ExcelLibrary.SpreadSheet
{
    public class Cell
    {
        public Cell(object value) : this(value, null) { }

        public Cell(object value, string format)
        {
            Value = value;
            Format = format;
        }

        public object Value { get; }
        public string Format { get; }
    }

    public class CellCollection
    {
        internal readonly Dictionary<Tuple<int, int>, Cell> Cells = new Dictionary<Tuple<int, int>, Cell>();

        public Cell this[int row, int column]
        {
            get { Cell cell; return Cells.TryGetValue(Tuple.Create(row, column), out cell) ? cell : null; }
            set { Cells[Tuple.Create(row, column)] = value; }
        }
    }

    public class Worksheet
    {
        public Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public CellCollection Cells { get; } = new CellCollection();
    }

    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public void Save(string path)
        {
            var book = new HSSFWorkbook();
            var styles = new Dictionary<string, ICellStyle>();
            foreach (Worksheet worksheet in Worksheets)
            {
                ISheet sheet = book.CreateSheet(worksheet.Name);
                foreach (var entry in worksheet.Cells.Cells)
                {
                    IRow row = sheet.GetRow(entry.Key.Item1) ?? sheet.CreateRow(entry.Key.Item1);
                    SetValue(book, styles, row.CreateCell(entry.Key.Item2), entry.Value);
                }
            }
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }

        private static void SetValue(HSSFWorkbook book, Dictionary<string, ICellStyle> styles, ICell cell, Cell value)
        {
            object v = value == null ? null : value.Value;
            if (v == null) return;
            if (v is DateTime) cell.SetCellValue((DateTime)v);
            else if (v is bool) cell.SetCellValue((bool)v);
            else if (v is IConvertible && !(v is string) && !(v is char) && !(v is Enum)) cell.SetCellValue(Convert.ToDouble(v));
            else cell.SetCellValue(v.ToString());

            string format = value.Format ?? (v is DateTime ? "YYYY\\-MM\\-DD" : null);
            if (format != null)
            {
                // One style per format: an .xls holds at most 4000 styles.
                ICellStyle style;
                if (!styles.TryGetValue(format, out style))
                {
                    style = book.CreateCellStyle();
                    style.DataFormat = book.CreateDataFormat().GetFormat(format);
                    styles[format] = style;
                }
                cell.CellStyle = style;
            }
        }
    }
}
