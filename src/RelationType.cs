/// <summary>
/// The two relation lists: friends and the blocked (bad guy) list.
/// </summary>
public enum RelationType
{
    Relation_Friend,
    Relation_BadGuy,
}
