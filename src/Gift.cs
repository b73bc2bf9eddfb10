
// 赠予：物品名称和数量
public class Gift {
	public GiftType m_GType;
	/// <summary>
	/// Amount granted of the gift type.
	/// </summary>
	public int m_GNum;
}
