/*
 * Builds a window Region from a bitmap, taking the top-left pixel's colour as transparent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telvora.Softphone.WinApp
{
    public class Utilities
    {
        public static Region GetRegion(Bitmap bitmap)
        {
            using GraphicsPath gp = new GraphicsPath();
            // Every colour comparison below is against this pixel's colour.
            Color colorTransparent = bitmap.GetPixel(0, 0);

            int rightX = bitmap.Width - 1;
            int transparent = 0;

            int rowCount = bitmap.Height;
            List<Point> leftPoints = new List<Point>(rowCount);
            List<Point> rightPoints = new List<Point>(rowCount);

            // Walks down the rightmost column, counting rows up to and including the first
            // non-transparent pixel, and moves the right edge left by that count. For example, a
            // width of 100 with the first opaque pixel at row 2 gives rightX = 99 - 3 = 96. If the
            // whole column is transparent, rightX stays at width - 1.
            for (int i = 0; i < bitmap.Height; ++i)
            {
                transparent++;
                if(bitmap.GetPixel(rightX, i) != colorTransparent)
                {
                    rightX = rightX - transparent;
                    break;
                }
            }

            for (int y = 0; y < rowCount; ++y)
            {
                int x = 0;
                for (; x < bitmap.Width; ++x)
                {
                    // The second test does not depend on x, so any row whose rightX pixel is
                    // transparent finds no match and is skipped.
                    if ((colorTransparent != bitmap.GetPixel(x, y)) && (colorTransparent != bitmap.GetPixel(rightX, y)))
                    {
                        break;
                    }
                }

                if (x >= bitmap.Width) continue;

                leftPoints.Add(new Point(x, y));
                rightPoints.Add(new Point(rightX + 1, y));
            }

            // Left edges run top to bottom and right edges, reversed, run bottom to top, so
            // together they trace one closed outline.
            rightPoints.Reverse();
            leftPoints.AddRange(rightPoints);

            // With two or fewer points, no polygon is added and the region is built from an empty
            // path.
            if (leftPoints.Count > 2) gp.AddPolygon(leftPoints.ToArray());
            return new Region(gp);
        }
    }
}
