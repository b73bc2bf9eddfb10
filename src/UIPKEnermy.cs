/*
 * Shows one arena opponent's portrait, name and health bar, chosen by mIndex, and refreshes them
 * from ArenaManager every frame. The root object is hidden while mIndex is not below
 * RankOpponents.Count, and shown again once an opponent exists at that slot. The icon atlas is
 * requested only when the sprite name changes, and OnAtlasLoaded assigns it when it is found.
 */
using System;
using System.Linq;
using UnityEngine;

public class UIPKEnermy : MonoBehaviour
{
    public UISprite sp_Enermy;
    public UILabel lb_Name;
    public UISlider2 sd_Blood;
    public int mIndex;
    public GameObject go_Root;

    /// <summary>
    /// Looked up once from the opponent at mIndex and then kept, so later frames reuse the same
    /// component without searching again.
    /// </summary>
    Health health;

     void OnAtlasLoaded(UIAtlas atlas,string spriteName)
    {
        sp_Enermy.atlas = atlas;
    }

    void UpdateEnermyInfo()
    {
        if (mIndex >= ArenaManager.MyArenaManager.RankOpponents.Count)
        {
            if (go_Root.activeSelf)
            {
                go_Root.SetActive(false);
            }
        }else
        {
            if (!go_Root.activeSelf)
            {
                go_Root.SetActive(true);
            }
        RoleDataRaw enermyRole= ArenaManager.MyArenaManager.m_MultiOpponents[mIndex];
        if (sp_Enermy.spriteName != enermyRole.IconName)
        {
            sp_Enermy.spriteName = enermyRole.IconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp_Enermy.spriteName, OnAtlasLoaded);
        }
        if (lb_Name.text != enermyRole.RoleName)
        {
            lb_Name.text = enermyRole.RoleName;
        }

        if (health == null && mIndex< ArenaManager.MyArenaManager.RankOpponents.Count)
        {
            health = ArenaManager.MyArenaManager.RankOpponents[mIndex].GetComponent<Health>();         
        }
        // Without a Health component the bar is left untouched.
        if(health!=null)
        {
          sd_Blood.Set(health.health, health.maxHealth);
        }

        }

    }

    // Update is called once per frame
    void Update()
    {
       UpdateEnermyInfo();
    }
}
