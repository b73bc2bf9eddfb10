/// <summary>
/// The operation code SinglePet.ApplySummonPet sends when the hero's skill card calls the pet:
/// the same as Pet.OPERATYPE.SUMMON.
/// </summary>
public enum SummonReasonType
{
    Card_NormalSummonPet = 1,
}
