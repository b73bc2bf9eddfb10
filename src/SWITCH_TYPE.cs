/// <summary>
/// Two values by declaration order: LGOIN is 0 and LOADING_SCENE is 1.
/// </summary>
public enum SWITCH_TYPE
{
    LGOIN,
    LOADING_SCENE
};
