/*
 * Holds the data pieces of a printed table; none of these types draws anything. Cells carry
 * content, value type, alignment, font and an optional tag. Columns and rows each keep their own
 * list of cells along with an index. Eval pairs an evaluation value with its display text and is
 * set as the TAG of Evaluate cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZedGraph;

namespace Dranelor.Printing
{
    /// <summary>
    /// The report code stores this as the TAG of cells whose ValueType is Evaluate, so the cell
    /// carries both the looked-up text and the raw evaluation value.
    /// </summary>
    public class Eval
    {
        Model.DostawcyDanych.Settings.Evaluate evalType;
        string EvalText;
        public string Text
        {
          get { return EvalText; }
          set { EvalText = value; } 

        }

        public Model.DostawcyDanych.Settings.Evaluate Evaluate
        {
          get { return evalType; }
          set { evalType = value; }
        }

    
       

    
    }

    public class PrintableCell
    {
        PrintableTable.Orientation orient;
        PrintableTable.ElementType type;
        /// <summary>
        /// Extra payload beside Content; the report code puts an Eval here for Evaluate cells.
        /// </summary>
        public object TAG = null;
        object content = null;
        public System.Drawing.StringAlignment aligment;
        long rowInex = 0;
        long columnIndex =0;
        /// <summary>
        /// New cells start Near-aligned and horizontal, and their font stays null until it is
        /// assigned.
        /// </summary>
        public PrintableCell()
        {
            aligment=StringAlignment.Near;
            orient = PrintableTable.Orientation.Horizontal;
        }

        public Font font;

           public PrintableTable.Orientation CellOrientation
           {
               get { return orient; }
               set { orient = value; }
           }

           public PrintableTable.ElementType ValueType
           {
               get { return type; }
               set { type = value; }
           }

           public object Content
           {
               get { return content; }
               set { content = value; }
           }

           public long RowIndex
           {
               get { return rowInex; }
               set { rowInex = value; }
           }
           public long ColumnIndex
           {
               get { return columnIndex; }
               set { columnIndex = value; }
           }
    }


    public class PrintableColumn
    {
        PrintableTable.Orientation headerOrientation;
        float width;
        string columnName;
        PrintableTable.ElementType type;
        public System.Drawing.StringAlignment HeaderTextAligment;
        private long columnindex = 0;
        List<PrintableCell> cellList;

        public PrintableTable.Orientation HeaderOrientation
        {
            get { return headerOrientation; }
            set { headerOrientation = value; }
        }

        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        public string NAME
        {
            get { return columnName; }
            set { columnName = value; }
        }
        public long ColumnIndex
        {
            get { return columnindex; }
            set { columnindex = value; }
        }

        public PrintableTable.ElementType Type
        { get {return type;}}

        public PrintableColumn(PrintableTable.ElementType type,long ColIndex,StringAlignment HeaderAligment)
        {
            HeaderTextAligment=HeaderAligment;
            this.type = type;
            this.columnindex = ColIndex;

            // Every column starts with an empty cell list.
            cellList = new List<PrintableCell>();
        }


        public List<PrintableCell> CellList
        {
            get { return cellList; }
            set { cellList = value; }
        }

        public void AddCell(PrintableCell cell)
        {
            // Recreates the list if CellList was set to null, so adding a cell to a cleared column
            // still works.
            if (cellList == null) cellList = new List<PrintableCell>();
            cellList.Add(cell);


        }

    }

    public class PrintableRow
    {
        float height;
        private long rowIndex = 0;


        List<PrintableCell> cellList;

        public PrintableTable.ElementType type
        {
           // Reads the first cell's ValueType, so a row must hold at least one cell before this
           // property is read.
           get { return cellList[0].ValueType; }
        }

        public float Height
        {
            get { return height; }
            set { height = value; }
        }



        public PrintableRow(long rowIndex)
        {
            this.rowIndex = rowIndex;
        }

        public long RowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }


        public List<PrintableCell> CellList
        {
            get { return cellList; }
            // The setter appends rather than replaces: each given cell goes through AddCell and
            // gets this row's index, so assigning three cells to a row holding two leaves five.
            set {
                foreach (PrintableCell pc in value) { AddCell(pc); }
            }
        }

        public void AddCell(PrintableCell cell)
        {
            if (cellList == null) cellList = new List<PrintableCell>();
            // Overwrites whatever RowIndex the cell had with this row's index.
            cell.RowIndex = rowIndex;
            cellList.Add(cell);
        }

    }
}
