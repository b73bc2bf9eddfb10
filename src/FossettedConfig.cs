/// <summary>
/// Kinds of value a buff can adjust, as PlayerController passes them to BuffFixHeroAttrData.
/// </summary>
public class FossettedConfig
{
    public enum DAMAGEFIXTYPE
    {
        CON_HAO,
    }
}
