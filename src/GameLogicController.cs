/*
 * A MonoBehaviour that updates action cooldowns every frame. While enabled, it listens to the
 * hero's attribute changes and shows a floating "gained" tip for several currencies and points.
 * Each handled attribute shows its tip only on an increase, with the gain as the message argument;
 * decreases and unchanged values show nothing. Hero.MyHero must exist whenever the component is
 * enabled, because OnEnable subscribes to it.
 */
using UnityEngine;

/// <summary>
/// 负责游戏更新控制
/// </summary>
public class GameLogicController : MonoBehaviour
{
    public int TextStylePre = 346;

    /// <summary>
    /// Unity calls this once per frame, and only while the component is enabled and active.
    /// </summary>
    void Update()
    {
        ActionManager.Instance.UpdateCD();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so disabling and re-enabling never stacks a second
        // handler.
        Hero.MyHero.onSetAttrWithEffect += OnSetAttrChanged;
    }

    void OnDisable()
    {
        Hero.MyHero.onSetAttrWithEffect -= OnSetAttrChanged;
    }

    /// <summary>
    /// For each listed attribute, the gain is newValue minus oldValue. Example: gold going from 100
    /// to 250 shows GetGoldTip with "150". Attribute types not listed are ignored.
    /// </summary>
    void OnSetAttrChanged(Hero.AttrEventArg arg)
    {
        switch (arg.type)
        {
            case Hero.E_ATTR_DATA.GOLD:
                {
                    // Spending, or an unchanged value, shows no tip; the same check guards every
                    // case below.
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetGoldTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.GEM:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetGemTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.SPIRIT:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetSpiritTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.SOULSPLINTER:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetSoulSplinterTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.ENERGY:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetEnergyTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.COURAGEMEDAL:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetCourageMedalTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.GAME_POINT2:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    // The guild blessing flag is consumed here and reset to false, so only the
                    // next point gain is reported as a blessing. That message gets the blessing
                    // name followed by the gain.
                    if (GuildManager.Instance.IsBlessingGetPoint)
                    {
                        GuildManager.Instance.IsBlessingGetPoint = false;
                        string[] tempStrings = new string[] { GuildManager.Instance.BlessingName, (arg.newValue - arg.oldValue).ToString() };
                        UIFontEffectManager.AddFontEffect("BlessingSucceed", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    }
                    else
                    { 
                        // An ordinary point gain shows the generic game-point tip.
                        string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                        UIFontEffectManager.AddFontEffect("GetGamePointTip", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    }
                    
                    break;
                }
            // INHERITCRYSTAL and ARENAPOINT use the shorter keys GetIC and GetAP but follow the
            // same increase-only rule.
            case Hero.E_ATTR_DATA.INHERITCRYSTAL:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetIC", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
            case Hero.E_ATTR_DATA.ARENAPOINT:
                {
                    if (arg.newValue <= arg.oldValue)
                    {
                        break;
                    }
                    string[] tempStrings = new string[] { (arg.newValue - arg.oldValue).ToString() };
                    UIFontEffectManager.AddFontEffect("GetAP", tempStrings, true, 3f, 0.2f,
                        0, 0.3f, 0, false, false);
                    break;
                }
        }
    }
}
