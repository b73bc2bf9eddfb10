/// <summary>
/// One trap of the chain a trigger monster sets off (RegionNode.m_ActionTrapInfos).
/// </summary>
[System.Serializable]
public class ActionTrapInfo
{
}
