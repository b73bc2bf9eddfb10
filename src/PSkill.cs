/*
 * Holds one player's state for a single skill: its ID, level, three focus levels, unspent skill
 * points and which of four seals is selected. It derives limits, costs, descriptions and icons
 * from the static tables skillsconfig.dic, SkillFocusConfig.dic and OccSkills.dic. Seal variants
 * are looked up as config entries at m_nSkillID + nSeal. The Apply/Aplly methods only check the
 * request locally against the hero's level, gold and stars, showing a font-effect message on
 * failure. If the checks pass, they send a NetLogic request and call onShaLou(true); none of them
 * changes a field of this class. The two reset paths first ask for confirmation through a
 * MessageBox callback.
 */
using System;
using UnityEngine;

[Serializable]
public class PSkill
{
    public int m_nSkillID;
    /// <summary>
    /// Read and written only through m_nSkillLevel via its Num member.
    /// </summary>
    private SAFEINT SkillLevel;
    /// <summary>
    /// One slot per focus index 0 to 2. The Focus* methods take the same index, and
    /// m_nSkillTotalPoint sums all three.
    /// </summary>
    public SAFEINT[] FocusLevel = new SAFEINT[3];
    public int m_nSkillPoint;
    /// <summary>
    /// Seal offset, 0 to 3, added to m_nSkillID to find the config entry of the selected variant;
    /// Cost reads it.
    /// </summary>
    public int m_nCurrentSeal;
    /// <summary>
    /// One flag per seal; SetSkillSeal clears all four and sets only the chosen one.
    /// </summary>
    public bool[] m_bSealActive = new bool[4];

    public PSkill()
    {
        m_nSkillID = 0;
        m_nCurrentSeal = 0;
        m_bSealActive[0] = false;
        m_bSealActive[1] = false;
        m_bSealActive[2] = false;
        m_bSealActive[3] = false;

        // Every SAFEINT is created here, because the getters read .Num without a null check.
        SkillLevel = new SAFEINT();

        for (int i = 0; i < FocusLevel.Length; i++ )
        {
            FocusLevel[i] = new SAFEINT();
        }
    }

    /// <summary>
    /// The number of entries in UpgradeCostGold, so levels 0 to Length-1 each have a cost. With 8
    /// entries the maximum is 8. A skill with no config entry falls back to 10.
    /// </summary>
    public int m_nMaxLevel
    {
        get
        {
            skillsconfig value = null;
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
            {
                return value.UpgradeCostGold.Length;
            }
            return 10;
        }
    }

