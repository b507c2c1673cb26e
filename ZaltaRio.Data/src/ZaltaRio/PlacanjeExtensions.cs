/*
 * Maps PlacanjeKasa payment choices onto PaymentFiskMethodType values, either as the enum member
 * itself or as its underlying integer. The three methods carry the same six cases and the same
 * Cash fallback, so a mapping changed in one must be changed in all three to keep them agreeing.
 */
using Fiskalizacija.Models;

namespace ZaltaRio;

public static class PlacanjeExtensions
{
    public static PaymentFiskMethodType ToPaymentType(this PlacanjeKasa placanje)
    {
        switch (placanje)
        {
            case PlacanjeKasa.Racun:
                return PaymentFiskMethodType.BC;
            case PlacanjeKasa.Gotovina:
                return PaymentFiskMethodType.Cash;
            case PlacanjeKasa.Kartica:
                return PaymentFiskMethodType.Payment;
            case PlacanjeKasa.BusinessCard:
                return PaymentFiskMethodType.Voucher;
            case PlacanjeKasa.Porudzba:
                return PaymentFiskMethodType.Transfer;
            case PlacanjeKasa.Avans:
                return PaymentFiskMethodType.Advance;
            // Values without a case fall back to Cash instead of throwing, so an unmapped payment
            // kind is reported as cash.
            default:
                return PaymentFiskMethodType.Cash;
        }
    }
    /// <summary>
    /// Same table as ToPaymentType, returning the integer value of the chosen member.
    /// </summary>
    public static int PlacanjeToPaymentType(this PlacanjeKasa placanje)
    {
        switch (placanje)
        {
            case PlacanjeKasa.Racun:
                return (int)PaymentFiskMethodType.BC;
            case PlacanjeKasa.Gotovina:
                return (int)PaymentFiskMethodType.Cash;
            case PlacanjeKasa.Kartica:
                return (int)PaymentFiskMethodType.Payment;
            case PlacanjeKasa.BusinessCard:
                return (int)PaymentFiskMethodType.Voucher;
            case PlacanjeKasa.Porudzba:
                return (int)PaymentFiskMethodType.Transfer;
            case PlacanjeKasa.Avans:
                return (int)PaymentFiskMethodType.Advance;
            default:
                return (int)PaymentFiskMethodType.Cash;
        }
    }
    /// <summary>
    /// Plain static overload rather than an extension; casting an int to an enum does not check
    /// that it is defined, so a number matching no PlacanjeKasa member reaches the default case and
    /// yields the integer of Cash.
    /// </summary>
    public static int PlacanjeToPaymentType(int plplacanje)
    {
        PlacanjeKasa placanje = (PlacanjeKasa)plplacanje;
        switch (placanje)
        {
            case PlacanjeKasa.Racun:
                return (int)PaymentFiskMethodType.BC;
            case PlacanjeKasa.Gotovina:
                return (int)PaymentFiskMethodType.Cash;
            case PlacanjeKasa.Kartica:
                return (int)PaymentFiskMethodType.Payment;
            case PlacanjeKasa.BusinessCard:
                return (int)PaymentFiskMethodType.Voucher;
            case PlacanjeKasa.Porudzba:
                return (int)PaymentFiskMethodType.Transfer;
            case PlacanjeKasa.Avans:
                return (int)PaymentFiskMethodType.Advance;
            default:
                return (int)PaymentFiskMethodType.Cash;
        }
    }
}
