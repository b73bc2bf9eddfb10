/// <summary>
/// The buff effect command of a remote player's buff event: a continued effect comes with the
/// name of the node it binds to.
/// </summary>
public enum BuffEffectCmdType
{
    Continue_Effect = 1,
}
