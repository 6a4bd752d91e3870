/*
 * Defines two serializable map views, each made of a center WorldPoint and a width. KeyBookmark
 * ties a view to a numeric Index. MapBookmark ties it to a Name, which ToString returns for
 * display in lists.
 */
using BelnoBex.Quamerio.VatSpy.Data;

namespace BelnoBex.Quamerio.VatSpy.Ui.Map
{
    public class KeyBookmark
    {
        public int Index;
        public WorldPoint Center;
        public double Width;

        public KeyBookmark()
        {
        }

        public KeyBookmark(int index, WorldPoint ctr, double width)
        {
            Index = index;
            Center = ctr;
            Width = width;
        }
    }

    public class MapBookmark
    {
        /// <summary>
        /// Starts at WorldPoint.Zero, so a MapBookmark made with the parameterless constructor
        /// already has a center. KeyBookmark.Center keeps its type's default value instead.
        /// </summary>
        public WorldPoint Center = WorldPoint.Zero;
        public double Width;
        public string Name;

        public MapBookmark()
        {
        }

        public MapBookmark(WorldPoint ctr, double width, string name)
        {
            Center = ctr;
            Width = width;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
