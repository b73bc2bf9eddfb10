/// <summary>
/// ActivityConfig.AboutPayment: how an activity relates to payment; -1 (no member) means not at
/// all, and ActivityStr keys its text on the number.
/// </summary>
public enum AboutPayment
{
    Payment = 0,
    IsShow = 1,
    IsMonthCard = 2,
}
