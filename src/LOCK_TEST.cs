/// <summary>
/// Lock object shared by a peer's worker loop and its disconnect, taken with Monitor.
/// </summary>
public class LOCK_TEST
{
}
