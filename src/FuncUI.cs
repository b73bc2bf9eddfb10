/// <summary>
/// Two values numbered explicitly from 1, so the default 0 names neither.
/// </summary>
public enum FuncUI
{
    FuncUI_CommonUI = 1,
    FuncUI_EnterCopy = 2,
}
