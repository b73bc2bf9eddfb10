/// <summary>
/// Be-attack type of a heal shown once (PlayerController's recover).
/// </summary>
public enum AttackObjType
{
    CriticalNomalOnce = TEMP_BUFFATTRTYPE.ATTR_RECOVERHP,
}
