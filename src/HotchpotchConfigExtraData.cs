using CSVHelper;

/// <summary>
/// 杂项数据
/// </summary>
public class HotchpotchConfigExtraData
{
	/// <summary>
	/// 时间类型
	/// </summary>
	public HotchpotchTimeType eTimeType;
	/// <summary>
	/// 时间类型数据信息
	/// </summary>
	public int[] nTimeDatas;
    /// <summary>
    /// 等级限制
    /// </summary>
    public int nLimitLev;
}
