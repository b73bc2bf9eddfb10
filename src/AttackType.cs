/// <summary>
/// Element of a trap's attack; None is no element.
/// </summary>
public enum AttackType
{
    None,
}
