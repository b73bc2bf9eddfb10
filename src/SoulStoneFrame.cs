/// <summary>
/// Shows the hero's model in a dummy along with the current splinter count. Each activation
/// refreshes soul equipment and reloads the dummy from the hero's role type, sex, dressing, weapon
/// and wing.
/// </summary>
public class SoulStoneFrame : IFrame
{
    public InGameDummy dummy;

    public UILabel lb_SoulNum;

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (bActive)
        {
            SoulManager.MySoulManager.UpdateSoulEquip();
            dummy.ClearData();
            dummy.SetRoleData(Hero.MyHero.RoleType,
                              Hero.MyHero.Sex,
                              Hero.MyHero.DressingModels,
                              Hero.MyHero.WeaponID, 
                              Hero.MyHero.WingModelID);
        }
        
    }
    protected override void Update()
    {
        base.Update();
        string curSoulNum = string.Format("{0}", SoulManager.MySoulManager.m_Splinter);
        // The label is rewritten only when the count text changes.
        if (curSoulNum != lb_SoulNum.text)
        {
            lb_SoulNum.text = curSoulNum;
        }
    }
}
