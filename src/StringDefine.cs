/// <summary>
/// Holds string constants in two regions, one of tag names and one of scene names. Because they are
/// const, each literal is copied into every place that uses it.
/// </summary>
internal static class StringDefine
{
    #region 标识
    internal const string PLAYER_TAG       = "Player";
    internal const string ENEMY_TAG        = "Enemy";
    internal const string OBSTRUCT_TAG     = "Obstruct";
    internal const string CANBREAK_TAG     = "CanBreak";
    internal const string DROPITEM_TAG     = "DropItem";
    internal const string DROPGOLD_TAG     = "DropGold";
    internal const string STOP_TAG         = "Stop";
    internal const string NPC_TAG          = "Npc";
    internal const string UICODE_TAG       = "UICode";
    #endregion

    #region 场景名
    /// <summary>
    /// Several scene values differ from their constant names: LEVEL_START holds LoginGUI and
    /// LEVEL_LOAD holds Switch, so search by the string value as well as by the name.
    /// </summary>
    internal const string LEVEL_START              = "LoginGUI"; 
    internal const string LEVEL_LOGIN              = "RealLogin";
    internal const string LEVEL_SELECT             = "dl_dt_a";
    internal const string LEVEL_LOAD               = "Switch";
    internal const string LEVEL_MyRole             = "dl_xr_b";
    internal const string LEVEL_GUIDER_CHOICE      = "Guder";
    internal const string LEVEL_GUIDER             = "xsc_jx";
    internal const string LEVEL_AliScene           = "AliScene";
    #endregion
}
