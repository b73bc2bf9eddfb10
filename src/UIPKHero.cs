/*
 * Copies the local hero's icon, name, HP, MP and level from Hero.MyHero into the PK panel every
 * frame. The icon atlas is looked up only when the icon name differs from the current sprite, and
 * OnMyIconLoaded applies both the atlas and the sprite name.
 */
using UnityEngine;

public class UIPKHero : MonoBehaviour
{
    public UISprite sp_Hero;
    public UILabel lb_Name;
    public UISlider2 sd_Blood;
    public UISlider2 sd_MP;
    public UILabel lb_LV;

    void UpdateHeroInfor()
    {
        if (sp_Hero.spriteName != Hero.MyHero.IconName)
        {
            sp_Hero.spriteName = Hero.MyHero.IconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(Hero.MyHero.IconName, OnMyIconLoaded);
        }
        if (lb_Name.text != Hero.MyHero.Name)
        {
            lb_Name.text = Hero.MyHero.Name;
        }
        sd_Blood.Set(Hero.MyHero.HP, Hero.MyHero.MaxHP);
        sd_MP.Set(Hero.MyHero.MP, Hero.MyHero.MaxMP);
        lb_LV.text = Hero.MyHero.Level.ToString();
    }

   void OnMyIconLoaded(UIAtlas atlas, string spName)
    {
        sp_Hero.atlas = atlas;
        sp_Hero.spriteName = spName;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateHeroInfor();
    }
}
