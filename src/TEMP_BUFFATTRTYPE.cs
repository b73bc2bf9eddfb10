/// <summary>
/// Be-attack types of Health.OnDamage, in the order of the damage text styles (RoleData
/// TEXTSTYLE_*): every type below ATTR_RECOVERHP is damage; ATTR_RECOVERHP heals hp and
/// ATTR_MANACOST restores mana.
/// </summary>
public enum TEMP_BUFFATTRTYPE
{
    ATTR_NORMALDEF = 0,
    ATTR_STONE = 1,
    ATTR_BASH = 2,
    ATTR_WIND = 3,
    ATTR_NOSKILL = 4,
    ATTR_SUBORDINATE = 5,
    ATTR_MELEEATTACK = 6,
    ATTR_RECOVERHP = 7,
    ATTR_MANACOST = 8,
}
