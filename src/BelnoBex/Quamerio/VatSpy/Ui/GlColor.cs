/*
 * Holds an RGB color as floats from 0 to 1 and converts it to and from System.Drawing.Color on a
 * 255 scale. Alpha is not kept, so ToColor always returns an opaque color.
 */
using System.Drawing;

namespace BelnoBex.Quamerio.VatSpy.Ui
{
    public struct GlColor
    {
        public float Red;
        public float Green;
        public float Blue;

        public GlColor(float r, float g, float b)
        {
            Red = r;
            Green = g;
            Blue = b;
        }

        public Color ToColor()
        {
            // The cast truncates: 0.5 gives 127, and FromColor then maps 127 back to about 0.498.
            // A component above 1 gives a value over 255, and FromArgb throws for it.
            return Color.FromArgb(
                (int) (Red * 255d),
                (int) (Green * 255d),
                (int) (Blue * 255d)
            );
        }

        public static GlColor FromColor(Color color)
        {
            return new GlColor(
                color.R / 255f,
                color.G / 255f,
                color.B / 255f
            );
        }
    }
}
