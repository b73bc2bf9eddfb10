/*
 * Shows another player's profile in three views: role details, fashion and that player's pet. Role
 * data comes from OtherRoleInfo, while pet data comes from the static singlePet and singlePetFP.
 * GlobalTools' OnShowTarget event opens the frame, and OnActive fills both the role and pet views
 * before putting the role view in front. The pet button asks Game for the other pet's info, and
 * PetManager's onOtherPetInfo event redraws the pet view through UpdatePetInfos. The chat,
 * add-friend and PK buttons act on the name and role ID read from OtherRoleInfo.
 */
using UnityEngine;
using System;

public class TargetFrame : IFrame
{
    //加好友 聊天
    public UILabel lb_name;
    /// <summary>
    /// ShowRoleInfor fills seven entries, index 0 to 6: level, profession, power, pkIndex, peerage,
    /// VIP level and guild name.
    /// </summary>
    public UILocalize[] loc_infors;
    /// <summary>
    /// OnLoad wires entries 0 and 2 to chat and entries 1 and 3 to the friend request, so at least
    /// four entries are needed.
    /// </summary>
    public UIEventListener[] btns;
    public UILabel lb_fp;
    //对话面板的名字
    public UILabel lb_userName;
    public UIEventListener btn_close;
    public InGameDummy dumy;

    /// <summary>
    /// 玩家名字
    /// </summary>
    private string m_Name;

    //角色属性
    #region 角色属性

    //最终属性
    public UILabel[] lb_FinalAttrs;

    // 各种几率
    public UILabel[] lb_VariousRates;

    // 宠物经验值
    public UILabel lb_Exp;
    public UISlider sld_Exp;
    // 宠物等级
    public UILabel lb_PetLevel;
    // 宠物名称
    public UILabel lb_MidPetName;

    public UILocalize loc_Bit;
    public UILocalize loc_Quality;

    // 宠物天赋图标
    public UISprite sp_TalentIcon;

    /// <summary>
    /// Static, and not assigned anywhere in this class. While singlePet is null, UpdatePetInfos
    /// only switches views and draws no pet data.
    /// </summary>
    public static SinglePet singlePet;
    /// <summary>
    /// Added to the pet's own PetFightPower to give the number shown in lb_FightPower.
    /// </summary>
    public static int singlePetFP;//宠物战力

    // 宠物父物体位置
    public Transform petParentPosition;

    /// <summary>
    /// Local scale given to every pet model ShowPetModel places under petParentPosition.
    /// </summary>
    public Vector3 vc_PetScale = new Vector3(120, 120, 120);

    public static InvGameItem[] PetSkills = new InvGameItem[10];

    #endregion

    /// <summary>
    /// Both are passed by ref to ShowPetModel, which writes the new instance into both.
    /// go_IndexCurrentPet is the one destroyed when a later model replaces it. Being static, they
    /// are shared by every TargetFrame.
    /// </summary>
    private static GameObject go_IndexPet;
    private static GameObject go_IndexCurrentPet;

    public GameObject go_RoleOffset;
    public GameObject go_PetOffset;

    public UIEventListener btn_Role;
    public UIEventListener btn_Pet;
    public UIEventListener btn_TalentIcon;
    public UIEventListener btn_Fashion;

    public GameObject go_PetRedSprite;
    public GameObject go_RoleRedSprite;
    public GameObject go_FashionRedSprite;

    public GameObject[] go_Hides;

    public UIGrid[] grid_Equips;

    public UILabel lb_FightPower;

    /// <summary>
    /// Only OnShowFashion sets this true. Every other view switch in this class sets it false, and
    /// being public static it can be read without a frame reference.
    /// </summary>
    public static bool bShowFashion;

    public UIEventListener btn_PK;

    public override void OnLoad()
    {
        base.OnLoad();

        btn_close.onClick += OnClose;
        btns[0].onClick += OnChat;
        btns[1].onClick += OnAdd;
        // gm
        btns[2].onClick += OnChat;
        btns[3].onClick += OnAdd;

        btn_Role.onClick += ShowRole;
        btn_Pet.onClick += ShowPet;

        btn_TalentIcon.onClick += OnShowTalentDesc;
        btn_Fashion.onClick += OnShowFashion;

        btn_PK.onClick += OnPK;
        // The other player's data, once read, opens this frame.
        GlobalTools.Instance.OnShowTarget += OnShowTarget;
    }

