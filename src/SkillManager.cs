using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The hero's skills and skill training. The skill screen opens after the server sends the skills
/// (ApplyOpenSkillUI, SkillOperateReturn); skill changes come back through SkillOperateReturn and
/// raise OnUpdateSkill, OnUpdateFocus and OnSkillChanged. A training row i (SkillTraining.dic[i])
/// raises one attribute by RoleDataRaw.GetSkillTrainingNum at its level
/// (RoleDataRaw.mSkillTraining[i]); its level may not pass the hero's, and each level costs gold
/// and spirit by the GameDefine formulas (c0 + c1·n)·n + c2 for the next level n.
/// </summary>
public class SkillManager
{
    /// <summary>
    /// Selected-skill slots of the skill screen (RoleDataRaw.GetSlotSkill).
    /// </summary>
    public const int SlotSkillNum = IntDefine.SKILL_NUMBER;

    public Hero.VoidDelegate onTrainUpdate;
    public Hero.VoidDelegate OnSkillChanged;
    public Hero.VoidDelegate OnUpdateSkill;
    public Hero.VoidDelegate OnUpdateFocus;

    private static SkillManager mSkill;

    public static SkillManager MySkill
    {
        get
        {
            if (mSkill == null)
            {
                mSkill = new SkillManager();
            }
            return mSkill;
        }
    }

    public void Init()
    {
        Hero.onTrainningLevelUp -= OnTrainningLevelUp;
        Hero.onTrainningLevelUp += OnTrainningLevelUp;
    }

    void OnTrainningLevelUp(int index)
    {
        if (onTrainUpdate != null)
        {
            onTrainUpdate();
        }
    }

    /// <summary>
    /// Gives every empty skill slot the class skill of that slot, RoleType * 10000 + 100 * (slot
    /// + 1) (30100 and 30200 are the two base skills of role 3), when the skill table has it.
    /// </summary>
    public void InitHeroSkill()
    {
        RoleDataRaw role = Hero.MyHero.myRoleData;
        if (role == null || role.PlayerSkill == null)
        {
            return;
        }
        for (int i = 0; i < role.PlayerSkill.Length; ++i)
        {
            if (role.PlayerSkill[i] == null || role.PlayerSkill[i].m_nSkillID != 0)
            {
                continue;
            }
            int id = role.RoleType * 10000 + 100 * (i + 1);
            if (skillsconfig.dic.ContainsKey(id))
            {
                role.PlayerSkill[i].m_nSkillID = id;
            }
        }
    }

