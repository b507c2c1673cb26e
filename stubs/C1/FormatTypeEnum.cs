// Stand-in for the vendor's C1.Win.C1Input.FormatTypeEnum: how an input formats its value.
namespace C1.Win.C1Input
{
    public enum FormatTypeEnum
    {
        DefaultFormat, UseEditFormat, CustomFormat, GeneralNumber, Currency, Percent, Integer, ShortDate, LongDate
    }
}
