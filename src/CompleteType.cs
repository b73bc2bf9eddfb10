/// <summary>
/// Copy complete type of collecting items before the time runs out.
/// </summary>
public enum CompleteType
{
    CollectItem = 5,
}
