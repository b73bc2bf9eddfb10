/// <summary>
/// Sub-operations of the skill resource operation, sent under OpParam.ResourceInfo_Type.
/// </summary>
public enum OpReourceParam
{
    GetSkillEquip = 1,
    Levelup = 2,
    FocusLevelUp = 3,
    Reset = 4,
    FocusReset = 5
}
