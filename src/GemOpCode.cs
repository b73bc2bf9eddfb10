/// <summary>
/// Sub-types of the other-message reply numbered on from OtherOpCode's. WISH_TREE_TYPE_TENSTEP is
/// a wish-tree draw type of its own switch.
/// </summary>
public static class GemOpCode
{
    public const byte WISH_TREE_TREE = 34;
    public const byte SINGLE_COPY_CHN = 35;
    public const byte GET_BACK_STAMINA_SUCCESS = 36;
    public const byte FRIENDS_ONLINE_TIME_RETURN = 37;
    public const byte WISH_TREE_TYPE_TENSTEP = 1;
}
