/*
 * Tracks experience and level, taking each level's threshold from a 30-entry table that Start
 * fills as (i+1)*1000. AddExp adds experience and raises the level while the total exceeds the
 * threshold, stopping at m_nMaxLvl. Start also registers this GameObject with the MainUI found by
 * the UICode tag.
 */
using UnityEngine;

public class PlayerProperty : MonoBehaviour
{
    private const int kMaxLevelCnt = 30;

    public int m_nExp;
    public int m_nLvl;
    public int m_nMaxLvl;
	
	///   下一级经验索引表
	private int     m_nNextLvlExp;  
    private int[]   m_nNextExp = new int[kMaxLevelCnt];
	
	void Start ()
    {
		for( int i=0; i<kMaxLevelCnt; ++i ){ m_nNextExp[i] = (i+1) * 1000 ; }

        GameObject goMainUI = GameObject.FindWithTag("UICode");
		if (goMainUI) {
			MainUI objMainUI = goMainUI.GetComponent<MainUI>();
			if( objMainUI ){ objMainUI.SetLocalPlayer( this.gameObject ); }
		}

        m_nExp      = 0;
        m_nLvl      = 0;
        m_nMaxLvl   = kMaxLevelCnt;
		m_nNextLvlExp	= NextLvlExp( m_nLvl );
	}

		
	///	 	功能 增加经验
	public void AddExp (int nExp)
	{
		m_nExp += nExp;
		
		bool bLvlUp = false;
		// The comparison is strict: 1000 exp at level 0 stays at level 0, while 2500 moves to
		// level 1 (threshold 2000) and then to level 2 (threshold 3000).
		while( m_nExp > m_nNextLvlExp )
		{
			if( m_nLvl >= m_nMaxLvl ){ break; }
			
			m_nLvl ++;
			m_nNextLvlExp = NextLvlExp(m_nLvl);
			
			OnLvlUp();
			bLvlUp = true;
		}
		
		if( bLvlUp )
		{
			
		}
	
	}
	
	///	 	功能 升级所需经验值
	public int NextLvlExp (int nCurLvl)
	{
		if( nCurLvl >= 0 && nCurLvl < kMaxLevelCnt )
		{
			return m_nNextExp[nCurLvl];
		}
		
		return 0;
	}
	
	/// 		存储用 设置当前经验和级别
	public void	SetExpLvl ( int nExp, int nCurLvl )
	{
		m_nExp = nExp;
		m_nLvl = nCurLvl;
		
		m_nNextLvlExp = NextLvlExp(m_nLvl);
	}

	/// 	升级
	private void	OnLvlUp ()
	{
		Debug.Log( "levle up! now "+ m_nLvl);
	}
}
