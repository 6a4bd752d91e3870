/*
 * Kinds of item that can be marked as a favourite.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui {
    public enum FavoriteType {
        Airport,
        FIR,
        Country
    }
}
