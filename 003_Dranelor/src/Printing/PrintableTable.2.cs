/*
 * Builds tables of typed cells and draws them onto a GDI+ Graphics surface, spreading a long table
 * over several successive calls. Callers add columns first and then rows; each AddRow overload
 * classifies every value into an ElementType and registers the same cell object both in its row
 * and in its column. Print measures and rescales the columns to the margin width, draws the
 * caption and headers, then draws cells column by column until a row no longer fits, recording
 * that row in lastPrintedRow. ResumePrint continues row by row from that index. The prepareTable*
 * and generatePE* methods fill a table from Model.Obiekty nodes and tests, taking labels and data
 * from a Controler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using static Model.DostawcyDanych.Settings;

namespace Dranelor.Printing
{



    /// <summary>
    /// Keeps the columns, the rows and the paging state (lastPrintedRow, calculated, namePrinted,
    /// boxHeight) that GetSize, Print and ResumePrint share, so one instance carries its progress
    /// from one print call to the next.
    /// </summary>
    public class PrintableTable : PrintableObject
    {
        /// <summary>
        /// All draws lines around every header and cell and outlines the caption band; TableOnly
        /// draws only one rectangle around the size returned at the end of Print or ResumePrint;
        /// None draws neither.
        /// </summary>
        public enum DrawCellBording { All, TableOnly, None }
        /// <summary>
        /// AddRow picks Text, Image, Boolean, Evaluate or PrintableObject from the runtime type of
        /// each value; Extended is never chosen by AddRow and is set afterwards by the
        /// prepareTable* methods. An Extended cell is drawn across the whole margin width and gets
        /// no cell borders of its own.
        /// </summary>
        public enum ElementType { Text, Image, Boolean, Evaluate, Extended, PrintableObject }
        /// <summary>
        /// Vertical headers are measured and drawn with StringFormatFlags.DirectionVertical;
        /// Horizontal headers use StringFormat.GenericDefault.
        /// </summary>
        public enum Orientation { Horizontal, Vertical }
        /// <summary>
        /// Backing field of BorderStyle; every constructor sets it to All.
        /// </summary>
        DrawCellBording bordingStyle;
        /// <summary>
        /// When true, MeasureColumns sizes Text columns by the UseMinimalWidth branch instead of a
        /// plain proportional share, and RecalculateRowHeight adds 10 to the last row's height for
        /// each of that row's cells it visits.
        /// </summary>
        public bool UseMinimalWidth { get; set; }
        /// <summary>
        /// Measures the table by running a full Print, with measuring, into a throwaway 1x1 bitmap
        /// at Y 0 and the caller's X, then adds 10 to the height. The drawing itself is discarded,
        /// but its side effects stay: columns are rescaled, row heights raised, and namePrinted,
        /// lastPrintedRow and printingFinished may change. MeasureColumns calls this for nested
        /// PrintableObject cells. Any exception gives an empty SizeF of 0 x 0.
        /// </summary>
        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            try
            {
                Bitmap map = new Bitmap(1, 1);
                // A table with no font gets Arial 10 here; the print paths themselves use the font
                // field as they find it.
                if (font == null)
                {
                    font = new Font("Arial", 10);
                }

                SizeF size = Print(Graphics.FromImage(map), new PointF(CurrentPoint.X, 0), MarginBounds, true);
                size.Height += 10;
                map.Dispose();
                return size;
            }
            catch (Exception)
            {
                return new SizeF();
            }
        }
        /// <summary>
        /// When false, printName draws nothing and returns a zero size, but Print still requires
        /// room for the caption height plus 6 before it starts.
        /// </summary>
        bool _printTableDescription = true;

        public bool PrintTableDescription
        {
            get { return _printTableDescription; }
            set { _printTableDescription = value; }
        }

        /// <summary>
        /// Read only by Print; ResumePrint decides on headers through PrintHeadersOnResume instead.
        /// </summary>
        bool printColumnHeader = true;

        public bool PrintColumnHeaders
        {
            get { return printColumnHeader; }
            set { printColumnHeader = value; }
        }

        /// <summary>
        /// Defaults to false; every prepareTable* method and generateTable set it to true so
        /// headers repeat on each continued part.
        /// </summary>
        bool printHeadersOnResume = false;

        public bool PrintHeadersOnResume
        {
            get { return printHeadersOnResume; }
            set { printHeadersOnResume = value; }
        }

        /// <summary>
        /// Index of the first row that did not fit, written only by allowPrint. It starts at 0, so
        /// a ResumePrint on a fresh table starts at the first row, and Print does not reset it.
        /// </summary>
        long lastPrintedRow;
        /// <summary>
        /// Set at the start of MeasureColumns. ResumePrint measures only while this is false and
        /// its measure argument is true, whereas Print measures whenever its own measure argument
        /// is true.
        /// </summary>
        bool calculated = false;
        /// <summary>
        /// Set by printName once the caption has been drawn; ResumePrint draws the caption while
        /// this is false and afterwards only leaves a 5-unit gap.
        /// </summary>
        bool namePrinted = false;


        public DrawCellBording BorderStyle
        {
            get { return bordingStyle; }
            set { bordingStyle = value; }
        }
        /// <summary>
        /// Height of the row at lastPrintedRow. Because that field starts at 0 and is only ever set
        /// from row indexes, the first branch is taken whenever rows exist; the second applies only
        /// to a negative index. With no rows the result is 0.
        /// </summary>
        public float CurrentRowSize
        {
            get
            {
                if (lastPrintedRow >= 0 && rowList != null && rowList.Count > 0)
                {
                    return rowList[Convert.ToInt32(lastPrintedRow)].Height;
                }
                else if (rowList != null && rowList.Count > 0)
                {
                    return rowList[0].Height;
                }
                return 0;
            }
        }

        /// <summary>
        /// Caption text. Print measures it in bold even when PrintTableDescription is false, to
        /// decide whether anything fits.
        /// </summary>
        string Header;
        /// <summary>
        /// Each cell is referenced from both its column's CellList, which Print and the measuring
        /// code walk, and its row's CellList, which ResumePrint walks. RowIndex and ColumnIndex are
        /// positions in these lists, and getRowByIndex and getColumnByIndex depend on that.
        /// </summary>
        protected List<PrintableColumn> colList;
        protected List<PrintableRow> rowList;

        /// <summary>
        /// The font stays null until setFont is called or GetSize supplies Arial 10. The border pen
        /// starts as a 0.5-wide black pen.
        /// </summary>
        public PrintableTable()
        {
            UseMinimalWidth = false;
            colList = new System.Collections.Generic.List<PrintableColumn>();
            rowList = new System.Collections.Generic.List<PrintableRow>();
            bordingStyle = DrawCellBording.All;
            borderPen = new Pen(Brushes.Black, 0.5f);
        }
        /// <summary>
        /// Like the parameterless constructor but with a caption; UseMinimalWidth keeps the bool
        /// default of false.
        /// </summary>
        public PrintableTable(string header)
        {

            colList = new System.Collections.Generic.List<PrintableColumn>();
            rowList = new System.Collections.Generic.List<PrintableRow>();
            Header = header;
            bordingStyle = DrawCellBording.All;
            borderPen = new Pen(Brushes.Black, 0.5f);
        }
        /// <summary>
        /// Returns new PrintableColumn objects that copy type, name, header orientation, header
        /// alignment and width, indexed by position; cells are not copied and the copies are not
        /// linked to the table. The generatePE* methods use it only for its Count, which equals the
        /// number of columns added.
        /// </summary>
        public System.Collections.Generic.List<PrintableColumn> Columns
        {
            get
            {
                System.Collections.Generic.List<PrintableColumn> list = new System.Collections.Generic.List<PrintableColumn>();
                int i = 0;
                foreach (PrintableColumn t in colList)
                {
                    PrintableColumn column = new PrintableColumn(t.Type, i, t.HeaderTextAligment);
                    i++;
                    column.NAME = t.NAME;
                    column.HeaderOrientation = t.HeaderOrientation;
                    column.Width = t.Width;
                    list.Add(column);
                }
                return list;
            }
        }
        /// <summary>
        /// Used for all measuring and drawing unless a cell carries its own font; nested
        /// PrintableObject cells are handed this font through setFont before they are measured or
        /// printed.
        /// </summary>
        Font font;
        /// <summary>
        /// Only swaps the font; sizes already computed are kept until the next measuring pass in
        /// Print, ResumePrint or GetSize.
        /// </summary>
        public override void setFont(Font font)
        {
            this.font = font;
        }
        /// <summary>
        /// ResumePrint replaces a null pen or one whose color is Color.Empty with Pens.Black; Print
        /// uses the pen as it is.
        /// </summary>
        Pen borderPen;
        public Pen BorderPen
        {
            get { return borderPen; }
            set { borderPen = value; }
        }
        /// <summary>
        /// Same as the captioned constructor, but also sets the font used for measuring and
        /// drawing.
        /// </summary>
        public PrintableTable(string header, Font font)
        {
            colList = new System.Collections.Generic.List<PrintableColumn>();
            rowList = new System.Collections.Generic.List<PrintableRow>();
            Header = header;
            this.font = font;
            bordingStyle = DrawCellBording.All;
            borderPen = new Pen(Brushes.Black, 0.5f);
        }
        /// <summary>
        /// The index is assigned after insertion so that it equals the column's position in
        /// colList; any cells the column already holds are kept.
        /// </summary>
        public void AddColumn(PrintableColumn column)
        {
            colList.Add(column);
            column.ColumnIndex = colList.Count - 1;
        }

        /// <summary>
        /// The index is colList.Count taken before the add, which is the position the column gets;
        /// the header is centred.
        /// </summary>
        public void AddColumn(string Name, ElementType type, Orientation orientation)
        {
            PrintableColumn pc = new PrintableColumn(type, colList.Count, StringAlignment.Center);
            pc.HeaderOrientation = orientation;
            pc.NAME = Name;
            colList.Add(pc);
        }
        /// <summary>
        /// As the overload before it, but with a caller-chosen header alignment, which printHeader
        /// reads when it places each header block.
        /// </summary>
        public void AddColumn(string Name, ElementType type, Orientation orientation, StringAlignment HeaderAligment)
        {
            PrintableColumn pc = new PrintableColumn(type, colList.Count, HeaderAligment);
            pc.HeaderOrientation = orientation;
            pc.NAME = Name;
            colList.Add(pc);
        }
        /// <summary>
        /// Narrows the long index to int; an index outside the list throws
        /// ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        protected PrintableColumn getColumnByIndex(long index)
        {
            return colList[(int)index];
        }

        protected PrintableRow getRowByIndex(long index)
        {
            return rowList[(int)index];
        }
        /// <summary>
        /// Adds one row and hands back the created cells through cellList, the same list that
        /// becomes the row's CellList, so the prepareTable* methods can change ValueType
        /// afterwards. A null value becomes "" and takes the Text path. The PrintableObject branch
        /// compares the exact runtime type, so an instance of a subclass such as PrintableTable
        /// reaches the last branch and is stored as its ToString() text; the overload without out
        /// uses "is" instead.
        /// </summary>
        public void AddRow(object[] elements, out List<PrintableCell> cellList)
        {
            // Fewer values than columns is allowed: the trailing columns then get no cell for this
            // row, and the row's CellList is shorter than colList.
            if (elements.Length > colList.Count)
                throw new System.Exception("To many objects");
            System.Collections.Generic.List<PrintableCell> newCells = new System.Collections.Generic.List<PrintableCell>();
            for (int i = 0; i <= elements.Length - 1; i++)
            {
                object tmp = elements[i];
                if (tmp == null)
                {
                    tmp = "";
                }
                PrintableCell cell;
                // The cell keeps the Image object itself as Content; MeasureColumns and both print
                // paths cast it back to Image.
                if (tmp.GetType() == typeof(System.Drawing.Image) | tmp.GetType() == typeof(System.Drawing.Bitmap))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    // The row is appended only after the loop, so rowList.Count here is the index
                    // the new row will get.
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Image;
                    cell.Content = (System.Drawing.Image)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(bool))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Boolean;
                    cell.Content = (bool)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(Eval))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Evaluate;
                    cell.Content = ((Eval)tmp).Text;
                    cell.TAG = (Eval)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(PrintableObject))
                {

                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.PrintableObject;
                    cell.Content = (PrintableObject)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Text;
                    cell.Content = tmp.ToString();
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
            }
            // The row number is rowList.Count, matching the RowIndex already written into every
            // new cell.
            PrintableRow row = new PrintableRow(rowList.Count);
            row.CellList = newCells;
            rowList.Add(row);
            cellList = newCells;
        }
        /// <summary>
        /// Same classification as the out overload, except that a null value directly becomes an
        /// empty Text cell and the PrintableObject test uses "is", so nested PrintableTable
        /// instances are kept as objects that the print paths handle on their own.
        /// </summary>
        public void AddRow(object[] elements)
        {
            if (elements.Length > colList.Count)
                throw new System.Exception("To many objects");
            System.Collections.Generic.List<PrintableCell> newCells = new System.Collections.Generic.List<PrintableCell>();
            for (int i = 0; i <= elements.Length - 1; i++)
            {
                object tmp = elements[i];
                PrintableCell cell;
                if (tmp == null)
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Text;
                    cell.Content = string.Empty;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(System.Drawing.Image) | tmp.GetType() == typeof(System.Drawing.Bitmap))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Image;
                    cell.Content = (System.Drawing.Image)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(bool))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Boolean;
                    cell.Content = (bool)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp.GetType() == typeof(Eval))
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Evaluate;
                    cell.Content = ((Eval)tmp).Text;
                    cell.TAG = (Eval)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else if (tmp is PrintableObject)
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.PrintableObject;
                    cell.Content = (PrintableObject)tmp;
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
                else
                {
                    cell = new PrintableCell();
                    cell.ColumnIndex = i;
                    cell.RowIndex = rowList.Count;
                    cell.ValueType = ElementType.Text;
                    cell.Content = tmp.ToString();
                    getColumnByIndex(i).AddCell(cell);
                    newCells.Add(cell);
                }
            }
            PrintableRow row = new PrintableRow(rowList.Count);
            row.CellList = newCells;
            rowList.Add(row);
        }
        /// <summary>
        /// Appends a row with no cells registered in any column; Print's column-by-column loop
        /// therefore never reaches it.
        /// </summary>
        public void AddRow()
        {
            rowList.Add(new PrintableRow(rowList.Count));
        }
        /// <summary>
        /// Overwrites ColumnIndex and RowIndex of the given cells with their positions, adds each
        /// to its column and stores the caller's list itself as the row's CellList. ValueType and
        /// Content are not touched, so the caller must have set them; more cells than columns
        /// throws.
        /// </summary>
        public void AddRow(System.Collections.Generic.List<PrintableCell> cellList)
        {
            if (cellList.Count > colList.Count)
                throw new System.Exception("To many objects");
            PrintableRow row = new PrintableRow(rowList.Count);
            for (int i = 0; i <= cellList.Count - 1; i++)
            {
                PrintableCell c = cellList[i];
                c.ColumnIndex = i;

                c.RowIndex = row.RowIndex;

                getColumnByIndex(i).AddCell(c);
            }
            row.CellList = cellList;
            rowList.Add(row);
        }

        /// <summary>
        /// Shortcut that builds the start point from x and y and prints with measuring.
        /// </summary>
        public SizeF Print(Graphics g, float x, float y, RectangleF MarginBounds)
        {
            return this.Print(g, new PointF(x, y), MarginBounds);
        }

        /// <summary>
        /// Two passes over colList. The first starts each column at its measured header width and
        /// lets every cell widen the column and raise its row's height; Image columns are sized
        /// from raw pixel widths instead. The second turns each column's share of the summed widths
        /// into a share of MarginBounds.Width. RecalculateRowHeight then re-measures wrapped text
        /// with the final widths. Row heights are only ever raised, never reset, so a repeated pass
        /// keeps earlier maxima.
        /// </summary>
        private float MeasureColumns(Graphics g, RectangleF MarginBounds, PointF CurrentPoint)
        {

            float columnWidth = 0;
            calculated = true;
            foreach (PrintableColumn column in colList)
            {
                float columnMaxWidth = 0;

                // The header is measured without drawing (print false); for a vertical header the
                // measured size is that of the rotated text.
                SizeF valueSize = printHeader(column, g, MarginBounds.X, MarginBounds.Y, false);
                columnMaxWidth = valueSize.Width;
                // In Text, Evaluate and PrintableObject columns each cell is measured by its own
                // ValueType, so an Image or Extended value placed in such a column is still
                // handled.
                if ((column.Type == ElementType.Text | column.Type == ElementType.Evaluate) | column.Type == ElementType.PrintableObject)
                {
                    foreach (PrintableCell item in column.CellList)
                    {
                        valueSize = new SizeF();

                        PrintableRow row = getRowByIndex(item.RowIndex);
                        switch (item.ValueType)
                        {
                            case ElementType.Text:
                            case ElementType.Evaluate:
                                // The first measurement wraps only at the full margin size and is
                                // used to widen the column; the second repeats it within the
                                // column's current maximum width to get the wrapped height for the
                                // row.
                                valueSize = g.MeasureString(item.Content.ToString(), font, MarginBounds.Size);
                                if (columnMaxWidth < valueSize.Width)
                                {
                                    columnMaxWidth = valueSize.Width;
                                }
                                if (row.Height < valueSize.Height)
                                {
                                    row.Height = valueSize.Height;
                                }
                                valueSize = new SizeF(columnMaxWidth, MarginBounds.Height);
                                    valueSize = g.MeasureString(item.Content.ToString(), font, valueSize);
                                if (row.Height < valueSize.Height)
                                {
                                    row.Height = valueSize.Height;
                                }

                                break;
                            // An image in such a column is scaled, keeping its aspect ratio, to
                            // fit a box at least 180 wide and 100 high. Example: a 360 x 400 image
                            // with columnMaxWidth 120 gives ColumnSize 180, relX 0.5, relY 0.25,
                            // so rel 0.25 and a 90 x 100 bound; the row becomes at least 100, then
                            // 110 after the +10 that each such cell adds on every pass. The
                            // column's width is not changed by the image.
                            case ElementType.Image:
                                valueSize = new SizeF(columnMaxWidth, MarginBounds.Height);
                                Image img = (Image)item.Content;
                                float ColumnSize = (180 < columnMaxWidth) ? columnMaxWidth : 180;
                                float relX = ColumnSize / img.Width;
                                float relY = 100f / img.Height;
                                float rel;
                                if (relX < relY)
                                    rel = relX;
                                else
                                    rel = relY;
                                RectangleF imgBound = new RectangleF();
                                imgBound.Width = img.Width * rel;
                                imgBound.Height = img.Height * rel;

                                if (row.Height < imgBound.Height)
                                {
                                    row.Height = imgBound.Height;
                                }
                                row.Height += 10;

                                break;
                            case ElementType.Extended:
                                // An Extended cell may wrap across the whole margin width, so it
                                // only raises the row height and never widens its column.
                                valueSize = g.MeasureString(item.Content.ToString(), font, Convert.ToInt32(MarginBounds.Width));

                                if (row.Height < valueSize.Height)
                                {
                                    row.Height = valueSize.Height;
                                }
                                break;
                            // A nested object gets the table font and reports its own size; for a
                            // nested PrintableTable that is a full measured render into a bitmap
                            // through GetSize.
                            case ElementType.PrintableObject:
                                ((PrintableObject)item.Content).setFont(font);
                                valueSize = ((PrintableObject)item.Content).GetSize(MarginBounds, CurrentPoint);
                                if (columnMaxWidth < valueSize.Width)
                                {
                                    columnMaxWidth = valueSize.Width;
                                }
                                if (row.Height < valueSize.Height)
                                {
                                    row.Height = valueSize.Height;
                                }

                                break;
                        }
                    }
                    // Columns are never narrowed in this pass; a width already larger than any
                    // measured content stays as it is.
                    if (column.Width < columnMaxWidth)
                        column.Width = columnMaxWidth;
                }
                else if (column.Type == ElementType.Boolean)
                {
                    foreach (PrintableCell item in column.CellList)
                    {
                        PrintableRow row = getRowByIndex(item.RowIndex);
                        switch (item.ValueType)
                        {
                            case ElementType.Boolean:
                                valueSize = new SizeF(boxHeight, boxHeight);
                                valueSize.Width += 20;
                                if (columnMaxWidth < valueSize.Width)
                                {
                                    columnMaxWidth = valueSize.Width;
                                }
                                if (row.Height < valueSize.Height)
                                {
                                    row.Height = valueSize.Height;
                                }


                                break;
                        }
                    }
                    if (column.Width < columnMaxWidth)
                        column.Width = columnMaxWidth;
                }
                else if (column.Type == ElementType.Image)
                {
                    foreach (PrintableCell item in column.CellList)
                    {
                        columnMaxWidth = ((System.Drawing.Image)item.Content).Width;
                        if ((column.Width < columnMaxWidth | float.IsNaN(column.Width)) && MarginBounds.Width >= columnMaxWidth)
                            column.Width = columnMaxWidth;
                        else
                        {
                            column.Width = MarginBounds.Width;
                        }
                        // The row height is assigned outright, not raised: an image wider than the
                        // column is scaled by column width over image width, so 800 x 600 in a
                        // 400-wide column gives r 0.5 and a 300-high row; otherwise the raw pixel
                        // height is used.
                        PrintableRow row = getRowByIndex(item.RowIndex);
                        if (columnMaxWidth > column.Width)
                        {
                            float r = column.Width / columnMaxWidth;
                            row.Height = ((System.Drawing.Image)item.Content).Height * r;
                        }
                        else
                        {
                            row.Height = ((System.Drawing.Image)item.Content).Height;
                        }
                    }
                }
                // The sum includes Boolean columns and serves as the denominator for every
                // column's ratio below.
                columnWidth += column.Width;
            }
            float totalWidth = 0;
            float totalRation = 0;
            // Example with MarginBounds.Width 600, measured Text widths 100 and 200 and a Boolean
            // column of 30 (sum 330) and UseMinimalWidth false: the Text columns become about
            // 181.8 and 363.6, the Boolean one keeps 30, so the total is about 575.5 and Boolean
            // columns leave that share of the margin unused.
            foreach (PrintableColumn column in colList)
            {
                float columnRatio = column.Width / columnWidth;
                if (column.Type != ElementType.Boolean && !UseMinimalWidth)
                {
                    column.Width = MarginBounds.Width * columnRatio;
                }
                else if (column.Type == ElementType.Text && UseMinimalWidth)
                {
                    if (column.ColumnIndex > 0)
                        column.Width = MarginBounds.Width - colList[Convert.ToInt32(column.ColumnIndex - 1)].Width * columnRatio;
                    else
                        column.Width += 10;
                }
                else if (column.Type != ElementType.Boolean)
                {
                    column.Width = MarginBounds.Width * columnRatio;
                }
                totalRation += columnRatio;
                totalWidth += column.Width;
            }
            return RecalculateRowHeight(g, MarginBounds);
        }
        /// <summary>
        /// Re-measures every Text and Evaluate cell inside its column's final width and the margin
        /// height, raising the row height to the wrapped height. A column is widened when the
        /// measured text is still wider than it, for example a single long word, so the columns can
        /// end up wider than the margin in total. The return value is always 0.
        /// </summary>
        protected float RecalculateRowHeight(Graphics g, RectangleF Margins)
        {
            float columnWidth = 0;
            SizeF valueSize = new SizeF();
            bool all = false;
            foreach (PrintableColumn column in colList)
            {
                foreach (PrintableCell item in column.CellList)
                {
                    PrintableRow row = getRowByIndex(item.RowIndex);
                    // When UseMinimalWidth is set, every cell of the last row adds 10, so a last
                    // row with 4 cells grows by 40 on each call.
                    if (item.RowIndex == rowList.Count - 1 && UseMinimalWidth && !all)
                    {
                        row.Height += 10;
                    }
                    if (item.ValueType == ElementType.Text | item.ValueType == ElementType.Evaluate)
                    {
                        valueSize = g.MeasureString(item.Content.ToString(), font, new SizeF(column.Width, Margins.Height));
                        if (valueSize.Height > row.Height) row.Height = valueSize.Height;
                        if (column.Width < valueSize.Width) column.Width = valueSize.Width;
                    }
                }
                columnWidth += column.Width;
            }
            return 0;
        }
        /// <summary>
        /// Side of the check box, starting at 10. drawScaledBoolean lowers it for good to the
        /// smallest row height it has drawn into, and later measuring passes read the lowered value
        /// for Boolean column widths.
        /// </summary>
        float boxHeight = 10;
        /// <summary>
        /// Centres a boxHeight-sized square in rect and, for true, draws a tick of two lines from
        /// the left middle down to the bottom centre and up to the top right, inset by half a unit.
        /// Example: a 50 x 30 rect with boxHeight 10 gives offsets 20 and 10, so the box sits at
        /// (x+20, y+10) and is 10 x 10.
        /// </summary>
        private void drawScaledBoolean(Graphics g, RectangleF rect, bool value)
        {
            if (rect.Height < boxHeight)
                boxHeight = rect.Height;
            float tmp = boxHeight;
            float ktmp = rect.Width / 2 - tmp / 2;
            float ktmp1 = rect.Height / 2 - boxHeight / 2;
            RectangleF box = new RectangleF(rect.X + ktmp, rect.Y + ktmp1, tmp, boxHeight);
            g.DrawRectangles(borderPen, new RectangleF[] { box });
            if (value)
            {
                g.DrawLine(borderPen, new PointF(box.X + 0.5f, box.Y + box.Height / 2), new PointF(box.X + box.Width / 2, box.Bottom - 0.5f));
                g.DrawLine(borderPen, new PointF(box.X + box.Width / 2, box.Y + box.Height - 0.5f), new PointF(box.X - 0.5f + box.Width, box.Y + 0.5f));
            }

        }
        /// <summary>
        /// Compares the row's bottom with MarginBounds.Y + Height, the margin's bottom. Example: Y
        /// 50 and Height 1000 give a limit of 1050, so a 30-high row starting at 1030 (bottom 1060)
        /// is refused and its index is saved so the next ResumePrint starts with it. A row taller
        /// than the printable area is refused on every call. A row that fits leaves all state
        /// unchanged.
        /// </summary>
        private bool allowPrint(float currentY, PrintableRow row, RectangleF MarginBounds)
        {
            bool returnFlag = true;
            if (row.Height + currentY > MarginBounds.Height + MarginBounds.Y)
            {
                lastPrintedRow = row.RowIndex;
                returnFlag = false;
                printingFinished = false;
            }

            return returnFlag;
        }


        /// <summary>
        /// Resumes with measuring allowed; MeasureColumns still runs only while the table has never
        /// been measured.
        /// </summary>
        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return ResumePrint(g, StartPoint, MarginBounds, true);
        }

        /// <summary>
        /// Continues drawing rows from lastPrintedRow, row by row, each row's cells left to right,
        /// until one does not fit or the rows run out. The caption is drawn only if it was never
        /// drawn before, and the headers are repeated when PrintHeadersOnResume is set. The
        /// returned height covers caption, headers, printed rows and trailing padding; the width is
        /// MarginBounds.Width.
        /// </summary>
        public SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds, bool measure)//np. na kolejnej stronie
        {

            if (borderPen != null && borderPen.Color == Color.Empty)
            {
                borderPen = Pens.Black;
            }
            else if (borderPen == null)
                borderPen = Pens.Black;

            // Nested tables are resumed with measure false, so they keep the widths computed for
            // their first part.
            if (!calculated & measure)
                MeasureColumns(g, MarginBounds, StartPoint);

            SizeF newSize = new SizeF();
            float startSizeX = StartPoint.X;
            float startSizeY = StartPoint.Y;
            float tmpStartSizeX = startSizeX;

            // After the caption has been drawn once, the rows move down 5 units instead, and that
            // gap is not added to the returned height.
            if (!namePrinted)
                newSize = printName(g, StartPoint, MarginBounds);
            else
                startSizeY += 5;

            startSizeY += newSize.Height;
            // The first loop draws the header texts at successive column positions and keeps the
            // tallest; the second draws the header grid only for the All style. The rightmost
            // column's lines run on to MarginBounds.Right, closing any gap when the column widths
            // do not add up to the margin width.
            if (PrintHeadersOnResume)
            {
                SizeF biggestSize = new SizeF();
                foreach (PrintableColumn column in colList)
                {
                    SizeF title = printHeader(column, g, tmpStartSizeX, startSizeY, true);
                    if (biggestSize.Height < title.Height)
                        biggestSize = title;
                    tmpStartSizeX += column.Width;
                }
                tmpStartSizeX = startSizeX;
                foreach (PrintableColumn column in colList)
                {
                    if (BorderStyle == DrawCellBording.All)
                    {

                        g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY), new PointF(tmpStartSizeX, startSizeY + biggestSize.Height));
                        g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY), new PointF(tmpStartSizeX + column.Width, startSizeY));
                        g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY + biggestSize.Height), new PointF(tmpStartSizeX + column.Width, startSizeY + biggestSize.Height));
                        if (column.ColumnIndex == colList.Count - 1)
                        {
                            g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY + biggestSize.Height), new PointF(MarginBounds.Right, startSizeY + biggestSize.Height));
                            g.DrawLine(borderPen, new PointF(MarginBounds.Right, startSizeY), new PointF(MarginBounds.Right, startSizeY + biggestSize.Height));

                        }

                        tmpStartSizeX += column.Width;
                    }
                }
                startSizeY += biggestSize.Height;
                newSize.Height += biggestSize.Height;
            }
            tmpStartSizeX = startSizeX;
            // Rows are drawn in rowList order from the saved index; a cell's own font, when set,
            // wins over the table font.
            if (lastPrintedRow >= 0)
            {
                for (long i = lastPrintedRow; i <= rowList.Count - 1; i++)
                {
                    PrintableRow row = getRowByIndex(i);
                    tmpStartSizeX = startSizeX;
                    // The first row that does not fit ends the loop; allowPrint has already stored
                    // its index for the next call.
                    if (allowPrint(startSizeY, row, MarginBounds))
                    {
                        foreach (PrintableCell item in row.CellList)
                        {
                            Font useFont = null;
                            if (item.font != null)
                                useFont = item.font;
                            else
                                useFont = font;
                            PrintableColumn column = getColumnByIndex(item.ColumnIndex);
                            switch (item.ValueType)
                            {
                                case ElementType.Text:

                                    // Text cells here are drawn without the cell's StringFormat
                                    // alignment and without the <b> handling that Print applies.
                                    g.DrawString(item.Content.ToString(), useFont, Brushes.Black, new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height));
                                    break;
                                case ElementType.Boolean:

                                    drawScaledBoolean(g, new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height), (bool)item.Content);
                                    break;
                                case ElementType.Evaluate:

                                    // PASS is drawn green, FAIL red and any other Evaluate value
                                    // black.
                                    Eval tmp = (Eval)item.TAG;
                                    Brush toUse = null;
                                    if (tmp.Evaluate == Model.DostawcyDanych.Settings.Evaluate.PASS)
                                    {
                                        toUse = Brushes.Green;
                                    }
                                    else if (tmp.Evaluate == Model.DostawcyDanych.Settings.Evaluate.FAIL)
                                    {
                                        toUse = Brushes.Red;
                                    }
                                    else
                                        toUse = Brushes.Black;
                                    g.DrawString(item.Content.ToString(), useFont, toUse, new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height));
                                    break;
                                case ElementType.Extended:
                                    // An Extended cell starts at the table's left edge and spans
                                    // the whole margin width, whatever column it belongs to.
                                    g.DrawString(item.Content.ToString(), useFont, Brushes.Black, new RectangleF(startSizeX, startSizeY, MarginBounds.Width, row.Height));
                                    break;
                                case ElementType.PrintableObject:
                                    ((PrintableObject)item.Content).setFont(font);

                                    // A nested table whose own lastPrintedRow is above 0 is
                                    // resumed without measuring; otherwise it is printed from the
                                    // start with measuring. The margin passed is the cell
                                    // rectangle, so the nested table pages against the cell's
                                    // bottom. Other nested objects are resumed.
                                    if (item.Content is PrintableTable)
                                    {
                                        PrintableTable tableIem = (PrintableTable)item.Content;
                                        if (tableIem.lastPrintedRow > 0)//dostpna wartosc na nowej stronie
                                        {
                                            ((PrintableTable)item.Content).ResumePrint(g, new PointF(tmpStartSizeX, startSizeY), new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height), false);
                                        }
                                        else//zaczynamy na nowej stronie
                                        {
                                            ((PrintableTable)item.Content).Print(g, new PointF(tmpStartSizeX, startSizeY), new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height), true);
                                        }
                                    }
                                    else
                                    {
                                        ((PrintableObject)item.Content).ResumePrint(g, new PointF(tmpStartSizeX, startSizeY), new RectangleF(tmpStartSizeX, startSizeY, column.Width, row.Height));
                                    }

                                    break;

                                case ElementType.Image:
                                    // Images are drawn inset by 2 units, scaled down to the column
                                    // width when wider; the row height may rise here, and because
                                    // borders are drawn after this switch they use the raised
                                    // height.
                                    Image img = (Image)item.Content;
                                    if (img.Width > column.Width)
                                    {
                                        float Wrel = column.Width / img.Width;
                                        g.DrawImage(img, new RectangleF(tmpStartSizeX + 2,
                                            startSizeY + 2, column.Width - 2, img.Height * Wrel - 2));
                                        if (row.Height < img.Height * Wrel)
                                            row.Height = img.Height * Wrel;
                                    }
                                    else
                                    {
                                        g.DrawImage(img, new RectangleF(tmpStartSizeX + 2, startSizeY + 2,
                                            img.Width - 2, img.Height - 2));
                                        if (row.Height < img.Height)
                                            row.Height = img.Height;
                                    }
                                    break;
                            }
                            // Ordinary cells get left, top and bottom lines, and the last column
                            // also gets a line at the right margin; Extended cells get only
                            // vertical lines at both margins.
                            if (bordingStyle == DrawCellBording.All && item.ValueType != ElementType.Extended)
                            {
                                g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY), new PointF(tmpStartSizeX, startSizeY + row.Height));
                                g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY), new PointF(tmpStartSizeX + column.Width, startSizeY));
                                g.DrawLine(borderPen, new PointF(tmpStartSizeX, startSizeY + row.Height), new PointF(tmpStartSizeX + column.Width, startSizeY + row.Height));
                                if (column.ColumnIndex == colList.Count - 1)
                                {
                                    g.DrawLine(borderPen, new PointF(MarginBounds.Right, startSizeY + row.Height), new PointF(MarginBounds.Right, startSizeY));
                                }
                            }
                            else if (bordingStyle == DrawCellBording.All)
                            {
                                g.DrawLine(borderPen, new PointF(MarginBounds.Left, startSizeY), new PointF(MarginBounds.Left, startSizeY + row.Height));
                                g.DrawLine(borderPen, new PointF(MarginBounds.Right, startSizeY), new PointF(MarginBounds.Right, startSizeY + row.Height));
                            }
                            tmpStartSizeX += column.Width;
                        }

                        // Set after each printed row, so the flag ends true only when the loop
                        // runs out of rows without an overflow.
                        newSize.Height += row.Height;
                        startSizeY += row.Height;
                        printingFinished = true;
                    }
                    else
                    {
                        printingFinished = false;
                        break;
                    }
                }
            }
            newSize.Width = MarginBounds.Width;

            // Trailing padding: with Bottom 1000 and the rows ending at 900, remain is 90, so 5 is
            // added; a remain of 1 or less adds nothing.
            float remain = MarginBounds.Bottom - 10 - startSizeY;
            if (remain > 5)
                newSize.Height += 5;
            else if (remain > 1)
                newSize.Height += 1;

            // ResumePrint always adds a further 5 on top of that padding, so the example ends with
            // 10 extra units.
            newSize.Height += 5;
            // For TableOnly the single outline starts at StartPoint and has the returned width and
            // height.
            if (bordingStyle == DrawCellBording.TableOnly)
            {
                g.DrawRectangle(borderPen, StartPoint.X, StartPoint.Y, newSize.Width, newSize.Height);
            }
            return newSize;
        }
        /// <summary>
        /// Splits the column name at &lt;sub&gt; and &lt;/sub&gt; markers into blocks, measures the
        /// whole name in bold italic with the markers removed, and, when print is true, draws the
        /// blocks one under another. Example: "U&lt;sub&gt;ISO&lt;/sub&gt;" gives "U" (size factor
        /// 1, Near) and "ISO" (factor 0.95, Far). A marker at position 0 matches neither branch and
        /// stays in the text of a later block.
        /// </summary>
        private SizeF printHeader(PrintableColumn col, Graphics g, float x, float y, bool print)
        {
            string sub = "<sub>";
            string sub1 = "</sub>";
            BlockText[] tab = new BlockText[] { };
            System.Collections.Generic.List<BlockText> texts = new System.Collections.Generic.List<BlockText>();
            string tmp = col.NAME;
            // The marker-free name is what gets measured, so header width does not count the tag
            // characters.
            string name = col.NAME.Replace(sub1, "").Replace(sub, "");
            // Each pass takes the text before "<sub>" as a normal block, then the text before
            // "</sub>" as a reduced block; text with no further "<sub>" becomes a final Center
            // block, and a missing "</sub>" makes the rest a reduced block.
            while (tmp.Length > 0)
            {
                int index = tmp.IndexOf(sub);
                if (index > 0)
                {
                    BlockText t = new BlockText();
                    t.text = tmp.Substring(0, index);
                    t.sizeModife = 1;
                    t.positionModife = StringAlignment.Near;
                    texts.Add(t);
                    tmp = tmp.Substring(index + sub.Length);
                }
                else if (index == -1)
                {
                    BlockText t = new BlockText();
                    t.text = tmp;
                    t.sizeModife = 1;
                    t.positionModife = StringAlignment.Center;
                    texts.Add(t);
                    break;
                }
                index = tmp.IndexOf(sub1);

                if (index > 0)
                {
                    BlockText t = new BlockText();
                    t.text = tmp.Substring(0, index);
                    t.sizeModife = 0.95f;
                    t.positionModife = StringAlignment.Far;
                    texts.Add(t);
                    tmp = tmp.Substring(index + sub1.Length);
                }
                else if (index == -1)
                {
                    BlockText t = new BlockText();
                    t.text = tmp;
                    t.sizeModife = 0.95f;
                    t.positionModife = StringAlignment.Far;
                    texts.Add(t);
                    break;
                }
            }
            tab = texts.ToArray();

            PointF p = new PointF(x, y);
            SizeF size = new SizeF();
            RectangleF rect = new RectangleF();
            SizeF tmpSize = new SizeF();
            StringFormat s = null;
            // Both orientations measure in bold italic; the vertical format is kept in s so the
            // drawn blocks use the same direction.
            switch (col.HeaderOrientation)
            {
                case Orientation.Vertical:
                    s = new StringFormat(StringFormatFlags.DirectionVertical);
                    tmpSize = g.MeasureString(name, new Font(font, FontStyle.Bold | FontStyle.Italic), new PointF(x, y), s);
                    break;
                case Orientation.Horizontal:
                    s = StringFormat.GenericDefault;
                    tmpSize = g.MeasureString(name, new Font(font, FontStyle.Bold | FontStyle.Italic));
                    break;
            }
            // Without printing, the result is the measured size of the whole name; when printing,
            // its height is replaced by the height of the last drawn block.
            rect = new RectangleF(x, y, tmpSize.Width, tmpSize.Height);
            size = rect.Size;
            if (print)
            {
                // Centring offset: a 100-wide column with a 60-wide header gives 20; a header
                // wider than the column gives 0 instead of a negative shift.
                float tabPlace = (col.Width - tmpSize.Width) / 2;
                if (tabPlace < 0)
                {
                    tabPlace = 0;
                }
                for (int i = 0; i < tab.Length; i++)
                {
                    BlockText a = tab[i];

                    // Each block gets a bold italic font scaled by its factor, so a 10-point table
                    // font draws reduced blocks at 9.5 points.
                    Font b = new Font(font.Name, font.Size * a.sizeModife, FontStyle.Bold | FontStyle.Italic);
                    SizeF c = g.MeasureString(a.text, b, new SizeF(col.Width, 500), s);
                    float y1 = p.Y;
                    float x1 = p.X;
                    // Reduced blocks are moved left by 0.55 times the font size, 5.5 units for a
                    // 10-point font.
                    if (a.positionModife == StringAlignment.Far)
                    {
                        x1 -= (float)(font.Size * 0.55);
                    }
                    RectangleF rect1 = new RectangleF();
                    // Center uses the centring offset; Near and any other alignment, Far included,
                    // start at the column's left edge.
                    switch (col.HeaderTextAligment)
                    {
                        case StringAlignment.Center:
                            rect1 = new RectangleF(x1 + tabPlace, y1, col.Width, 0);
                            break;
                        case StringAlignment.Near:
                        default:
                            rect1 = new RectangleF(x1, y1, col.Width, 0);
                            break;
                    }
                    g.DrawString(a.text, b, Brushes.Black, rect1, s);
                        // Blocks are stacked: each moves the next one down by its measured height
                        // minus 1.
                        p.Y += (float)(c.Height - 1);
                        size.Height = c.Height;
                }
            }
            return size;
        }

        /// <summary>
        /// One header segment produced by printHeader: its text, its font-size factor and its
        /// position flag (Near before a tag, Center for a plain tail, Far for a reduced segment).
        /// </summary>
        struct BlockText
        {
            internal string text;
            internal float sizeModife;
            internal StringAlignment positionModife;
        }

        /// <summary>
        /// Prints from the first row with measuring.
        /// </summary>
        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return Print(g, StartPoint, MarginBounds, true);
        }

        /// <summary>
        /// Draws the caption as a Gainsboro band MarginBounds.Width wide and text height + 6 high,
        /// with the bold text 3 units down, and returns that height. The band's outline uses
        /// Pens.Black and appears only for the All style. Nothing is drawn and namePrinted stays
        /// unchanged when PrintTableDescription is false.
        /// </summary>
        private SizeF printName(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF newSize = new SizeF();
            if (_printTableDescription == false)
            {
                return newSize;
            }

            float startSizeX = StartPoint.X;
            float startSizeY = StartPoint.Y;
            newSize += g.MeasureString(Header, new Font(font, FontStyle.Bold));
            g.FillRectangle(System.Drawing.Brushes.Gainsboro, new RectangleF(startSizeX, startSizeY, MarginBounds.Width, newSize.Height + 6));
            g.DrawString(Header, new Font(font, FontStyle.Bold), Brushes.Black, startSizeX, startSizeY + 3);

            newSize.Height += 6;
            namePrinted = true;
            if (bordingStyle == DrawCellBording.All)
                g.DrawRectangle(Pens.Black, startSizeX, startSizeY, MarginBounds.Width, newSize.Height);
            return newSize;
        }

        /// <summary>
        /// Draws the table from its first row: room check for the caption, caption, optional
        /// measuring, headers, then cells column by column, each column walking down its cells
        /// until one no longer fits. Only the first column's row heights are added to the returned
        /// height. The width returned is MarginBounds.Width.
        /// </summary>
        public SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds, bool measure)
        {
            float startSizeX = StartPoint.X;
            float startSizeY = StartPoint.Y;
            SizeF newSize = new SizeF();
            newSize += g.MeasureString(Header, new Font(font, FontStyle.Bold));
            // Example: Bottom 1000, start Y 980 and a caption 16 high leave 20, less than the 22
            // needed, so nothing is drawn, printingFinished becomes false and the measured caption
            // size is returned.
            if (MarginBounds.Bottom - startSizeY < newSize.Height + 6)
            {
                printingFinished = false;
                return newSize;
            }

            // The caption size replaces the measured size, so with PrintTableDescription false the
            // height starts at 0.
            newSize = printName(g, StartPoint, MarginBounds);

            startSizeY += newSize.Height;
            float startRowPoint = startSizeY;

            if (measure)
                MeasureColumns(g, MarginBounds, new PointF(startSizeX, startRowPoint));

            // False only while the first column is drawn, so each row's height is added to the
            // result once.
            bool firstColl = false;
            if (printColumnHeader)
            {
                SizeF biggestSize = new SizeF();
                float tmpX = startSizeX;
                foreach (PrintableColumn column in colList)
                {
                    SizeF title = printHeader(column, g, tmpX, startSizeY, true);
                    if (biggestSize.Height < title.Height)
                        biggestSize = title;
                    tmpX += column.Width;
                }
                tmpX = startSizeX;
                foreach (PrintableColumn column in colList)
                {
                    if (BorderStyle == DrawCellBording.All)
                    {
                        g.DrawLine(borderPen, new PointF(tmpX, startRowPoint), new PointF(tmpX, startRowPoint + biggestSize.Height));
                        g.DrawLine(borderPen, new PointF(tmpX, startRowPoint), new PointF(tmpX + column.Width, startRowPoint));
                        g.DrawLine(borderPen, new PointF(tmpX, startRowPoint + biggestSize.Height), new PointF(tmpX + column.Width, startRowPoint + biggestSize.Height));
                        if (column.ColumnIndex == colList.Count - 1)
                        {
                            g.DrawLine(borderPen, new PointF(tmpX, startRowPoint + biggestSize.Height), new PointF(MarginBounds.Right, startRowPoint + biggestSize.Height));
                            g.DrawLine(borderPen, new PointF(MarginBounds.Right, startRowPoint), new PointF(MarginBounds.Right, startRowPoint + biggestSize.Height));
                        }
                        tmpX += column.Width;
                    }
                }
                startSizeY += biggestSize.Height;
                newSize.Height += biggestSize.Height;
            }

            // Every column starts at the same Y and walks its own cells; a column with fewer
            // cells, as after a short AddRow, ends higher than the others.
            foreach (PrintableColumn column in colList)
            {
                startRowPoint = startSizeY;
                foreach (PrintableCell item in column.CellList)
                {
                    PrintableRow row = getRowByIndex(item.RowIndex);
                    // Each column stops at the first row that does not fit and stores that row's
                    // index again, so the index that stays is the one from the last column that
                    // overflowed.
                    if (!allowPrint(startRowPoint, row, MarginBounds))
                    {
                        break;
                    }
                    // Borders are drawn before the content, so a height raised by an Image cell
                    // below moves the next row down but does not change the lines already drawn
                    // for this cell.
                    if ((bordingStyle == DrawCellBording.All) && item.ValueType != ElementType.Extended)
                    {
                        g.DrawLine(borderPen, new PointF(startSizeX, startRowPoint), new PointF(startSizeX, startRowPoint + row.Height));
                        g.DrawLine(borderPen, new PointF(startSizeX, startRowPoint), new PointF(startSizeX + column.Width, startRowPoint));
                        g.DrawLine(borderPen, new PointF(startSizeX, startRowPoint + row.Height), new PointF(startSizeX + column.Width, startRowPoint + row.Height));
                        g.DrawLine(Pens.Black, new PointF(startSizeX, startRowPoint + row.Height), new PointF(startSizeX, startRowPoint));
                        if (column.ColumnIndex == colList.Count - 1)
                        {
                            g.DrawLine(borderPen, new PointF(startSizeX, startRowPoint + row.Height), new PointF(MarginBounds.Right, startRowPoint + row.Height));
                            g.DrawLine(borderPen, new PointF(MarginBounds.Right, startRowPoint + row.Height), new PointF(MarginBounds.Right, startRowPoint));
                        }
                    }
                    else if (bordingStyle == DrawCellBording.All && item.ValueType == ElementType.Extended)
                    {
                        g.DrawLine(borderPen, new PointF(MarginBounds.Left, startRowPoint), new PointF(MarginBounds.Left, startRowPoint + row.Height));
                        g.DrawLine(borderPen, new PointF(MarginBounds.Right, startRowPoint), new PointF(MarginBounds.Right, startRowPoint + row.Height));
                    }
                    // The cell's alignment is applied to Text, Evaluate and Extended drawing, but
                    // not to the per-character bold drawing.
                    StringFormat sf = new StringFormat();
                    sf.Alignment = item.aligment;
                    Font useFont = null;
                    if (item.font != null)
                        useFont = item.font;
                    else
                        useFont = font;
                    switch (item.ValueType)
                    {
                        case ElementType.Text:
                            string tmpContent = item.Content.ToString();
                            // Only text holding both "<b>" and "</b>" goes through DrawBoldedText;
                            // any other text is drawn in one call and wraps inside the cell
                            // rectangle.
                            if (!string.IsNullOrEmpty(tmpContent)
                                 && tmpContent.Contains("<b>") && tmpContent.Contains("</b>"))
                            {
                                DrawBoldedText(g, useFont, new RectangleF(startSizeX,
                                    startRowPoint, column.Width, row.Height), tmpContent, sf);
                            }
                            else
                            {
                                g.DrawString(item.Content.ToString(), useFont, Brushes.Black, new RectangleF(startSizeX, startRowPoint, column.Width, row.Height), sf);
                            }
                            break;  
                        case ElementType.Boolean:
                            drawScaledBoolean(g, new RectangleF(startSizeX, startRowPoint, column.Width, row.Height), (bool)item.Content);
                            break;
                        case ElementType.Evaluate:
                            Eval tmp = (Eval)item.TAG;
                            System.Drawing.Brush toUse = null;
                            if (tmp.Evaluate == Model.DostawcyDanych.Settings.Evaluate.PASS) toUse = System.Drawing.Brushes.Green;
                            else if (tmp.Evaluate == Model.DostawcyDanych.Settings.Evaluate.FAIL) toUse = System.Drawing.Brushes.Red;
                            else toUse = System.Drawing.Brushes.Black;
                            g.DrawString(item.Content.ToString(), useFont, toUse, new RectangleF(startSizeX, startRowPoint, column.Width, row.Height), sf);
                            break;
                        // An Extended cell starts at the current column's X and spans the whole
                        // margin width; for a cell in the first column that is the table's left
                        // edge.
                        case ElementType.Extended:
                            g.DrawString(item.Content.ToString(), useFont, Brushes.Black, new RectangleF(startSizeX, startRowPoint, MarginBounds.Width, row.Height), sf);
                            break;
                        // Nested tables are printed with measure false, because MeasureColumns
                        // already measured them through GetSize; the cell rectangle serves as
                        // their margin.
                        case ElementType.PrintableObject:
                            ((PrintableObject)item.Content).setFont(font);
                            if (item.Content is PrintableTable)
                            {
                                ((PrintableTable)item.Content).Print(g, new PointF(startSizeX, startRowPoint), new RectangleF(startSizeX, startRowPoint, column.Width, row.Height), false);
                            }
                            else
                            {
                                ((PrintableObject)item.Content).Print(g, new PointF(startSizeX, startRowPoint), new RectangleF(startSizeX, startRowPoint, column.Width, row.Height));
                            }

                            break;
                        // An image wider than the column is drawn inset by 2 at column width, and
                        // the row height may rise to the image height times column width over
                        // image width; a narrower image is drawn at its own pixel size.
                        case ElementType.Image:
                            Image img = (Image)item.Content;
                            if (img.Width > column.Width)
                            {
                                float Wrel = column.Width / img.Width;
                                float Hrel = row.Height / img.Height;
                                float rel = 0;
                                if (Wrel < Hrel)
                                {
                                    rel = Wrel;
                                }
                                else
                                {
                                    rel = Hrel;
                                }
                                g.DrawImage(img, new RectangleF(startSizeX + 2,
                                    startRowPoint + 2, column.Width - 2, img.Height * rel - 2));
                                if (row.Height < img.Height * Wrel)
                                    row.Height = img.Height * Wrel;
                            }
                            else
                            {
                                g.DrawImage(img, new RectangleF(startSizeX + 2, startRowPoint + 2,
                                    img.Width - 2, img.Height - 2));
                                if (row.Height < img.Height)
                                    row.Height = img.Height;
                            }
                            break;
                    }
                    // Row positions come from this column's cells, so rows line up across columns
                    // only when every column holds the same rows.
                    startRowPoint += row.Height;
                    if (!firstColl)
                        newSize.Height += row.Height;
                }
                startSizeX += column.Width;
                firstColl = true;
            }
            newSize.Width = MarginBounds.Width;

            // Same padding as in ResumePrint, measured from where the last drawn column ended, but
            // without ResumePrint's further 5.
            float remain = MarginBounds.Bottom - 10 - startRowPoint;
            if(remain > 5)
            newSize.Height += 5;
            else if( remain > 1)
                newSize.Height += 1;

            if (bordingStyle == DrawCellBording.TableOnly)
            {
                g.DrawRectangle(borderPen, StartPoint.X, StartPoint.Y, newSize.Width, newSize.Height);
            }
            return newSize;
        }
        /// <summary>
        /// Draws text one character at a time, switching between the regular and a bold font at
        /// each marker. Example: "a&lt;b&gt;bc&lt;/b&gt;d" becomes "a\tbc\td", drawing "a" regular,
        /// "b" and "c" bold and "d" regular. Any tab already in the text also switches the font.
        /// </summary>
        private void DrawBoldedText(Graphics g, Font font, RectangleF bounds, string value, StringFormat format)
        {
            string delimiter = "\t";
            string newValue = value.Replace
                ("<b>", delimiter).Replace("</b>", delimiter);
            SizeF size = new SizeF();
            PointF cursor = new PointF(bounds.X, bounds.Y);
            Font[] fonts = new Font[] { font, new Font(font, FontStyle.Bold) };
            int index = 0;
            foreach (char c in newValue.ToCharArray())
            {
                if (c == '\t')
                {
                    // index 0 selects the regular font, 1 the bold one.
                    index = index == 1 ? 0 : 1;
                }
                else
                {
                    size = g.MeasureString(c.ToString(),
                        fonts[index], new SizeF(bounds.Width, bounds.Height), format);
                    // A newline moves the cursor down by its measured height and back to the left
                    // edge; there is no other wrapping, so long lines run past the bounds.
                    if (c == '\n')
                    {
                        cursor.Y += size.Height;
                        cursor.X = bounds.X;
                    }
                    else
                    {
                        g.DrawString(c.ToString(), fonts[index], Brushes.Black, cursor);
                        // Each character moves the cursor right by its measured width minus 3.
                        cursor.X += size.Width-3;
                    }
                }
            }
        }
        /// <summary>
        /// Returns colCount values, all empty strings unless the node's last test has more than one
        /// sub-test and the first is not Unknown. In that case the first value becomes a summary:
        /// the test date, the overall result label, a newline, then for each sub-test its type,
        /// evaluation, measured value and limit. prepareTable* adds these values as an extra row
        /// and marks its cells Extended.
        /// </summary>
        private object[] GetValuesForExtendedNode(Model.Obiekty.itemNode node, Controler.Controler controler, int colCount)
        {
            object[] fill = new object[colCount];
            for (int i = 0; i < colCount; i++)
            {
                fill[i] = string.Empty;
            }
            Model.Obiekty.Test tmp = controler.getLastTestForNode(node);
            if (tmp != null)
            {
                System.Collections.Generic.IList<Model.Obiekty.TestPrototype> currentTests = controler.getTests(tmp);
                if (currentTests.Count > 1 && currentTests[0].TestType != Model.DostawcyDanych.Settings.TestType.Unknown)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(tmp.Date.ToShortDateString() + " ");
                    // The result label is looked up with a key made from the enum's numeric value,
                    // e.g. 3 gives "eval3", and the enum's name is passed as the third argument.
                    sb.Append(controler.readString("Printing", "PAT_EvaluateReport", "Test result") + ": " + controler.readString("Evaluate", "eval" + (int)tmp.Evaluate, tmp.Evaluate.ToString()) + "\n");
                    foreach (var item in currentTests)
                    {
                        // Sub-tests of type Unknown are left out of the summary.
                        if (item.TestType != TestType.Unknown)
                        {
                            sb.Append(item.TestType.ToString() + " " + item.Evaluation + ", ");
                            sb.Append(controler.readString("Printing", "PrintingEval", "Result") + " " + Model.ValueOperation.ParseToAwesomeValue(item.mainMeasure) + controler.readString("Printing", "PrintingLimit", "Limit") + " " + Model.ValueOperation.ParseToAwesomeValue(item.mainLimit) + " ");
                        }
                    }
                    // Only the first value is filled, so the Extended cell of the first column
                    // carries the whole summary while the others stay empty.
                    fill[0] = sb.ToString();
                }
            }
            return fill;
        }

        /// <summary>
        /// Returns the short date of the node's last test, or an empty string when there is none.
        /// nextTest is that date moved by getTestOffset months, with DateTime.AddMonths clamping to
        /// the last valid day of the target month, or "---" without a test.
        /// </summary>
        private string GetLastTestDateTxt(Model.Obiekty.itemNode node, Controler.Controler controler, out string nextTest)
        {
            nextTest = "---";
            Model.Obiekty.Test tmp = controler.getLastTestForNode(node);
            if (tmp != null)
            {
                nextTest = tmp.Date.AddMonths(controler.getTestOffset(node)).Date.ToShortDateString();
                return tmp.Date.ToShortDateString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Returns the associated person's name and surname separated by a space, or an empty
        /// string when no person is associated.
        /// </summary>
        private string GetContactPersonData(Model.Obiekty.itemNode node, Controler.Controler controler)
        {
            Model.Obiekty.ContactPerson person = controler.asociatedPerson(node);
            string returnString=string.Empty;
            if (person != null)
            {
                returnString += person.Name + " " + person.Surrname;
            }
            return returnString;
        }
        /// <summary>
        /// Sets the caption, borders and header flags, then appends 12 columns and one 12-value row
        /// per node, numbered from 1; with isExtended each node also gets an Extended detail row.
        /// Columns are appended, not replaced, so calling a prepareTable* method twice on one
        /// instance doubles them.
        /// </summary>
        public void prepareTableDevice(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler,bool isExtended)
        {
            Header = controler.readString("Printing", "PrintDevice", "Device list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintSerialNo", "Serial no."), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintProd", "Manufacturer"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintType", "Type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintProdDate", "Production date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintSecClass", "Protection class"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCycle", "Cycle"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                // Array initializers run left to right, so GetLastTestDateTxt has filled nt before
                // the next-test value is read. The last value from getTestOffset is not a string
                // and AddRow stores it through ToString(). The protection-class text is looked up
                // by the node's Value9 text and followed by the node's "Fuse" value.
                AddRow(new object[] {
                    lp.ToString(),
                    GetLastTestDateTxt(item, controler, out nt),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler),
                    nt,
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value6),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value16),
                    controler.readString("ProtectionCLass", item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value9), " ") + " " + item.getTextValue("Fuse"),
                    controler.getTestOffset(item)
                });
                // The detail row is made through the out overload so its cells can be switched to
                // Extended after they are created.
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }

        /// <summary>
        /// Same layout as prepareTableDevice with 10 columns; the address joins Value1, the node's
        /// "nr" value and Value2, and the mains text joins Value6, Value7 with "V/ " and Value8
        /// with "Hz".
        /// </summary>
        public void prepareTableObject(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintObject", "Device list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal); 
            AddColumn(controler.readString("Printing", "PrintAdrInfo", "Full address"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintMains", "Mains"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintMeterSn", "Meter sn."), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "MeterValue", "Meter value"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
               
                string nt=string.Empty;
                AddRow(new object[] {
                    lp.ToString(),
                    GetLastTestDateTxt(item, controler, out nt),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1) +" "+ item.getTextValue("nr") +" "+ item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2),                                                             
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler),
                     nt,
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value6)+" "+ item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value7)+"V/ "+ item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value8)+"Hz",
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value9),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value10)
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Four columns: number, short name, name and contact person.
        /// </summary>
        public void prepareTableGroup(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintGroup", "Groups list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                AddRow(new object[] {
                    lp.ToString(),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler)
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Seven columns; the room parameter text joins Value1, Value2 and Value3, each followed by
        /// "[m]" and separated by "/ ".
        /// </summary>
        public void prepareTableRoom(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintRoom", "Room list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintRoomInfo", "Room parameters"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                AddRow(new object[] {
                    lp.ToString(),
                     GetLastTestDateTxt(item, controler, out nt),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1)+"[m]/ "+ item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2)+"[m]/ "+ item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3)+"[m]",                   
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler),
                    nt
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Ten columns; the type text is looked up by the node's Value1 text, with that same text
        /// passed as the third argument, and " mm^2" is removed from the profile value.
        /// </summary>
        public void prepareTableMesuring_Point(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintMesuring_Point", "Mesuring points list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintPointType", "Type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableType", "Cable type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableCount", "Cable count"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableS", "Profile") + "[mm²]", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                AddRow(new object[] {
                                        lp.ToString(),
                    GetLastTestDateTxt(item, controler, out nt),
                    controler.readString("MesPointType",item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1),item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1)),                                                             
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2),
                     item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4).Replace(" mm^2", ""),                   
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),
                    item.Name,
                    GetContactPersonData(item, controler),
                    nt
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Ten columns; Value4 is placed in the fifth column and Value3 in the sixth.
        /// </summary>
        public void prepareTableRCD(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintRCD", "RCD list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintPointType", "Type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintRCDChara", "Characteristic"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNominalCurrent", "Nominal current"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintOffCurrent", "Differential current disabling"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                AddRow(new object[] { 
                     lp.ToString(),
                    GetLastTestDateTxt(item, controler, out nt),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2),                   
                     item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4), 
                     item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler),
                    nt
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Eleven columns; " mm^2" is removed from the profile value, as for measuring points.
        /// </summary>
        public void prepareTableEL_Circuit(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            Header = controler.readString("Printing", "PrintEL_Circuit", "Circuits list");
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintLastTestD", "Last test"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintPointType", "Type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintRCDChara", "Characteristic"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNominalCurrent", "Nominal current"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableS", "Profile") + "[mm²]", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableCount", "Cable count"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintEvidenceNo", "Id"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PAT_contactPerson", "Contact person"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintNextTestD", "Next test date"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            int lp = 1;
            foreach (var item in nodeList)
            {
                string nt=string.Empty;
                AddRow(new object[] { 
                    lp.ToString(),
                    GetLastTestDateTxt(item, controler, out nt),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2),                   
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value5),
                     item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4).Replace(" mm^2", ""),                   
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3),
                    item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName),                   
                    item.Name,
                    GetContactPersonData(item, controler),
                    nt
                });
                if (isExtended)
                {
                    System.Collections.Generic.List<PrintableCell> returnList;
                    AddRow(GetValuesForExtendedNode(item, controler, colList.Count), out returnList);
                    foreach (var f in returnList)
                    {
                        f.ValueType = PrintableTable.ElementType.Extended;
                    }
                }
                lp++;
            }
        }
        /// <summary>
        /// Builds the measuring-point table and only then replaces the caption; the reverse order
        /// would leave the measuring-point caption, because the called method sets Header itself.
        /// </summary>
        public void prepareTableMachine(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            prepareTableMesuring_Point(nodeList, controler, isExtended);
            Header = controler.readString("Printing", "PrintMachine", "Machine list");
        }
        /// <summary>
        /// Builds the group table, then replaces its caption, in the same order as
        /// prepareTableMachine.
        /// </summary>
        public void prepareTableGround(System.Collections.Generic.List<Model.Obiekty.itemNode> nodeList, Controler.Controler controler, bool isExtended)
        {
            prepareTableGroup(nodeList, controler, isExtended);
            Header = controler.readString("Printing", "PrintGround", "Ground list");
        }

        #region PE
        /// <summary>
        /// Replaces null entries with string.Empty so every slot passed to AddRow is a string.
        /// </summary>
        private void applySafeValue(string[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (string.IsNullOrEmpty(array[i]))
                    array[i] = string.Empty;
            }
        }
        /// <summary>
        /// Copies values from sub-tests into fixed slots of the 16-value array whose order follows
        /// the columns generateTable adds: IDN_UIDN to 11, IDN_ta to 13, ZLPE to 5 and 6, RINS to
        /// 10. Other test types are ignored, and a later sub-test of the same type overwrites an
        /// earlier one.
        /// </summary>
        private void apllyValues(System.Collections.Generic.List<Model.Obiekty.TestPrototype> subTest, string[] array)
        {
            foreach (var item in subTest)
            {
                switch (item.TestType)
                {
                    case TestType.IDN_UIDN: array[11] = item.getValue(ETCXmlParser.TestsStructure.ValueIDN_UIDN.TableField.UIDN); break;
                    case TestType.IDN_ta:
                        array[13] = item.getValue(ETCXmlParser.TestsStructure.ValueIDN_ta.TableField.ta);
                        break;
                    case TestType.ZLPE:
                        array[5] = item.getValue(ETCXmlParser.TestsStructure.ValueZLPE.TableField.ZLPE);
                        array[6] = item.getValue(ETCXmlParser.TestsStructure.ValueZLPE.TableField.IK);
                        // a ZLPE record of this program holds no measured current (I meas)
                        break;
                    case TestType.RINS:
                        array[10] = item.getValue(ETCXmlParser.TestsStructure.ValueRINS.TableField.UISO);
                        break;
                }
            }
        }
        /// <summary>
        /// Sets the caption to the node's path, a slash and the node's name, and appends the 16
        /// columns shared by every generatePE* table.
        /// </summary>
        private void generateTable(Model.Obiekty.itemNode node, Controler.Controler controler)
        {
            Header = controler.GenerateNodePath(node) + "/" + node.Name;
            BorderStyle = Dranelor.Printing.PrintableTable.DrawCellBording.All;
            PrintColumnHeaders = true;
            PrintHeadersOnResume = true;
            AddColumn(controler.readString("Printing", "PrintLp", "No.") + "         ", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintName", "Name"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableType", "Cable Type"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableS", "Profile") + "[mm²]", Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintCableCount", "Cable count"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PrintRCDChara", "Characteristic"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PEin", "In"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PEzs", "Zs"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PEik", "Ik"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PERISO", "Riso"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PErcd", "RCD In"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PE_d_rcd", "IΔn"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PE_Imeas", "I meas"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PE_Time", "ta[s]"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "PE_U_meas", "U meas"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
            AddColumn(controler.readString("Printing", "Evalute", "Evalute"), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
        }
        /// <summary>
        /// Builds the 16-column table and adds one row per test. With a null testList it collects
        /// the node's tests from the day of its last test, midnight to 23:59, limited to
        /// TesterModel.PE2.
        /// </summary>
        public void generatePECustomer(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
          generateTable(node,controler);        
            if (testList == null)
            {
                testList = new System.Collections.Generic.List<Model.Obiekty.Test>();
            	Model.Obiekty.Test test = controler.getLastTestForNode(node);
                DateTime time = test.Date;
                System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel> company = new System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel>();
                company.Add(Model.DostawcyDanych.Settings.TesterModel.PE2);
                testList = controler.getTestForNode(node, time.Date, time.Date.AddHours(23).AddMinutes(59), company);
            }
            int lp = 1;
            foreach (Model.Obiekty.Test item in testList)
            {
                // The array is sized by Columns.Count, which is 16 when generateTable has added
                // the table's only columns.
                string[] test = new string[Columns.Count];
                   
                System.Collections.Generic.List<Model.Obiekty.TestPrototype> sub = controler.getTests(item);
                // The evaluation label goes into the last slot first; apllyValues never writes
                // that slot, so it is kept.
                test[test.Length - 1] = controler.readString("Evaluate", "eval" + ((int)item.Evaluate).ToString(), item.Evaluate.ToString());
                test[0] = lp.ToString();
                test[1] = node.Name;
                apllyValues(sub, test);

                applySafeValue(test);
                AddRow(test);
                lp++;
            }
        }
        /// <summary>
        /// Builds the same table as generatePECustomer.
        /// </summary>
        public void generatePEObject(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generatePECustomer(node, testList, controler);
        }
        /// <summary>
        /// Builds the same table as generatePECustomer.
        /// </summary>
        public void generatePERoom(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generatePECustomer(node, testList, controler);  
        }
        /// <summary>
        /// Builds the same table as generatePECustomer.
        /// </summary>
        public void generatePEGroup(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generatePECustomer(node, testList, controler);  
        }
        /// <summary>
        /// Builds the same table as generatePECustomer.
        /// </summary>
        public void generatePEGround(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generatePECustomer(node, testList, controler);  
        }
        /// <summary>
        /// Like generatePECustomer, but with a null testList the list stays empty when the node has
        /// no last test; otherwise the day's PE2 tests are fetched and the last test itself is
        /// appended to that list.
        /// </summary>
        public void generatePEMesuring_Point(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generateTable(node,controler);        
            if (testList == null)
            {
                testList= new System.Collections.Generic.List<Model.Obiekty.Test>();
            	Model.Obiekty.Test test = controler.getLastTestForNode(node);
                if (test != null)
                {
                    DateTime time = test.Date;
                    System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel> company = new System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel>();
                    company.Add(Model.DostawcyDanych.Settings.TesterModel.PE2);
                    testList = controler.getTestForNode(node, time.Date, time.Date.AddHours(23).AddMinutes(59), company);
                    testList.Add(test);
                }
            }
            int lp = 1;
            foreach (Model.Obiekty.Test item in testList)
            {
                string[] test = new string[Columns.Count];
                   
                System.Collections.Generic.List<Model.Obiekty.TestPrototype> sub = controler.getTests(item);
                test[test.Length - 1] = controler.readString("Evaluate", "eval" + ((int)item.Evaluate).ToString(), item.Evaluate.ToString());
                test[0] = lp.ToString();
                test[1] = node.Name;
                apllyValues(sub, test);

                applySafeValue(test);
                AddRow(test);
                lp++;
            }
        }
        /// <summary>
        /// Same flow as generatePEMesuring_Point: an empty list without a last test, otherwise the
        /// day's PE2 tests plus the last test appended.
        /// </summary>
        public void generatePERCD(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
            generateTable(node,controler);        
            if (testList == null)
            {
                testList= new System.Collections.Generic.List<Model.Obiekty.Test>();
            	Model.Obiekty.Test test = controler.getLastTestForNode(node);
                if (test != null)
                {
                    System.DateTime time = test.Date;
                    System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel> company = new System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel>();
                    company.Add(Model.DostawcyDanych.Settings.TesterModel.PE2);
                    testList = controler.getTestForNode(node, time.Date, time.Date.AddHours(23).AddMinutes(59), company);
                    testList.Add(test);
                }
            }
            int lp = 1;
            foreach (Model.Obiekty.Test item in testList)
            {
                string[] test = new string[Columns.Count];
                   
                System.Collections.Generic.List<Model.Obiekty.TestPrototype> sub = controler.getTests(item);
                test[test.Length - 1] = controler.readString("Evaluate", "eval" + ((int)item.Evaluate).ToString(), item.Evaluate.ToString());
                test[0] = lp.ToString();
                test[1] = node.Name;
                apllyValues(sub, test);

                applySafeValue(test);
                AddRow(test);
                lp++;
            }
        }
        /// <summary>
        /// Builds the same table as generatePEEL_Circuit.
        /// </summary>
        public void generatePEMachine(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
           
            generatePEEL_Circuit(node, testList, controler);
        }
        /// <summary>
        /// Same flow as generatePEMesuring_Point, but each row also takes the node's Value2, the
        /// first word of Value4 and Value3 into slots 2 to 4.
        /// </summary>
        public void generatePEEL_Circuit(Model.Obiekty.itemNode node, System.Collections.Generic.List<Model.Obiekty.Test> testList, Controler.Controler controler)
        {
          
            generateTable(node, controler);
            if (testList == null)
            {
                testList = new System.Collections.Generic.List<Model.Obiekty.Test>();
                Model.Obiekty.Test test = controler.getLastTestForNode(node);
                if (test != null)
                {
                    System.DateTime time = test.Date;
                    System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel> company = new System.Collections.Generic.List<Model.DostawcyDanych.Settings.TesterModel>();
                    company.Add(Model.DostawcyDanych.Settings.TesterModel.PE2);
                    testList = controler.getTestForNode(node, time.Date, time.Date.AddHours(23).AddMinutes(59), company);
                    testList.Add(test);
                }
            }
            int lp = 1;
            foreach (Model.Obiekty.Test item in testList)
            {
                string[] test = new string[Columns.Count];
                   
                System.Collections.Generic.List<Model.Obiekty.TestPrototype> sub = controler.getTests(item);
                test[test.Length - 1] = controler.readString("Evaluate", "eval" + ((int)item.Evaluate).ToString(), item.Evaluate.ToString());
                test[0] = lp.ToString();
                test[1] = node.Name;
                test[2] = node.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2);                   
                string v = node.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4);
                // Only the part before the first space is kept, so "2.5 mm^2" becomes "2.5"; an
                // empty value leaves the slot null until applySafeValue makes it empty.
                if (!string.IsNullOrEmpty(v))
                test[3] = v.Split(' ')[0];                                                         
                test[4] = node.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3);   
                apllyValues(sub, test);

                applySafeValue(test);
                AddRow(test);
                lp++;
            }
        }
        #endregion
    }
}
