/// <summary>
/// Buff table holder that GameConfig keeps a slot for; buff rows themselves load through
/// buffconfig.
/// </summary>
public class BuffDatabase
{
}
