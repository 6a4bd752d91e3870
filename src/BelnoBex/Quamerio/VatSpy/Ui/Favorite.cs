/*
 * Describes one entry in a favorites list that can be serialized to XML through its public fields
 * and parameterless constructor; IsHeader is left out of the XML. CompareTo sorts by Type first,
 * then puts a header ahead of the other entries of its type, then orders by Name. ToString indents
 * non-header entries by four spaces, so a sorted list reads as grouped sections.
 */
using System;
using System.Xml.Serialization;

namespace BelnoBex.Quamerio.VatSpy.Ui
{
    public class Favorite : IComparable
    {
        public FavoriteType Type;
        public string Name;
        public string Code;

        [XmlIgnore]
        public bool IsHeader;

        public Favorite()
        {

        }

        public Favorite(FavoriteType type, string name, string code, bool isHeader)
        {
            Type = type;
            Name = name;
            Code = code;
            IsHeader = isHeader;
        }

        /// <summary>
        /// Example: two non-header entries of the same Type named B and A are compared by Name, so
        /// A sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            Favorite fav = obj as Favorite;

            // same type
            if (fav.Type == Type)
            {
                // this is a header so it goes first
                if (IsHeader)
                    return -1;

                // compared is header so it goes first
                if (fav.IsHeader)
                    return 1;

                // compare name
                return Name.CompareTo(fav.Name);
            }
            // compare types
            return Type.CompareTo(fav.Type);
        }

        public override string ToString()
        {
            return (IsHeader ? "" : "    ") + Name;
        }
    }
}