    /// <summary>
    /// Asks the server for the skills; the skill screen opens on its answer. Offline it opens at
    /// once.
    /// </summary>
    public void ApplyOpenSkillUI()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.OpenSkillUI();
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
        else
        {
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SKILL_BASE_FRAME, null);
        }
    }

    /// <summary>
    /// The server's answer to a skill request (OpReourceParam): each entry of parameter is a skill
    /// as the other-player data lays it out (1 id, 2 level, 3 to 5 focus levels).
    /// </summary>
    public void SkillOperateReturn(byte protocolType, byte s_type, Hashtable parameter)
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(false);
        }
        if (parameter != null)
        {
            foreach (System.Collections.DictionaryEntry de in parameter)
            {
                Hashtable skill = de.Value as Hashtable;
                if (skill == null || !skill.ContainsKey((byte)1))
                {
                    continue;
                }
                PSkill pskill = Hero.MyHero.myRoleData.GetSkill((int)skill[(byte)1]);
                if (pskill == null)
                {
                    continue;
                }
                if (skill.ContainsKey((byte)2))
                {
                    pskill.m_nSkillLevel = (byte)skill[(byte)2];
                }
                for (int i = 0; i < pskill.FocusLevel.Length; ++i)
                {
                    if (skill.ContainsKey((byte)(3 + i)))
                    {
                        pskill.FocusLevel[i].Num = (byte)skill[(byte)(3 + i)];
                    }
                }
            }
        }

        switch (protocolType)
        {
            case (byte)OpReourceParam.GetSkillEquip:
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SKILL_BASE_FRAME, null);
                break;
            case (byte)OpReourceParam.Levelup:
            case (byte)OpReourceParam.Reset:
                Hero.MyHero.UpdateHeroSkill();
                if (OnUpdateSkill != null)
                {
                    OnUpdateSkill();
                }
                if (OnSkillChanged != null)
                {
                    OnSkillChanged();
                }
                break;
            case (byte)OpReourceParam.FocusLevelUp:
            case (byte)OpReourceParam.FocusReset:
                Hero.MyHero.UpdateHeroSkill();
                if (OnUpdateFocus != null)
                {
                    OnUpdateFocus();
                }
                if (OnSkillChanged != null)
                {
                    OnSkillChanged();
                }
                break;
        }
    }

    #region skill training
    public int TrainningSKillNum
    {
        get { return SkillTraining.dic.Count; }
    }

    public bool SkillTrainingActive(int i)
    {
        int[] levels = Hero.MyHero.myRoleData.mSkillTraining;
        return SkillTraining.dic.ContainsKey(i) && levels != null && i < levels.Length;
    }

    public int GetSkillTrainingLevel(int i)
    {
        return SkillTrainingActive(i) ? Hero.MyHero.myRoleData.mSkillTraining[i] : 0;
    }

    public string GetSkillTrainingIcon(int i)
    {
        return "SkillTraining" + i;
    }

    /// <summary>
    /// A training is named after the attribute it raises.
    /// </summary>
    public string GetSkillTrainingName(int i)
    {
        return GetSkillTrainingAttrName(i);
    }

    public string GetSkillTrainingAttrName(int i)
    {
        SkillTraining config;
        if (!SkillTraining.dic.TryGetValue(i, out config))
        {
            return string.Empty;
        }
        return EquipPropertyDefine.Instance.getEquipPropertyName(config.AttrIndex);
    }

    public int GetSkillTrainingNum(int i)
    {
        return SkillTrainingActive(i) ? Hero.MyHero.myRoleData.GetSkillTrainingNum(i) : 0;
    }

    /// <summary>
    /// The value at the next level; 0 when the training is at the hero's level.
    /// </summary>
    public int GetSkillTrainingNextNum(int i)
    {
        if (!SkillTrainingActive(i))
        {
            return 0;
        }
        RoleDataRaw role = Hero.MyHero.myRoleData;
        int lv = role.mSkillTraining[i];
        if (lv + 1 > role.Level)
        {
            return 0;
        }
        role.mSkillTraining[i] = lv + 1;
        int next = role.GetSkillTrainingNum(i);
        role.mSkillTraining[i] = lv;
        return next;
    }

    private int NextLevelCost(int i, GameDefineNum formula)
    {
        float n = GetSkillTrainingLevel(i) + 1;
        float c0 = SceneDefine.instance.DefineCoefficients(formula, 0);
        float c1 = SceneDefine.instance.DefineCoefficients(formula, 1);
        float c2 = SceneDefine.instance.DefineCoefficients(formula, 2);
        return (int)((c0 + c1 * n) * n + c2);
    }

    public int GetSkillTrainingLvupMoney(int i)
    {
        return NextLevelCost(i, GameDefineNum.GameDefine_SkillTrainning_Cost);
    }

    public int GetSkillTrainingLvupSpi(int i)
    {
        return NextLevelCost(i, GameDefineNum.GameDefine_SkillTrainning_Spirit);
    }

    public bool IsCanTrain(int i)
    {
        return GetSkillTrainingNextNum(i) > 0
            && Hero.MyHero.Gold >= GetSkillTrainingLvupMoney(i)
            && Hero.MyHero.Spirit >= GetSkillTrainingLvupSpi(i);
    }

    /// <summary>
    /// Asks the server to raise the training (cost type 4; the answer sets the level and raises
    /// Hero.onTrainningLevelUp).
    /// </summary>
    public void SkillTrainingLvUp(int i)
    {
        if (GetSkillTrainingNextNum(i) <= 0)
        {
            UIFontEffectManager.AddFontEffect("MaxSkillLv", null, true);
            return;
        }
        if (Hero.MyHero.Gold < GetSkillTrainingLvupMoney(i))
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney", null, true);
            ExchangeManager.MyExchangeManager.OnGoldLack();
            return;
        }
        if (Hero.MyHero.Spirit < GetSkillTrainingLvupSpi(i))
        {
            UIFontEffectManager.AddFontEffect("NotEnoughSpirit", null, true);
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.CostMoneyAndOther(4, i);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    /// <summary>
    /// The hero's attribute bonus of all trainings for one attribute (HeroAttrData.onAttrCallback).
    /// </summary>
    public int GetAttrData(ItemAddAttr ri)
    {
        if (Hero.MyHero.myRoleData == null)
        {
            return 0;
        }
        return Hero.MyHero.myRoleData.GetTrainningAttrData(ri);
    }
    #endregion
}
