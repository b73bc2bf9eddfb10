/// <summary>
/// Names shared by the resource requests: ePath is the Resources folder a request loads from
/// (ResourceManager.AddRequest takes its name).
/// </summary>
public static class GlobalConstant
{
    public enum ePath
    {
        Effect,
    }
}
