// 联盟Boss掷骰子 掷骰子结果数据
public class GuildPlayerRollResult
{
	public string  m_PlayerName;
	public int     m_nResult;
	public int     m_nIndex;
	/// <summary>
	/// Fields keep their defaults, a null name and zeros, until assigned.
	/// </summary>
	public GuildPlayerRollResult()
	{
	}
}
