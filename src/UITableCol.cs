/// <summary>
/// A UITable that lays its children out in one column, each under the one before.
/// </summary>
public class UITableCol : UITable
{
    void Awake()
    {
        columns = 1;
    }
}
