public enum OpGuildCastle
{
    CompleteState = 17,
    Castle_KuangqiId = 18,
    /// <summary>The castle question's answer: whether the war is on; the castle's state, as a guardian's in the guardians' list.</summary>
    WarOpen = 19,
    Status = 20,
}
