/// <summary>
/// Kind of a peerage award slot (Peerages.GetPeerageAwardType): 1 is the rank's attribute bonus;
/// REWARD_BACK marks a slot that holds no award, whose state stays 0.
/// </summary>
public enum RewardType
{
    REWARD_BACK = 0,
}
