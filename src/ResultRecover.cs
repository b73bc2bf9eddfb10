/// <summary>
/// Three result codes, 0 to 2, each named for an outcome of a recovery.
/// </summary>
public enum ResultRecover
{
    TIME_MAX = 0,
    GEM_NOT_ENOUGH = 1,
    SUCCESS = 2
}
