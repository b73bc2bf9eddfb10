/// <summary>
/// A UITable that lays its children out in one row.
/// </summary>
public class UITableRow : UITable
{
    void Awake()
    {
        columns = 0;
    }
}
