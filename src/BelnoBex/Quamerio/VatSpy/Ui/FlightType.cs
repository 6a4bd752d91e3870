/*
 * Flight scope choice, where Either covers both cases.
 */
namespace BelnoBex.Quamerio.VatSpy.Ui {
    public enum FlightType {
        Domestic,
        International,
        Either
    }
}
