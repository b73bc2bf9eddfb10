/// <summary>
/// Kinds of ArenaManager.ApplyGetChallengeGift: 0 a single floor, 1 the full clear (the peak), 2 the rank.
/// </summary>
public enum ChallengeGiftType
{
    CHALLENGE_GIFT_PEAK = 1,
}
