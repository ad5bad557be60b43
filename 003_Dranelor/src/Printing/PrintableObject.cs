using Model.Obiekty;
using System.Drawing;

namespace Dranelor.Printing
{
   /// <summary>
   /// Abstract class to define print able object
   /// </summary>
 abstract  public class PrintableObject
    {
       /// <summary>
       /// endPage is exposed as FinishCurrentPage. printingFinished starts true, so an object that
       /// never sets it counts as done.
       /// </summary>
       protected bool endPage = false;
       protected bool printingFinished = true;
        /// <summary>
       /// Method print object or part of this object that didn't fit on page after using this method printable object must call ResumePrint methodd to continue 
       /// printing (optional).
        /// </summary>
        /// <param name="g">Grapich reference</param>
        /// <param name="StartPoint">Page starting point for object</param>
        /// <param name="MarginBounds">Page margins(page size withoud margins)</param>
        /// <returns>Size of printed object</returns>
        public abstract SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds);
        /// <summary>
        /// Continue printing the object that did't fit on page
        /// </summary>
        /// <param name="g"></param>
        /// <param name="StartPoint"></param>
        /// <param name="MarginBounds"></param>
        /// <returns></returns>
       public abstract SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds);
        /// <summary>
        /// Get size of printable object 
        /// </summary>
        /// <param name="MarginBounds">Page margins(page size withoud margins)</param>
        /// <param name="CurrentPoint">Current position on page</param>
        /// <returns></returns>
       public abstract SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint);
       /// <summary>
       ///  Indicate that object want to be printed on separate page
       /// </summary>
       public bool FinishCurrentPage
       {
           get { return endPage; }
           set { endPage = value; }
       }
       /// <summary>
       /// Indicate that object printing is finished true-printing finished false-printing not finished
       /// </summary>
       public bool Finished
       {
           get { return printingFinished; }
       }

       public abstract void setFont(Font font);
    }
}
