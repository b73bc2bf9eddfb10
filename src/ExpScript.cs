/*
 * Draws the hero's experience bar as a row of segment sprites. Awake subscribes to hero attribute
 * changes and scene entry and draws once unless the hero is still in its first init. Each
 * notification, whatever attribute it names, redraws the whole bar from Exp and GetUpLevelExp;
 * OnDestroy unsubscribes both handlers.
 */
using UnityEngine;

public class ExpScript : MonoBehaviour
{
    public UISprite[] sp_Fills;
    /// <summary>
    /// Share of a level each segment stands for: with 10 segments it is 0.1.
    /// </summary>
    float oneRate;
    public Vector3 m_orSize = new Vector3(74, 15, 0);
    public Vector3 m_fillSize = new Vector3(70, 10, 0);
	void Awake () 
    {
        Hero.onAttrDataChanged += OnAttrDataChanged;
        oneRate = 1.0f / sp_Fills.Length;
        GameSceneManager.onEnterScene += OnEnterScene;
        if (!Hero.MyHero.m_bFirstInit)
        {
            OnAttrDataChanged(Hero.E_ATTR_DATA.EXP);
        }
    }

    void OnEnterScene()
    {
        OnAttrDataChanged(Hero.E_ATTR_DATA.HP);
    }

    void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        int upExp = Hero.MyHero.GetUpLevelExp();
        // When no positive next-level amount is returned, every segment is drawn full.
        if (upExp <= 0)
        {
            for (int i = 0; i < sp_Fills.Length; i++)
            {
                if (sp_Fills[i].transform.localScale != m_fillSize)
                    sp_Fills[i].transform.localScale = m_fillSize;
                if (sp_Fills[i].type != UISprite.Type.Filled)
                    sp_Fills[i].type = UISprite.Type.Filled;
                if (sp_Fills[i].spriteName != "exp_11")
                    sp_Fills[i].spriteName = "exp_11";
                if (sp_Fills[i].fillAmount < 0.999f)
                    sp_Fills[i].fillAmount = 1.0f;
            }
            return;
        }


        // Segments below index are full, segment index is a sliced sprite stretched to the
        // remainder, the rest are emptied: with 10 segments, Exp 340 and upExp 1000, rate 0.34
        // gives index 3 and segment 3 scaled to 74 * 0.4 = 29.6 wide.
        float rate = (float)Hero.MyHero.Exp / (float)upExp;
        float scale = rate / oneRate;
        int index = (int)scale;
        if (index > 10) index = 10;
        for (int i = 0; i < index; i++)
        {
            if (sp_Fills[i].transform.localScale != m_fillSize)
                sp_Fills[i].transform.localScale = m_fillSize;
            if (sp_Fills[i].type != UISprite.Type.Filled)
                sp_Fills[i].type = UISprite.Type.Filled;
            if (sp_Fills[i].spriteName != "exp_11")
                sp_Fills[i].spriteName = "exp_11";
            if (sp_Fills[i].fillAmount < 0.9999f)
                sp_Fills[i].fillAmount = 1.0f;
        }

        // If index has reached the segment count, all segments are full and there is no partial
        // one to draw.
        if (index < sp_Fills.Length)
        {
            float curScan = rate - oneRate * index;
            curScan /= oneRate;
            if (sp_Fills[index].type != UISprite.Type.Sliced)
                sp_Fills[index].type = UISprite.Type.Sliced;
            if (sp_Fills[index].spriteName != "exp_11")
                sp_Fills[index].spriteName = "exp_11";
            Vector3 newScale = new Vector3(m_orSize.x * curScan, m_orSize.y, m_orSize.z);
            if (sp_Fills[index].transform.localScale != newScale)
                sp_Fills[index].transform.localScale = newScale;
            for (int i = index + 1; i < sp_Fills.Length; i++)
            {
                if (sp_Fills[i].transform.localScale != m_fillSize)
                    sp_Fills[i].transform.localScale = m_fillSize;
                if (sp_Fills[i].type != UISprite.Type.Filled)
                    sp_Fills[i].type = UISprite.Type.Filled;
                if (sp_Fills[i].spriteName != "exp_11")
                    sp_Fills[i].spriteName = "exp_11";
                if (sp_Fills[i].fillAmount > 0.00001f)
                    sp_Fills[i].fillAmount = 0f;
            }
        }
    }

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrDataChanged;
        GameSceneManager.onEnterScene -= OnEnterScene;
    }

}
