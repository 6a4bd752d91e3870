/*
 * Holds a named map view, a centre point plus a width, and shows as its name wherever it is turned
 * into text.
 */
using System.Xml.Serialization;

namespace VATSpy
{
    public class MapBookmark
    {
        /// <summary>
        /// Starts at the origin, so a bookmark made with the empty constructor is centred at (0, 0)
        /// until it is set.
        /// </summary>
        public WorldPoint Center = new WorldPoint(0.0, 0.0);
        public double Width;
        public string Name;

        public MapBookmark() { }

        public MapBookmark(WorldPoint ctr, double width, string name) {
            this.Center = ctr;
            this.Width = width;
            this.Name = name;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
