/*
 * Hands out colours from a fixed palette of nine, never the same one twice in a row.
 */
using System;
using System.Drawing;

namespace Dranelor.Printing
{
    class Helper
    {
        private static  Random random = new Random(DateTime.Now.Millisecond);
        
        private static readonly  Color[] allowedColors = new Color[]{ Color.DarkRed,Color.Blue,Color.Black,Color.Green,
                                                                    Color.DarkGray,Color.DarkOrange,Color.DarkGreen,Color.DarkViolet,Color.PowderBlue};
        
        
        private static Color _prevColor;
        
        public static Color randomColor { get{
            Color clr = Color.Empty;
            // Draws again whenever the pick equals the previous colour; the first call compares
            // against the default Color value.
            do
            { 
                clr = allowedColors[random.Next(0, allowedColors.Length)];
            } while (clr == _prevColor);

            _prevColor = clr;
            return clr;
        
        
        }}

    }
}
