/// <summary>
/// Tips tied to the hero's level: when the hero reaches a level listed in LevelTipCaonfig, the
/// game tip of that id is queued.
/// </summary>
public class LevelTipManager
{
    bool m_Init;

    public void Init()
    {
        if (m_Init)
        {
            return;
        }
        m_Init = true;
        Hero.onAttrDataChanged += OnAttrDataChanged;
    }

    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (type != Hero.E_ATTR_DATA.LEVEL || null == Hero.MyHero)
        {
            return;
        }
        int level = Hero.MyHero.Level;
        if (LevelTipCaonfig.dic.ContainsKey(level))
        {
            GameTipManager.instance.Push(level, null, null);
        }
    }
}
