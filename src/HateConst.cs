/// <summary>
/// Holds fixed hate tuning values as compile-time constants: an upper limit, gains per damage and
/// heal, and a timed decay interval and rate.
/// </summary>
public static class HateConst{
	
	internal const int MAX_HATE=999999;
	
	//最低値
	internal const int m_DecMinRate=20;
	
	//視認
	internal const int m_SawRate=40;
	
	//攻撃を受けた場合のHate増加
	internal const int m_PerDmgVal=2;
	//回復した場合のHate増加
	internal const int m_PerHealVal=1;
	
	
	//時間間隔
	internal const float m_DecInterval=1.0f;
	
	//HateDecInterval毎の減少率
	internal const float m_DecRate=0.05f;
	
	//一定時間攻撃を受けない場合、DecRate減少が平均時以下になる時間
	internal const float m_NoDmgTime=2.0f;
	
	internal const float m_NewHateRate=1.1f;
	
}
