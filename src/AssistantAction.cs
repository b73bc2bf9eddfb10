//助手活动 枚举
#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum AssistActionType
{
	ASSIST_AWARD_NULL = 0,
	ASSIST_AWARD_LOGIN,
	ASSIST_AWARD_BATTLE,
	ASSIST_AWARD_MONEY,
	ASSIST_AWARD_UPLEVEL,
	ASSIST_AWARD_ACTIVE,
	ASSIST_AWARD_ONLINE,
	ASSIST_AWARD_EQUIP,
	ASSIST_AWARD_ENHANCE,
	ASSIST_AWARD_ARENA,
	ASSIST_AWARD_PVPLEVEL,
	ASSIST_AWARD_HIGHBATTLE,
	ASSIST_AWARD_COUNT,
};
#endif


#if SECOND_COPY // a second copy of a type defined elsewhere; the build uses the other one
public enum AssistUIType
{
	ASSIST_UI_NULL      = 0x00000000,
	ASSIST_UI_INSTANCE  = 0x00000001,
	ASSIST_UI_UPGRADE   = 0x00000002,
	ASSIST_UI_ARENA     = 0x00000004,
	ASSIST_UI_EQUIP     = 0x00000008,
	ASSIST_UI_FORGE     = 0x00000010,
	ASSIST_UI_JADE      = 0x00000020,
	ASSIST_UI_SHOP      = 0x00000040,
	ASSIST_UI_USUALSHOP = 0x00000080,
	ASSIST_UI_BATTLEARRAY = 0x00000100,
	ASSIST_UI_EQUIPBACAK = 0x00000200,
	ASSIST_UI_DARKSHOP   = 0x00000400,
	ASSIST_UI_PRACTICE   = 0x00000800,
	ASSIST_UI_PVPEX = 0x00001000,

}
#endif


public class AssistantAction
{
    public int     id;
    public string  m_Name = string.Empty;
    public int     m_nActivePoint
        {get {
            // Points scale with progress, e.g. 3 done at 10 points each gives 30.
            return m_nCurrentTime * m_nActivePointSingle;}
        }
    public int     m_nCurrentTime;
    public int     m_nMaxTime;
    public int     m_nActivePointSingle;
    public AssistActionType    m_ActionType;
    public AssistUIType        m_UIType;
    public bool    m_bStatus
        {get {return m_nCurrentTime>=m_nMaxTime;}}
	public bool show
	{
		get{
			int value = 0;
			// Compares the configured minimum against hero level (1), VIP level (2) or current
			// mission (3); limit type 0 or an unknown type compares against zero.
			switch(AssistConfig.dic[id].LimitType)
			{
			case 0:
				break;
			case 1:
				value = Hero.MyHero.Level;
				break;
			case 2:
				value = Hero.MyHero.myRoleData.mVIPLevel;
				break;
			case 3:
				value = Hero.MyHero.myRoleData.currMission;
				break;
			}
			// Minimum is inclusive: a limit level of 5 shows the task at level 5.
			if(AssistConfig.dic[id].LimitLevel <=value )
				return true;
			return false;
		}
	}
}
