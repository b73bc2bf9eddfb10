public enum OpGuildCastle
{
    CompleteState = 17,
    Castle_KuangqiId = 18
}