    public bool m_bSkillActive
    {
        get
        {
            skillsconfig value = null;
            // True once the hero's level reaches the first ActiveLevel entry. False when the skill
            // has no config entry.
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value) && value.ActiveLevel[0] <= Hero.MyHero.Level)
            {
                return true;
            }
            return false;
        }
    }

    public int m_nSkillActiveLevel
    {
        get
        {
            skillsconfig value = null;
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
            {
                return value.ActiveLevel[0];
            }
            return -1;
        }
    }

    /// <summary>
    /// Returns the same ActiveLevel[0] as m_nSkillActiveLevel, but -1 once the skill is at max
    /// level. A -1 always passes the level check in ApplySkillLvUp.
    /// </summary>
    public int m_nSkillUpgradeLevel
    {
        get
        {
            skillsconfig value = null;
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value) && this.m_nSkillLevel < this.m_nMaxLevel)
            {
                return value.ActiveLevel[0];
            }
            return -1;
        }
    }

    public int m_nSkillLevel
    {
        get
        {
            return this.SkillLevel.Num;
        }
        set
        {
            this.SkillLevel.Num = value;
        }
    }

    /// <summary>
    /// Focus levels plus unspent points. For example, focus levels 2, 1 and 0 with 3 unspent points
    /// give 6.
    /// </summary>
    public int m_nSkillTotalPoint
    {
        get
        {
            int num = 0;
            for (int i = 0; i < 3; i++)
            {
                num += this.FocusLevel[i].Num;
            }
            return num + this.m_nSkillPoint;
        }
    }

    public int UpgradeSkillCostGold
    {
        get
        {
            skillsconfig value = null;
            // The cost array is indexed by the current level, i.e. the price of going from level n
            // to n+1. It is 0 at max level or without config.
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value) && this.SkillLevel < this.m_nMaxLevel)
            {
                return value.UpgradeCostGold[this.m_nSkillLevel];
            }
            return 0;
        }
    }

    public int UpgradeSkillCostStar
    {
        get
        {
            skillsconfig value = null;
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value) && this.SkillLevel < this.m_nMaxLevel)
            {
                return value.UpgradeCostPoint[this.m_nSkillLevel];
            }
            return 0;
        }
    }

    public bool m_bHaveFocus
    {
        get
        {
            skillsconfig value = null;
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
            {
                // A first SkillFocus entry of -1 means the skill has no focus slots.
                return value.SkillFocus[0] != -1;
            }
            return false;
        }
    }

    /// <summary>
    /// Checks run in a fixed order: max level, required hero level, gold, then stars. Only the
    /// first failure is reported, and a gold shortfall also calls OnGoldLack. The request is sent
    /// only when NetWorkOk is true; otherwise nothing happens.
    /// </summary>
    public void ApplySkillLvUp()
    {
        if (this.m_nSkillLevel >= this.m_nMaxLevel)
        {
            UIFontEffectManager.AddFontEffect("MaxSkillLv");
            return;
        }
        if (this.m_nSkillUpgradeLevel > Hero.MyHero.Level)
        {
            UIFontEffectManager.AddFontEffect("CantUpSkillCosLv", new string[]
        {
            this.m_nSkillUpgradeLevel.ToString()
        });
            return;
        }
        if (this.UpgradeSkillCostGold > Hero.MyHero.Gold)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney");
            ExchangeManager.MyExchangeManager.OnGoldLack();
            return;
        }
        if (this.UpgradeSkillCostStar > Hero.MyHero.myRoleData.m_nSkillLeftStar)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughStar");
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.SkillLvUp(this.m_nSkillID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApllyFocusLvUp(int index)
    {
        // FocusMaxlv returns -1 when no config exists, so this test is true for any level and the
        // slot reports "MaxFocusLv".
        if (this.FocusLevel[index].Num >= this.FocusMaxlv(index))
        {
            UIFontEffectManager.AddFontEffect("MaxFocusLv");
            return;
        }
        if (this.FocusCostGold(index) > Hero.MyHero.Gold)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughMoney");
            ExchangeManager.MyExchangeManager.OnGoldLack();
            return;
        }
        // Focus upgrades are paid from unspent m_nSkillPoint, not from the hero's stars.
        if (this.FocusCostPoint(index) > this.m_nSkillPoint)
        {
            UIFontEffectManager.AddFontEffect("NotEnoughSkillPoint");
            return;
        }
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.FocusLvUp(this.m_nSkillID, (byte)index);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApplyResetSkill()
    {
        // A skill at level 0 or below has nothing to reset, so no dialog is shown.
        if (this.m_nSkillLevel <= 0)
        {
            UIFontEffectManager.AddFontEffect("UnReset");
            return;
        }
        MessageBox.Show("tip", "ResetEnergyTip", null, null, new MessageBox.MessageBoxCallBack(this.OnResetSkillOK), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
    }

    /// <summary>
    /// MessageBox callback for ApplyResetSkill; it ignores args and resets the whole skill.
    /// </summary>
    private void OnResetSkillOK(object[] args)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ResetSkill(this.m_nSkillID);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public void ApllyResetFocus(int index)
    {
        if (this.FocusLevel[index].Num <= 0)
        {
            UIFontEffectManager.AddFontEffect("UnReset");
            return;
        }
        // The index is boxed as a byte so that OnResetFocusOK can unbox it with (byte)args[0];
        // unboxing as a different type would throw.
        object[] args = new object[]
        {
            (byte)index
        };
        MessageBox.Show("tip", "ResetFocusTip", null, args, new MessageBox.MessageBoxCallBack(this.OnResetFocusOK), null, true, MessageBox.MESSAGE_BOX_TYPE.OK_CANEL, MessageBox.MESSAGE_TYPE.TIP, 6, null, null, null, null, null, null, null, false);
    }

    private void OnResetFocusOK(object[] args)
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.ResetFocus(this.m_nSkillID, (byte)args[0]);
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(true);
            }
        }
    }

    public string SkillDesc()
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
        {
            string original = Localization.instance.Get(value.Desc);
            // A DescNum array of length 0 or 1 passes null into its placeholder. A longer array is
            // indexed by the current level, so it needs one entry per level.
            string[] arg = new string[]
		{
			(value.DescNum1.Length <= 1) ? null : value.DescNum1[this.m_nSkillLevel],
			(value.DescNum2.Length <= 1) ? null : value.DescNum2[this.m_nSkillLevel],
			(value.DescNum3.Length <= 1) ? null : value.DescNum3[this.m_nSkillLevel]
		};
            return string.Format(original, arg);
        }
        return null;
    }

    public string SkillNextDesc()
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
        {
            // Returns null once the next level would exceed 10. Otherwise it uses the same
            // formatting as SkillDesc, one level higher.
            if (this.m_nSkillLevel + 1 > 10)
            {
                return null;
            }
            string original = Localization.instance.Get(value.Desc);
            string[] arg = new string[]
            {
                (value.DescNum1.Length <= 1) ? null : value.DescNum1[this.m_nSkillLevel + 1],
                (value.DescNum2.Length <= 1) ? null : value.DescNum2[this.m_nSkillLevel + 1],
                (value.DescNum3.Length <= 1) ? null : value.DescNum3[this.m_nSkillLevel + 1]
            };
            return string.Format(original, arg);
        }
        return null;
    }
    /// <summary>
    /// Price of raising focus slot index from its current level. The cost arrays are indexed by
    /// that level, and the result is 0 at FocusMaxlv or when either table lacks an entry.
    /// </summary>
    public int FocusCostGold(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2) && FocusLevel[index].Num < FocusMaxlv(index))
            {
                return value2.CostGold[FocusLevel[index].Num];
            }
        }
        return 0;
    }

    public int FocusCostPoint(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2) && FocusLevel[index].Num < FocusMaxlv(index))
            {
                return value2.CostSkillPoint[FocusLevel[index].Num];
            }
        }
        return 0;
    }

    /// <summary>
    /// Formats the focus description with the DescNum values for the slot's current level. As in
    /// SkillDesc, arrays of length 0 or 1 yield null.
    /// </summary>
    public string FocusDesc(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2))
            {
                string original = Localization.instance.Get(value2.Desc);
                string[] arg = new string[]
		        {
			        (value2.DescNum1.Length <= 1) ? null : value2.DescNum1[FocusLevel[index].Num],
			        (value2.DescNum2.Length <= 1) ? null : value2.DescNum2[FocusLevel[index].Num],
			        (value2.DescNum3.Length <= 1) ? null : value2.DescNum3[FocusLevel[index].Num]
		        };
                return string.Format(original, arg);
            }
        }
        return null;
    }

    public string FocusNextDesc(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2))
            {
                // Stops at the focus MaxLevel from SkillFocusConfig and returns null; the values
                // are then read at level + 1.
                if (FocusLevel[index] + 1 > value2.MaxLevel)
                {
                    return null;
                }
                string original = Localization.instance.Get(value2.Desc);
                string[] arg = new string[]
                {
                    (value2.DescNum1.Length <= 1) ? null : value2.DescNum1[FocusLevel[index].Num + 1],
                    (value2.DescNum2.Length <= 1) ? null : value2.DescNum2[FocusLevel[index].Num + 1],
                    (value2.DescNum3.Length <= 1) ? null : value2.DescNum3[FocusLevel[index].Num + 1]
                };
                return string.Format(original, arg);
            }
        }
        return null;
    }

    public string FocusIcon(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2))
            {
                return value2.Icon;
            }
        }
        return null;
    }

    public string FocusName(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2))
            {
                return Localization.instance.Get(value2.Name);
            }
        }
        return null;
    }

    /// <summary>
    /// -1 signals missing config. ApllyFocusLvUp treats that as already at the maximum, and the
    /// cost methods then return 0.
    /// </summary>
    public int FocusMaxlv(int index)
    {
        skillsconfig info = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out info))
        {
            SkillFocusConfig value2 = null;
            if (SkillFocusConfig.dic.TryGetValue(info.SkillFocus[index], out value2))
            {
                return value2.MaxLevel;
            }
        }
        return -1;
    }

    /// <summary>
    /// Uses the dictionary indexer, so a missing entry at m_nSkillID + nSeal throws instead of
    /// returning false.
    /// </summary>
    public bool IsCanActive(int nSeal)
    {
        return skillsconfig.dic[this.m_nSkillID + nSeal].ActiveLevel[0] <= Hero.MyHero.Level;
    }

    /// <summary>
    /// Applies only if the hero meets the seal's active level. OnSkillChanged fires before the
    /// switch, and only when the seal actually changes. The hero's skills and action cooldowns are
    /// then refreshed. nSeal must be 0 to 3 or m_bSealActive[nSeal] throws.
    /// </summary>
    public bool SetSkillSeal(int nSeal)
    {
        if (skillsconfig.dic[this.m_nSkillID + nSeal].ActiveLevel[0] <= Hero.MyHero.Level)
        {
            if (SkillManager.MySkill.OnSkillChanged != null && m_nCurrentSeal != nSeal)
            {
                SkillManager.MySkill.OnSkillChanged();
            }

            this.m_nCurrentSeal = nSeal;
            this.m_bSealActive[0] = false;
            this.m_bSealActive[1] = false;
            this.m_bSealActive[2] = false;
            this.m_bSealActive[3] = false;
            this.m_bSealActive[nSeal] = true;
            Hero.MyHero.UpdateHeroSkill();
            ActionManager.Instance.UpdateCD();
            return true;
        }
        return false;
    }

    public string GetSealIcon(int nSeal)
    {
        string result = string.Empty;
        // Seal icons, names and descriptions are keyed by the skill ID divided by 100. For
        // example, 10502 gives key 105. A seal outside 0 to 3 leaves the empty string.
        int num = this.m_nSkillID / 100;
        if (!OccSkills.dic.ContainsKey(num))
        {
            return result;
        }
        switch (nSeal)
        {
            case 0:
                result = OccSkills.dic[num].sIcon1;
                break;
            case 1:
                result = OccSkills.dic[num].sIcon2;
                break;
            case 2:
                result = OccSkills.dic[num].sIcon3;
                break;
            case 3:
                result = OccSkills.dic[num].sIcon4;
                break;
        }
        return result;
    }

    public string GetSealName(int nSeal)
    {
        string result = string.Empty;
        int num = this.m_nSkillID / 100;
        if (!OccSkills.dic.ContainsKey(num))
        {
            return result;
        }
        switch (nSeal)
        {
            case 0:
                result = OccSkills.dic[num].sName1;
                break;
            case 1:
                result = OccSkills.dic[num].sName2;
                break;
            case 2:
                result = OccSkills.dic[num].sName3;
                break;
            case 3:
                result = OccSkills.dic[num].sName4;
                break;
        }
        return result;
    }

    public string GetSealDesc(int nSeal)
    {
        string result = string.Empty;
        int num = this.m_nSkillID / 100;
        if (!OccSkills.dic.ContainsKey(num))
        {
            return result;
        }
        switch (nSeal)
        {
            case 0:
                result = OccSkills.dic[num].sDesc1;
                break;
            case 1:
                result = OccSkills.dic[num].sDesc2;
                break;
            case 2:
                result = OccSkills.dic[num].sDesc3;
                break;
            case 3:
                result = OccSkills.dic[num].sDesc4;
                break;
        }
        return result;
    }

    public string GetSkillName()
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
        {
            return Localization.instance.Get(value.SkillName);
        }
        return null;
    }

    public string GetSkillDesc()
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
        {
            return Localization.instance.Get(value.Desc);
        }
        return null;
    }

    /// <summary>
    /// With isSkill true, "_2" is appended to the localized icon name.
    /// </summary>
    public string GetSkillIcon(bool isSkill = false)
    {
        skillsconfig value = null;
        if (!isSkill)
        {
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
            {
                return Localization.instance.Get(value.Icon);
            }
            return null;
        }
        else
        {
            if (skillsconfig.dic.TryGetValue(this.m_nSkillID, out value))
            {
                return Localization.instance.Get(value.Icon) + "_2";
            }
            return null;
        }
    }

    /// <summary>
    /// Unlike m_nSkillActiveLevel, a missing entry yields 0 here, not -1.
    /// </summary>
    public int GetSealActiveLevel(int nSeal)
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID + nSeal, out value))
        {
            return value.ActiveLevel[0];
        }
        return 0;
    }

    public int GetSealCoolDown(int nSeal)
    {
        // The config lookup uses the indexer and throws if the seal entry is missing. Only a
        // missing action returns 0.
        ActionBase actionBase = GameConfig.Instance.ActionDB.FindActionByID(skillsconfig.dic[this.m_nSkillID + nSeal].actionId);
        if (actionBase == null)
        {
            return 0;
        }
        return actionBase.CooldownTime;
    }

    public int Cost
    {
        get
        {
            return GetSealCostMP(m_nCurrentSeal);
        }
    }

    public int GetSealCostMP(int nSeal)
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID + nSeal, out value))
        {
            return value.Consume;
        }
        return 0;
    }

    public int GetSkillCostStrategy()
    {
        if (CopyManager.MyCopyManager.m_bIsInChallenge)
        {
            // Takes the thousands digit of the skill ID; for example 12345 % 10000 is 2345, and /
            // 1000 gives 2. A cost is charged only while a challenge is active.
            int num = this.m_nSkillID % 10000 / 1000;
            return CopyManager.MyCopyManager.GetBattleStrategyNeedPoint(num);
        }
        return 0;
    }

    public string GetSkillAttribute(int nSeal)
    {
        skillsconfig value = null;
        if (skillsconfig.dic.TryGetValue(this.m_nSkillID + nSeal, out value))
        {
            // Attribute codes 0 to 4 map to fixed English labels, and other codes give an empty
            // string. null means the seal has no config entry.
            switch (value.Attribute)
            {
                case 0:
                    return "Phy Dam";
                case 1:
                    return "Cold Dam";
                case 2:
                    return "Fire Dam";
                case 3:
                    return "Lig Dam";
                case 4:
                    return "Poi Dam";
            }
            return string.Empty;
        }
        return null;
    }
}
