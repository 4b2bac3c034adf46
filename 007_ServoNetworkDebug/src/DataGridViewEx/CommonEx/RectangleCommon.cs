/*
 * Centres a rectangle of a given size inside another, returning it in the outer rectangle's
 * coordinates and, through the out parameter, relative to its top-left corner.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ServoNetworkDebug.DataGridViewEx.CommonEx
{
    public class RectangleCommon
    {
        public static Rectangle GetSmallRectOfRectangle(Rectangle rectangle, Size smallSize, out Rectangle absRectangle)
        {
            Rectangle result = new Rectangle();
            absRectangle = new Rectangle();
            absRectangle.Size = smallSize;
            // E.g. outer width 20 and small width 14 give an offset of (20 - 14) / 2 = 3.
            absRectangle.X = (rectangle.Width - smallSize.Width) / 2;
            absRectangle.Y = (rectangle.Height - smallSize.Height) / 2;
            result.Size = smallSize;
            result.X = absRectangle.X + rectangle.X;
            result.Y = absRectangle.Y + rectangle.Y;
            return result;
        }
    }
}
