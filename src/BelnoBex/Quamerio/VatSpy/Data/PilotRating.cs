/*
 * Holds a pilot rating's numeric id and its short and long names.
 */
namespace BelnoBex.Quamerio.VatSpy.Data
{
    public class PilotRating
    {
        public int Id;
        public string ShortName;
        public string LongName;
    }
}
