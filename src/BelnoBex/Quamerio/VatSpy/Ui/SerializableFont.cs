/*
 * Stores a font as a family name, size and style so it can be kept in serialized settings, and
 * rebuilds a Font from those values on demand.
 */
using System.Drawing;

namespace BelnoBex.Quamerio.VatSpy.Ui
{
    public class SerializableFont
    {
        public string Family;
        public float Size;
        public FontStyle Style;

        public SerializableFont()
        {
        }

        public SerializableFont(string family, float size, FontStyle style)
        {
            Family = family;
            Size = size;
            Style = style;
        }

        /// <summary>
        /// Each call creates a new Font, which the caller then owns.
        /// </summary>
        public Font ToFont()
        {
            return new Font(Family, Size, Style);
        }

        public static SerializableFont FromFont(Font font)
        {
            return new SerializableFont(font.FontFamily.Name, font.Size, font.Style);
        }

        public override string ToString()
        {
            // Example: a Bold font of size 9.75 shows as Family, 10pt, Bold. Math.Round rounds
            // halves to even, so a size of 10.5 shows as 10pt.
            return $"{Family}, {System.Math.Round(Size)}pt, {Style}";
        }
    }
}
