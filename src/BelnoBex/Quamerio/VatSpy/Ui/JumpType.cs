/*
 * Kinds of code a jump can resolve to.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui {
    public enum JumpType {
        Unknown,
        Airport,
        FIR,
        CountryCode,
        CountryName
    }
}
