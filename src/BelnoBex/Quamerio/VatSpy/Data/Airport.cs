/*
 * One record of the [Airports] section; DataManager stores it under its ICAO code and, when one is
 * given, under an alternate code too.
 */
namespace BelnoBex.Quamerio.VatSpy.Data
{
    public class Airport
    {
        public string Icao;
        public string Name;
        public WorldPoint Loc;
        public string FirIcao;

        public Airport(string icao, string name, WorldPoint loc, string firIcao)
        {
            Icao = icao;
            Name = name;
            Loc = loc;
            FirIcao = firIcao;
        }
    }
}
