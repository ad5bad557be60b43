using System.Drawing;
using Model.Obiekty;

namespace Dranelor.Printing
{
   /// <summary>
   /// Marks where MestDocument prints the logo and the master data; it prints nothing itself.
   /// </summary>
   class PrintableMasterData:PrintableObject
    {
        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return SizeF.Empty;
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return SizeF.Empty;
        }

        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            return SizeF.Empty;
        }

        public override void setFont(Font font)
        {
        }
    }
}
