/// <summary>
/// The grid of a dynamic list: fixed cells, maxPerLine to a row; the list lays it out at once
/// after adding or removing children.
/// </summary>
public class UIGridTable : UIGrid
{
}