    void OnShowTarget()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TARGET_FRAME);
    }

    private void OnPK(GameObject go)
    {
        // Reads the role ID from OtherRoleInfo at click time rather than from a copy taken when
        // the frame opened.
        ArenaManager.MyArenaManager.ApplyChallengePlayer(OtherRoleInfo.Instance.nRoleID);
    }

    /// <summary>
    /// Turns on the role offset and its highlight and turns off the pet and fashion ones. It also
    /// shows every go_Hides object that OnShowFashion hides, then flags the grids to re-lay out
    /// because their children's visibility changed.
    /// </summary>
    private void ShowRole(GameObject go)
    {
        go_RoleOffset.SetActive(true);
        go_RoleRedSprite.SetActive(true);

        go_PetOffset.SetActive(false);
        go_PetRedSprite.SetActive(false);
        go_FashionRedSprite.SetActive(false);

        bShowFashion = false;

        // 角色面板中的隐藏显示
        for (int i = 0; i < go_Hides.Length; i++)
        {
            go_Hides[i].SetActive(true);
        }

        for (int i = 0; i < grid_Equips.Length; i++)
        {
            grid_Equips[i].repositionNow = true;
        }
    }

    private void ShowPet(GameObject go)
    {
        // This only sends a request and does not switch views. The pet view appears when
        // UpdatePetInfos runs from PetManager's onOtherPetInfo event, and onShaLou, when set, is
        // told true in the meantime.
        Game.Instance.GetOtherPetInfo(OtherRoleInfo.Instance.nRoleID);
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
        bShowFashion = false;
    }

    private void OnShowTalentDesc(GameObject go)
    {
        if (singlePet != null)
        {
            // The key uses the third and fourth characters of PrefabID's decimal text, so the ID
            // needs at least four digits. For example, PrefabID 120345 gives "03" and the key
            // PetTalentDesc03.
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, Localization.instance.Get("PetTalentDesc" + singlePet.PrefabID.ToString().Substring(2, 2)), true);
        }
    }

    private void OnAdd(GameObject go)
    {
        // Uses m_Name as cached by the last ShowRoleInfor call.
        RelationshipManager.MyRelationshipManager.RequestAddFriend(m_Name, RelationType.Relation_Friend);
    }

    void OnChatCallBack()
    {
        // Runs once the social frame has been shown: it switches that frame to its personal chat
        // view and fills the recipient with m_Name. The cast expects the frame registered under
        // ID_SOCIAL_FRAME to be a SocialFrame.
        SocialFrame sf = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOCIAL_FRAME) as SocialFrame;
        sf.ChangePersonal();
        sf.in_PersonalName.text = m_Name;
    }

    void OnChat(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOCIAL_FRAME, OnChatCallBack);
    }

    void OnClose(GameObject go)
    {
        CommonUIManager.Instance.HideTop();
    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            // go_Hides[0] stands for the whole set, so go_Hides needs at least one entry. If that
            // object is hidden, as OnShowFashion leaves it, all are shown again and the grids
            // re-laid out.
            if (!go_Hides[0].activeSelf)
            {
                for (int i = 0; i < go_Hides.Length; i++)
                {
                    go_Hides[i].SetActive(true);
                }

                for (int i = 0; i < grid_Equips.Length; i++)
                {
                    grid_Equips[i].repositionNow = true;
                }
            }

            ShowRoleInfor();

            // UpdatePetInfos switches to the pet view as a side effect. The role-view toggles
            // below must therefore come after it for the role view to end up in front.
            UpdatePetInfos();

            go_RoleOffset.SetActive(true);
            go_RoleRedSprite.SetActive(true);

            go_PetOffset.SetActive(false);
            go_PetRedSprite.SetActive(false);
            go_FashionRedSprite.SetActive(false);

            bShowFashion = false;
        }
    }

    protected override void Start()
    {
        base.Start();
        PetManager.MyPetManager.onOtherPetInfo += UpdatePetInfos;
    }

    private void OnDestroy()
    {
        PetManager.MyPetManager.onOtherPetInfo -= UpdatePetInfos;
        GlobalTools.Instance.OnShowTarget -= OnShowTarget;
    }

    private void ShowRoleInfor()
    {
        // Cached so that OnAdd and OnChatCallBack act on the player shown here, even if
        // OtherRoleInfo changes later.
        m_Name = OtherRoleInfo.Instance.name;
        //头衔、名字、职业、VIP等级、家族、功勋
        lb_name.text = OtherRoleInfo.Instance.name;
        //聊天面板 对话人
        lb_userName.text = OtherRoleInfo.Instance.name;
        //战斗力
        lb_fp.text = OtherRoleInfo.Instance.nPow.ToString();

        //等级
        loc_infors[0].RepacleText = new string[] { OtherRoleInfo.Instance.Level.ToString()};
        loc_infors[0].Key = "RoleLV";

        //职业
        string st = Localization.instance.Get(ProfessionDefine.proessions[OtherRoleInfo.Instance.roleType-1]);
        // roleType counts from 1, so roleType 1 reads proessions[0]. The profession key is
        // localized here before being used as fill-in text.
        loc_infors[1].RepacleText = new string[] { st };
        loc_infors[1].Key = "RoleType";

        //战力
        loc_infors[2].RepacleText = new string[] { OtherRoleInfo.Instance.nPow.ToString() };
        loc_infors[2].Key = "NearPlayerFP";
        //军阶
        loc_infors[3].RepacleText = new string[] { OtherRoleInfo.Instance.pkIndex.ToString() };
        loc_infors[3].Key = "NearPlayerJJ";
        //爵位
        string peerageName = PeeragesManager.MyPeeragesManager.GetPeerageName(OtherRoleInfo.Instance.peerlevel);//得到玩家爵位名称
        // GetPeerageName returns a localization key, so it is translated before being placed in
        // the fill-in text.
        loc_infors[4].RepacleText = new string[] { Localization.instance.Get(peerageName) };
        loc_infors[4].Key = "NearPlayerPG";

        //vip等级
        loc_infors[5].RepacleText = new string[] { OtherRoleInfo.Instance.nVipLevel.ToString() };
        loc_infors[5].Key = "NearPlayerVIPLV";
        //家族
        loc_infors[6].RepacleText = new string[] { OtherRoleInfo.Instance.guildname };
        loc_infors[6].Key = "UnionName";

        // The model is cleared and rebuilt from role type, sex, dressing models, weapon and wing.
        // OnShowFashion rebuilds it the same way.
        dumy.ClearData();
        dumy.SetRoleData(OtherRoleInfo.Instance.roleType, OtherRoleInfo.Instance.roleSex, OtherRoleInfo.Instance.DressingModels,
                    OtherRoleInfo.Instance.WeaponID, OtherRoleInfo.Instance.EquipModel_Wing);

    }

    /// <summary>
    /// Keeps the role offset visible but hides every go_Hides object and moves the highlight from
    /// the role button to the fashion button. It then re-lays out the grids and rebuilds the model
    /// from OtherRoleInfo.
    /// </summary>
    private void OnShowFashion(GameObject go)
    {
        bShowFashion = true;
        go_FashionRedSprite.SetActive(true);
        go_RoleOffset.SetActive(true);
        go_RoleRedSprite.SetActive(false);

        go_PetOffset.SetActive(false);
        go_PetRedSprite.SetActive(false);

        for (int i = 0; i < go_Hides.Length; i++)
        {
            go_Hides[i].SetActive(false);
        }

        for (int i = 0; i < grid_Equips.Length; i++)
        {
            grid_Equips[i].repositionNow = true;
        }

        dumy.ClearData();
        dumy.SetRoleData(OtherRoleInfo.Instance.roleType, OtherRoleInfo.Instance.roleSex, OtherRoleInfo.Instance.DressingModels,
                    OtherRoleInfo.Instance.WeaponID, OtherRoleInfo.Instance.EquipModel_Wing);

    }

    private void UpdatePetInfos()
    {
        // The view switch happens before the null check, so with no singlePet an empty pet view is
        // shown.
        go_FashionRedSprite.SetActive(false);
        go_RoleOffset.SetActive(false);
        go_RoleRedSprite.SetActive(false);
        go_PetOffset.SetActive(true);
        go_PetRedSprite.SetActive(true);
        bShowFashion = false;

        if (singlePet != null)
        {
            // 各个属性
            lb_FinalAttrs[0].text = singlePet.m_nFinalMaxHealth.ToString();
            // lb_FinalAttrs is filled in pairs. Each even index holds a final stat, and the odd
            // index after it holds FinalQualification for the same type: max health, attack,
            // armor, resistance, dodge and critical, in that order.
            lb_FinalAttrs[1].text = singlePet.FinalQualification(PetQualiType.MaxHealth).ToString();

            lb_FinalAttrs[2].text = singlePet.m_nFinalAttack.ToString();
            lb_FinalAttrs[3].text = singlePet.FinalQualification(PetQualiType.Attack).ToString();

            lb_FinalAttrs[4].text = singlePet.m_nFinalArmorClass.ToString();
            lb_FinalAttrs[5].text = singlePet.FinalQualification(PetQualiType.ArmorClass).ToString();

            lb_FinalAttrs[6].text = singlePet.m_nFinalResistance.ToString();
            lb_FinalAttrs[7].text = singlePet.FinalQualification(PetQualiType.Resistance).ToString();

            lb_FinalAttrs[8].text = singlePet.m_nFinalDodgeClass.ToString();
            lb_FinalAttrs[9].text = singlePet.FinalQualification(PetQualiType.DodgeClass).ToString();

            lb_FinalAttrs[10].text = singlePet.m_nFinalCriticalClass.ToString();
            lb_FinalAttrs[11].text = singlePet.FinalQualification(PetQualiType.CriticalClass).ToString();

            // 各个几率
            lb_VariousRates[0].text = singlePet.DodgePercent + "%";
            lb_VariousRates[1].text = singlePet.CriticalPercent + "%";
            // Index 2 shows m_nProximity as a level and index 3 shows m_fProxiClass as a
            // percentage.
            lb_VariousRates[2].text = "Lv." + singlePet.m_nProximity;
            lb_VariousRates[3].text = singlePet.m_fProxiClass + "%";

            // 宠物经验
            lb_Exp.text = singlePet.m_Info.m_nExp + "/" + singlePet.m_Info.m_nMaxExp;
            // Both sides are cast to float so the ratio keeps its fraction; for example, 30/120
            // exp gives a slider value of 0.25.
            sld_Exp.sliderValue = (float)singlePet.m_Info.m_nExp / (float)singlePet.m_Info.m_nMaxExp;

            // 宠物等级
            lb_PetLevel.text = "Lv." + singlePet.m_Info.m_nLevel;
            lb_PetLevel.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);

            lb_MidPetName.text = singlePet.m_Name;
            lb_MidPetName.color = InvGameItem.GetItemColorByQuality(singlePet.m_Info.m_nQuality);

            // The ExponentBit text gets the pet class first and the max class second.
            loc_Bit.RepacleText = new string[] { singlePet.m_Info.m_nPetClass.ToString(), singlePet.m_Info.m_nMaxClass.ToString() };
            loc_Bit.Key = "ExponentBit";

            loc_Quality.Key = "Quality" + singlePet.m_Info.m_nQuality;

            // Adds the pet's power and the static singlePetFP; for example, 1500 and 300 show
            // 1800.
            lb_FightPower.text = (singlePet.PetFightPower + singlePetFP).ToString();

            // The atlas lookup runs only when a talent icon exists and differs from the sprite
            // already shown, so redrawing the same pet skips it. The name is set at once, and
            // OnAtlasLoaded1 later supplies the atlas.
            if (singlePet.TalentIcon != null && sp_TalentIcon.spriteName != singlePet.TalentIcon)
            {
                sp_TalentIcon.spriteName = singlePet.TalentIcon;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(singlePet.TalentIcon, OnAtlasLoaded1);
            }

            // 宠物模型显示
            ShowPetModel(ref go_IndexPet, ref go_IndexCurrentPet, petParentPosition, singlePet.PrefabName);
        }

    }

    /// <summary>
    /// Called back by IconSet.FindAtlasBySpriteName with the atlas found for the requested sprite.
    /// </summary>
    private void OnAtlasLoaded1(UIAtlas atlas, string spriteName)
    {
        sp_TalentIcon.atlas = atlas;
        // The sprite name is set again after the atlas arrives, to the requested talent icon.
        sp_TalentIcon.spriteName = spriteName;
    }

    /// <summary>
    /// 宠物模型显示
    /// </summary>
    /// <param name="go_Pet"></param>
    /// <param name="parentPosition"></param>
    private void ShowPetModel(ref GameObject go_Pet, ref GameObject go_currentPet, Transform parentPosition, string prefabName)
    {
        // Loads Resources/Pet/ plus the prefab name. If nothing is found, it returns before
        // touching either ref, so the previous model stays.
        UnityEngine.Object petModel = Resources.Load("Pet/" + prefabName);
        if (null == petModel)
        {
            return;
        }
        // The new instance takes over: any previous current model is destroyed, and both refs then
        // point at the new object, writing back to the static fields passed in.
        go_Pet = Instantiate(petModel) as GameObject;

        // 提换宠物显示
        if (null == go_currentPet)
        {
            go_currentPet = go_Pet;
        }
        else
        {
            Destroy(go_currentPet);
            go_currentPet = go_Pet;
        }

        // 关闭导航
        NavMeshAgent na = go_currentPet.GetComponentInChildren<NavMeshAgent>();
        // Disabling the agent keeps it from driving the model's transform once the model is placed
        // under the parent.
        if (null != na)
        {
            na.enabled = false;
        }

        // 改变图层
        go_currentPet.layer = 10;
        // Layer 10 is set on the root and its direct children only; deeper descendants keep their
        // own layers.
        int count = go_currentPet.transform.childCount;
        for (int i=0; i<count; i++)
        {
            go_currentPet.transform.GetChild(i).gameObject.layer = 10;
        }

        // Parenting comes first, so the scale, rotation and position set next are relative to
        // petParentPosition.
        go_currentPet.transform.parent = parentPosition;
        go_currentPet.transform.localScale = vc_PetScale;
        go_currentPet.transform.localRotation = new Quaternion(0, 180, 0, 0);
        go_currentPet.transform.localPosition = Vector3.zero;

        // 设置模型动画
        Animation ani = GetComponentInChildren<Animation>();
        if (null != ani)
        {
            ani.wrapMode = WrapMode.Loop;
        }

        go_currentPet.transform.localPosition = Vector3.zero;
    }
}
