/*
 * Routes tooltip requests to the UITooltip children found in Start: index 0 shows the main tip and
 * index 1 the equipped item it is compared with. Every show call sets HideCount to 2, and Update
 * lowers it by one per frame. It therefore stays above zero for two frames after a show.
 */
using UnityEngine;
using ExitGames.Client.Photon;


public class ToolTipManager : MonoBehaviour
{
    private UITooltip[] tooltips;
    public static ToolTipManager instance;
    
    public int HideCount = 0;

    void Start()
    {
        tooltips = GetComponentsInChildren<UITooltip>();
    }

    /// <summary>
    /// The first instance to wake becomes the static instance, and later ones leave it unchanged.
    /// </summary>
    void Awake()
    {
        if (null == instance)
        {
            instance = this;
        }
    }

    public void HideTooltip()
    {
        // The array is null until Start has run, and in that case nothing changes.
        if (tooltips != null)
        {
            foreach (UITooltip t in tooltips)
            {
                t.Target = 0.25f;
            }
        }
    }

    public void ShowToolTip(Vector3 pos, string text,bool isPetGift = false)
    {
        HideCount = 2;
        // Sets Target to 0.25 on every tooltip before the text is shown in the first.
        HideTooltip();
        tooltips[0].ShowText(pos, text,isPetGift);
    }

    public void ShowSkill(Vector3 pos, PSkill skill, int slot)
    {
        HideCount = 2;
        tooltips[0].ShowSkill(pos, skill, slot);
    }

    public void ShowSkillAndFocus(Vector3 pos, PSkill skill, int slot = 0)
    {
        HideCount = 2;
        tooltips[0].ShowSkillAndFocus(pos, skill, 0);
    }

    public void ShowToolTip(Vector3 pos, bool two, bool compare, InvGameItem item = null, Callback[] calls = null, string[] locs = null, bool bStrength = false,bool tag = false,bool onlyShow = false)
    {
        HideCount = 2;
        // The item must be non-null when two is true. The equipped piece is read at slot minus one
        // inside Game's mutex. With none equipped, compare is cleared so the main tip shows no
        // comparison.
        if (two && item.IsEquipment())
        {
            Game.EnterMutex();
            InvGameItem itemCompare = Hero.MyHero.myRoleData.Equipments[(int)item.baseItem.slot - 1];
            Game.RealseMutex();
            if (itemCompare != null)
            {
                tooltips[1].ShowToolTip(pos, false, itemCompare, null, null, bStrength,true, true, false);
            }
            else
            {
                compare = false;
            }
        }
        tooltips[0].ShowToolTip(pos, compare, item, calls, locs, bStrength,false,tag,onlyShow);
    }


    public void ShowToolTipSkillBook(Vector3 pos, bool two, bool compare, InvGameItem item = null, Callback[] calls = null, string[] locs = null, bool bStrength = false, bool tag = false, bool onlyShow = false)
    {
        HideCount = 2;
        tooltips[0].ShowToolTipSkillBook(pos, compare, item, calls, locs, bStrength, false, tag, onlyShow);
    }

    public void ShowTrainning(Vector2 pos, int i)
    {
        HideCount = 2;
        tooltips[0].ShowTrainning(pos, i); 
    }
    public void GuildSkill(Vector2 pos, int SkillID, GuildSkillType m_GuildSkillType)
    {
        HideCount = 2;
        tooltips[0].ShowGuildSkill(pos,SkillID,m_GuildSkillType); 
    }
    void Update()
    {        
        if (HideCount > 0)
        {            
            HideCount --;
        }
    }
}
