/// <summary>
/// BuffManager sends a buff effect change to the others under the event their BuffEffectInput reads.
/// </summary>
public static class GameCmd
{
    public const byte OPT_RP_DEL_BUFF_LOGIC_STATE = Constants.EV_BUFF_EFFECT;
}
