/*
 * Holds one hero's stats: a 20-column role row copied from RoleAttrDatabase, and 38
 * final-attribute slots built from level growth plus equipment values summed over the subscribers
 * of two callback delegates. The Update methods write plain values into m_FinalAttrData. DataMove
 * then stores a bit-shifted form in m_FinalAttrDataMove, and GetFinalAttr shifts it back, so a
 * slot reaches the getters only after it has passed through DataMove or SetFinalAttr. GetUIAttr
 * combines these values with controller buffs and config coefficients to get display numbers.
 * InitHeroAttrData must run first, because it loads the role row.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroAttrData
{
	private const int m_MaxGamePoint01 = 0;

	/// <summary>
	/// Role row for m_OccType, filled by InitHeroAttrData; columns 9, 10, 11, 14, 15, 16 and 19 are
	/// read directly below.
	/// </summary>
	private int[] m_AttrData;

    /// <summary>
    /// Plain computed values indexed by FinalAttrIndex; DataMove overwrites an entry with its
    /// shifted form.
    /// </summary>
    private int[] m_FinalAttrData;
    /// <summary>
    /// Shifted copies that GetFinalAttr decodes; an entry stays 0 until DataMove writes it.
    /// </summary>
    private int[] m_FinalAttrDataMove;

    /// <summary>
    /// Shift chosen by DataMove(), from 1 to 4; it is 0 until that first call.
    /// </summary>
    private int m_MovePos;

	private PlayerController m_pcl;

    /// <summary>
    /// Equipment bonus sources; GetEquipAddAttr adds up the return of every subscriber rather than
    /// taking only the last one.
    /// </summary>
    public HeroAttrData.GetAttrValue onAttrCallback;

	public HeroAttrData.GetAttrValue onBaseAttrCallback;

	private int m_OccType;

	private int m_GP01;

	private int m_GP02;

	/// <summary>
	/// Shift used by MovedData and OrigionData; InitHeroAttrData replaces it with 1 or 2.
	/// </summary>
	private int RoleDataMovePos = 2;

	public HeroAttrData()
	{
		this.m_AttrData = new int[20];
		this.m_FinalAttrData = new int[38];
        this.m_FinalAttrDataMove = new int[38];
        this.m_FinalAttrData[36] = 0;
		// Slot 37 starts at the VIP game-point cap, which reads Hero.MyHero when the object is
		// built.
		this.m_FinalAttrData[37] = this.m_MaxGamePoint02;
	}

	/// <summary>
	/// Cap from the VIP table for the local hero's VIP level, or 200 before that role data exists.
	/// </summary>
	private int m_MaxGamePoint02
	{
		get
		{

            if (Hero.MyHero != null && Hero.MyHero.myRoleData != null)
            {
                return VIP.dic[Hero.MyHero.myRoleData.mVIPLevel].MaxGamePoint;
            }
            return 200;

        }
	}

	/// <summary>
	/// Falls back to the local hero's controller when none has been assigned.
	/// </summary>
	public PlayerController m_Controller
	{
		get
		{
			if (this.m_pcl == null)
			{
				return Hero.MyHero.m_Controller;
			}
			return this.m_pcl;
		}
		set
		{
			this.m_pcl = value;
		}
	}

	/// <summary>
	/// The controller's raw role data wins; the local hero is read only when that controller or its
	/// data is missing.
	/// </summary>
	public int HeroLevel
	{
		get
		{
			if (this.m_Controller != null && this.m_Controller.mRoleData != null)
			{
				return this.m_Controller.mRoleData.DataRaw.Level;
			}
			return Hero.MyHero.Level;
		}
		set
		{
		}
	}

	public int HeroMoney
	{
		get
		{
			if (this.m_Controller != null && this.m_Controller.mRoleData != null)
			{
				return this.m_Controller.mRoleData.DataRaw.Gold;
			}
			return Hero.MyHero.Gold;
		}
		set
		{
		}
	}

    public int HeroGem
    {
        get
        {
            if (this.m_Controller != null && this.m_Controller.mRoleData != null)
            {
                return this.m_Controller.mRoleData.DataRaw.Gem;
            }
            return Hero.MyHero.Gem;
        }
        set
        {
        }
    }

    public int HeroIcon
	{
		get
		{
			return this.m_AttrData[19];
		}
	}

    /// <summary>
    /// call this function after switch the whole equipment
    /// </summary>
    public void NewAttrData()
    {
        // Replaces every slot with 0, including 36 and 37 set by the constructor; the shifted
        // copies are left as they were.
        m_FinalAttrData = new int[38];
    }
    /// <summary>
    /// call this function after drop base attribute changed
    /// </summary>
    public void UpdatePlayerBaseAttr(FinalAttrIndex nIndex)
    {
        // Each stat is level-scaled base plus equipment bonus, for example base 18, growth 2,
        // level 10 and +5 from gear gives 43; other indexes are ignored.
        switch (nIndex)
        {
            case FinalAttrIndex.FinalAttr_STR:
                m_FinalAttrData[0] = GetHeroBaseSTR() + GetHeroAddSTR();
                break;
            case FinalAttrIndex.FinalAttr_AGI:
                m_FinalAttrData[1] = GetHeroBaseAGI() + GetHeroAddAGI();
                break;
            case FinalAttrIndex.FinalAttr_INT:
                m_FinalAttrData[2] = GetHeroBaseINT() + GetHeroAddINT();
                break;
            case FinalAttrIndex.FinalAttr_VIT:
                m_FinalAttrData[3] = GetHeroBaseVIT() + GetHeroAddVIT();
                break;
        }
    }

    /// <summary>
    /// call this function after drop wear or learn skill
    /// </summary>
    public void UpdatePlayerBaseAttr()
    {
        m_FinalAttrData[0] = GetHeroBaseSTR() + GetHeroAddSTR();
        m_FinalAttrData[1] = GetHeroBaseAGI() + GetHeroAddAGI();
        m_FinalAttrData[2] = GetHeroBaseINT() + GetHeroAddINT();
        m_FinalAttrData[3] = GetHeroBaseVIT() + GetHeroAddVIT();
    }

    /// <summary>
    /// Several formulas read slots 0 to 3, so UpdatePlayerBaseAttr must run before this for those
    /// results to be current.
    /// </summary>
    public void UpdatePlayerAdvanceAttr(FinalAttrIndex nIndex)
    {
        switch (nIndex)
        {
            case FinalAttrIndex.FinalAttr_ArmorClass:
                // Armor takes the strength slot doubled: STR 40 with 100 from gear gives 180.
                this.m_FinalAttrData[6] = GetEquipBaseAttr(ItemAddAttr.ItemAttr_ArmorClass) + GetEquipAddAttr(ItemAddAttr.ItemAttr_ArmorClass) + m_FinalAttrData[0] * 2;
                break;
            case FinalAttrIndex.FinalAttr_AllRes:
                // All resistances equal the intelligence slot.
                m_FinalAttrData[(int)nIndex] = m_FinalAttrData[2] * 1;
                break;
            case FinalAttrIndex.FinalAttr_DodgeClass:
                // The cast to ItemAddAttr relies on both enums giving the same number to these
                // attributes.
                this.m_FinalAttrData[(int)nIndex] = GetEquipBaseAttr((ItemAddAttr)nIndex) + GetEquipAddAttr((ItemAddAttr)nIndex) + m_FinalAttrData[1] * 1;
                break;
            case FinalAttrIndex.FinalAttr_CriClass:
                this.m_FinalAttrData[(int)nIndex] = GetEquipBaseAttr((ItemAddAttr)nIndex) + GetEquipAddAttr((ItemAddAttr)nIndex) + m_FinalAttrData[3] * 1;
                break;

            // No Data From Base Attr
            case FinalAttrIndex.FinalAttr_HPRecoverOnKill:
            case FinalAttrIndex.FinalAttr_CriDamage:
            case FinalAttrIndex.FinalAttr_HPSteal:
            case FinalAttrIndex.FinalAttr_HpStealPercent:
            case FinalAttrIndex.FinalAttr_ExtraEXP:
            case FinalAttrIndex.FinalAttr_Reflect:
            case FinalAttrIndex.FinalAttr_HealLv:
                // These take only the equipment bonus list; the base callbacks are not queried.
                m_FinalAttrData[(int)nIndex] = GetEquipAddAttr((ItemAddAttr)nIndex);
                break;

            // Both Base Attr and Equip Attr
            case FinalAttrIndex.FinalAttr_AttackPower:
            case FinalAttrIndex.FinalAttr_Attack:
            case FinalAttrIndex.FinalAttr_ColdRes:
            case FinalAttrIndex.FinalAttr_FireRes:
            case FinalAttrIndex.FinalAttr_LightRes:
            case FinalAttrIndex.FinalAttr_PoisonRes:
            case FinalAttrIndex.FinalAttr_HPRecover:
            case FinalAttrIndex.FinalAttr_FireAtk:
            case FinalAttrIndex.FinalAttr_LightAtk:
            case FinalAttrIndex.FinalAttr_ColdAtk:
            case FinalAttrIndex.FinalAttr_PoisonAtk:
            case FinalAttrIndex.FinalAttr_HP:
            case FinalAttrIndex.FinalAttr_MoveSpeed:
            case FinalAttrIndex.FinalAttr_ReduceStunTime:
            case FinalAttrIndex.FinalAttr_ReducePoisonTime:
            case FinalAttrIndex.FinalAttr_MoneyDrop:
            case FinalAttrIndex.FinalAttr_MagicFind:
                m_FinalAttrData[(int)nIndex] = GetEquipBaseAttr((ItemAddAttr)nIndex) + GetEquipAddAttr((ItemAddAttr)nIndex);
                break;

            // Constant
            case FinalAttrIndex.FinalAttr_MpRecover:
                // Mana recovery is fixed at 2 whatever the equipment.
                m_FinalAttrData[(int)nIndex] = 2;
                break;

            // Special One
            case FinalAttrIndex.FinalAttr_ExtraMp:
                m_FinalAttrData[(int)nIndex] = GetEquipBaseAttr(ItemAddAttr.ItemAttr_ExtraMp) + GetEquipAddAttr(ItemAddAttr.ItemAttr_ExtraMp);
                break;
        }
    }
    /// <summary>
    /// Clears bit 0, moves the rest left by RoleDataMovePos + 1, then puts bit 0 back: 7 with shift
    /// 2 becomes 3 &lt;&lt; 3 + 1 = 25.
    /// </summary>
    public Int32 MovedData(Int32 data)
    {
        Int32 iData = data >> 1;
        iData <<= RoleDataMovePos + 1;
        iData += data & 1;
        return iData;
    }

    /// <summary>
    /// Inverse of MovedData under the same shift: 25 &gt;&gt; 2 = 6, plus low bit 1, gives 7 again.
    /// </summary>
    public Int32 OrigionData(Int32 data)
    {
        Int32 iData = data;
        Int32 orignData = iData & 1;
        iData >>= RoleDataMovePos;
        return iData + orignData;
    }

    /// <summary>
    /// Counts binary digits by halving; 0 and 1 give 1, and 5 gives 3.
    /// </summary>
    int len(int num)
    {
        if (num < 2)
            return 1;
        return len(num / 2) + 1;
    }

    public void DataMove()
    {
        // Random.Range with int bounds excludes the upper one, so the shift is 1 to 4; all 38
        // slots are re-encoded with it.
        m_MovePos = UnityEngine.Random.Range(1, 5);
        for (int i = 0; i < 38; i++)
        {
            // Same encoding as MovedData; values must fit in the bits left after shifting up to 5
            // places.
            Int32 iData = m_FinalAttrData[i] >> 1;
            iData <<= m_MovePos + 1;
            iData += m_FinalAttrData[i] & 1;
            m_FinalAttrDataMove[i] = iData;
            m_FinalAttrData[i] = iData;
            if (m_FinalAttrDataMove[i] != m_FinalAttrData[i])
            {
                // Stop Game
                Game.Instance.GoLogin(false);
            }
        }
    }

    public void DataMove(FinalAttrIndex nIndex)
    {
        int iData = m_FinalAttrData[(int)nIndex] >> 1;
        iData <<= m_MovePos + 1;
        iData += m_FinalAttrData[(int)nIndex] & 1;
        m_FinalAttrDataMove[(int)nIndex] = iData;
        m_FinalAttrData[(int)nIndex] = iData;
        if (m_FinalAttrDataMove[(int)nIndex] != m_FinalAttrData[(int)nIndex])
        {
            Game.Instance.GoLogin(false);
        }
    }
    /// <summary>
    /// for UI display
    /// </summary>
    public int GetFinalAttr(FinalAttrIndex nIndex)
    {
        // Shifting by m_MovePos and adding the low bit back undoes DataMove: 25 with shift 2
        // decodes to 7.
        int iData = m_FinalAttrDataMove[(int)nIndex];
        int origin = iData & 1;
        iData >>= m_MovePos;
        return iData + origin;
    }

    /// <summary>
    /// Stores the plain value and re-encodes only that slot with the current m_MovePos.
    /// </summary>
    public void SetFinalAttr(FinalAttrIndex nIndex, int nNum)
    {
        m_FinalAttrData[(int)nIndex] = nNum;
        DataMove(nIndex);
    }

    public bool InitHeroAttrData(int occType)
	{
		this.m_OccType = occType;
		// Picks 1 or 2, since the upper bound is excluded; returns false and leaves m_AttrData
		// unchanged when the type has no row.
		this.RoleDataMovePos = UnityEngine.Random.Range(1, 3);
		return RoleAttrDatabase.Instance.GetAttrGroupData(occType, ref this.m_AttrData);
	}

    public int GetHeroBaseSTR()
    {
        return GetBaseAttr(RoleAttrIndex.Role_STR, RoleAttrIndex.Role_STR_ADD);
    }
    public int GetHeroBaseVIT()
    {
        return GetBaseAttr(RoleAttrIndex.Role_VIT, RoleAttrIndex.Role_VIT_ADD);
    }
    public int GetHeroBaseINT()
    {
        return GetBaseAttr(RoleAttrIndex.Role_INT, RoleAttrIndex.Role_INT_ADD);
    }
    public int GetHeroBaseAGI()
    {
        return GetBaseAttr(RoleAttrIndex.Role_AGI, RoleAttrIndex.Role_AGI_ADD);
    }
    private int GetBaseAttr(RoleAttrIndex iBase, RoleAttrIndex iAdd)
    {
        int Base = m_AttrData[(int)iBase];
        int Add = m_AttrData[(int)iAdd];
        // Level growth: base 10, growth 2 at level 5 gives 20.
        return Base + Add * HeroLevel;
    }

    /// <summary>
    /// Returns 0 with no subscribers, and each call queries every subscriber again.
    /// </summary>
    private int GetEquipAddAttr(ItemAddAttr ri)
    {
        int res = 0;
        if (this.onAttrCallback != null)
        {
            Delegate[] invocationList = this.onAttrCallback.GetInvocationList();
            for (int i = 0; i < invocationList.Length; i++)
            {
                // DynamicInvoke is needed because a plain call to a multicast delegate would
                // return only the last subscriber's value.
                res += (int)invocationList[i].DynamicInvoke(new object[]
			    {
				    ri
			    });
            }
        }
        return res;
    }
    private int GetEquipBaseAttr(ItemAddAttr ri)
	{
		int res = 0;
		if (this.onBaseAttrCallback != null)
		{
			Delegate[] invocationList = this.onBaseAttrCallback.GetInvocationList();
			for (int i = 0; i < invocationList.Length; i++)
			{
				res += (int)invocationList[i].DynamicInvoke(new object[]
				{
					ri
				});
			}
		}
		return res;
	}

    public int GetHeroAddSTR()
    {
        return GetEquipAddAttr(ItemAddAttr.ItemAttr_STR);
    }
    public int GetHeroAddVIT()
    {
        return GetEquipAddAttr(ItemAddAttr.ItemAttr_VIT);
    }
    public int GetHeroAddINT()
    {
        return GetEquipAddAttr(ItemAddAttr.ItemAttr_INT);
    }
    public int GetHeroAddAGI()
    {
        return GetEquipAddAttr(ItemAddAttr.ItemAttr_AGI);
    }

	public int GetHeroAddDodge()
	{
		return GetEquipAddAttr(ItemAddAttr.ItemAttr_DodgeClass);
	}

	public int GetHeroMaxHp()
	{
		return this.GetUIAttr(AttrForUI.UI_LIFE, true);
	}

	/// <summary>
	/// Index 1 always has a cap of 0; any other index uses the VIP cap.
	/// </summary>
	public int GetHeroMaxGamePoint(int nIndex)
	{
		if (nIndex == 1)
		{
			return 0;
		}
		return this.m_MaxGamePoint02;
	}

	public int GetHeroGamePoint(int nIndex)
	{
		if (nIndex == 1)
		{
			return this.m_GP01;
		}
		return this.m_GP02;
	}

	public void SetHeroGamePoint(int nPoint)
	{
		int maxGamePoint = this.m_MaxGamePoint02;
		// Negative input is stored as 0; the VIP cap is not applied here.
		this.m_GP02 = ((nPoint < 0) ? 0 : nPoint);
		if (Hero.onAttrDataChanged != null)
		{
			Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GAME_POINT2);
		}
	}

	public bool ChangeHeroGamePoint(int nPoint)
	{
		int total = this.m_GP01 + this.m_GP02;
		// Adds with an upper clamp at the VIP cap but no floor, so a large negative change can go
		// below 0; the result is always true.
		this.m_GP02 += nPoint;
		if (this.m_GP02 > this.m_MaxGamePoint02)
		{
			this.m_GP02 = this.m_MaxGamePoint02;
		}
		if (Hero.onAttrDataChanged != null)
		{
			Hero.onAttrDataChanged(Hero.E_ATTR_DATA.GAME_POINT2);
		}
		return true;
	}

	public int GetHeroMaxSp()
	{
		// Base mana from role column 10 plus the decoded ExtraMp slot.
		return this.m_AttrData[10] + GetFinalAttr(FinalAttrIndex.FinalAttr_ExtraMp);
	}

	public float GetHeroMPRecvTime()
	{
		int mpRecover = this.GetUIAttr(AttrForUI.UI_MP_RECOVER, true);
		if (mpRecover != 0)
		{
			// Recovery 2 gives 0.5 and guide mode's 4 gives 0.25; 0 returns 0 rather than dividing
			// by zero.
			return 1f / (float)mpRecover;
		}
		return 0f;
	}

	public int GetHeroAttackPower()
	{
		int baseAttack = this.m_AttrData[14];
		int bonus = 0;
		// Occupations 1 and 4 scale from strength, 2 from intelligence, and any other from
		// agility; base 30 with 50 total STR gives 130.
		if (this.m_OccType == 1 || this.m_OccType == 4)
		{
			int heroBaseSTR = this.GetHeroBaseSTR();
			int heroAddSTR = this.GetHeroAddSTR();
			bonus = (heroBaseSTR + heroAddSTR) * 2;
		}
		else if (this.m_OccType == 2)
		{
			int heroBaseINT = this.GetHeroBaseINT();
			int heroAddINT = this.GetHeroAddINT();
			bonus = (heroBaseINT + heroAddINT) * 2;
		}
		else
		{
			int heroBaseAGI = this.GetHeroBaseAGI();
			int heroAddAGI = this.GetHeroAddAGI();
			bonus = (heroBaseAGI + heroAddAGI) * 2;
		}
		return baseAttack + bonus;
	}

	public int GetHeroAttack()
	{
		return this.GetEquipBaseAttr(ItemAddAttr.ItemAttr_Attack) + this.GetEquipAddAttr(ItemAddAttr.ItemAttr_Attack);
	}

	public int GetHeroDefPower()
	{
		int baseDef = this.m_AttrData[15];
		int heroBaseSTR = this.GetHeroBaseSTR();
		int heroAddSTR = this.GetHeroAddSTR();
		return baseDef + (heroBaseSTR + heroAddSTR) * 2;
	}

	public int GetHeroMF()
	{
		return this.m_AttrData[11];
	}

	public int GetHeroHitRate()
	{
		return this.GetFinalAttr(FinalAttrIndex.FinalAttr_CriClass);
	}

	public int GetHeroBaseDodge()
	{
		int baseDodge = this.m_AttrData[16];
		int heroBaseAGI = this.GetHeroBaseAGI();
		return baseDodge + heroBaseAGI * 2;
	}

	public int GetHeroDodgeRate()
	{
		int heroBaseDodge = this.GetHeroBaseDodge();
		int heroAddDodge = this.GetHeroAddDodge();
		// Square-root curve: a total of 100 gives 10 × 0.012 = 0.12, returned as 1200 in
		// ten-thousandths.
		float rate = Mathf.Sqrt((float)(heroBaseDodge + heroAddDodge)) * 0.012f;
		return (int)(rate * 10000f);
	}

	public int GetUIAttr(AttrForUI attr, bool bNeedBuff = true)
	{
		// Every attribute reads 0 while no controller is available.
		if (this.m_Controller == null)
		{
			return 0;
		}
		int result = 0;
		float ratio = 0f;
		switch (attr)
		{
		case AttrForUI.UI_LEVEL:
			result = this.HeroLevel;
			break;
		case AttrForUI.UI_VIT:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_VIT);
			break;
		case AttrForUI.UI_STR:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_STR);
			break;
		case AttrForUI.UI_AGI:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AGI);
			break;
		case AttrForUI.UI_INT:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_INT);
			break;
		case AttrForUI.UI_DAMAGE:
			ratio = 0f;
			if (this.m_Controller == null)
			{
				return 0;
			}
			if (this.m_Controller.mRoleData == null)
			{
				return 0;
			}
			if (this.m_Controller.mRoleData.DataRaw == null)
			{
				return 0;
			}
			// Role type picks the scaling stat: 1 STR, 2 AGI, 3 INT; any other type leaves the
			// ratio 0, so the multiplier is 1.
			switch (this.m_Controller.mRoleData.DataRaw.RoleType)
			{
			case 1:
				ratio = (float)this.GetFinalAttr(FinalAttrIndex.FinalAttr_STR);
				break;
			case 2:
				ratio = (float)this.GetFinalAttr(FinalAttrIndex.FinalAttr_AGI);
				break;
			case 3:
				ratio = (float)this.GetFinalAttr(FinalAttrIndex.FinalAttr_INT);
				break;
			}
			// Each stat point adds 0.1%: STR 200 with 500 weapon attack gives 1.2 × 500 = 600.
			ratio = ratio * 0.001f + 1f;
			ratio *= (float)(this.GetEquipBaseAttr(ItemAddAttr.ItemAttr_Attack) + this.GetEquipAddAttr(ItemAddAttr.ItemAttr_Attack));
			result = (int)ratio;
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(4, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				// The timed buff is computed from the pre-permanent-buff ratio, then attack power
				// is added and guide mode replaces everything with 3500.
				result += (int)this.m_Controller.BuffFixHeroAttrData(4, ratio);
			}
			result += this.GetFinalAttr(FinalAttrIndex.FinalAttr_AttackPower);
			if (Game.Instance.IsGuider)
			{
				result = 3500;
			}
			break;
		case AttrForUI.UI_CRI_PERCENT:
			ratio = (float)this.GetFinalAttr(FinalAttrIndex.FinalAttr_CriClass);
			// Crit chance is class / (class + (c0 + c1 × level) × level + c2); class 100 with c0
			// 10, c1 1, c2 0 at level 10 gives 100/300, shown as 3333.
			ratio /= ratio + ((float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 0) + (float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 1) * (float)this.HeroLevel) * (float)this.HeroLevel + (float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Cri_Count, 2);
			ratio *= 10000f;
			result = (int)ratio;
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(9, (float)result);
			}
			break;
		case AttrForUI.UI_ATTACK_POWER:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AttackPower);
			break;
		case AttrForUI.UI_CRI_CLASS:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_CriClass);
			break;
		case AttrForUI.UI_CRI_DAMAGE:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_CriDamage);
			break;
		case AttrForUI.UI_COLD_ATK:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_ColdAtk);
			break;
		case AttrForUI.UI_FIRE_ATK:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_FireAtk);
			break;
		case AttrForUI.UI_POISON_ATK:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_PoisonAtk);
			break;
		case AttrForUI.UI_LIGHT_ATK:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_LightAtk);
			break;
        case AttrForUI.UI_LIFE:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_VIT);
			if (this.m_Controller == null)
			{
				return 0;
			}
			if (this.m_Controller.mRoleData == null)
			{
				return 0;
			}
			if (this.m_Controller.mRoleData.DataRaw == null)
			{
				return 0;
			}
			// VIT per point gives 120, 60 or 30 life by role type; other types keep VIT unscaled
			// before role column 9 and equipment HP are added.
			switch (this.m_Controller.mRoleData.DataRaw.RoleType)
			{
			case 1:
				result *= 120;
				break;
			case 2:
				result *= 60;
				break;
			case 3:
				result *= 30;
				break;
			}
			result += this.m_AttrData[9];
			result += this.GetFinalAttr(FinalAttrIndex.FinalAttr_HP);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(2, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(2, result);
			}
			if (Game.Instance.IsGuider)
			{
				result = 30000;
			}
			break;
		case AttrForUI.UI_ARMOR_CLASS:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_ArmorClass);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(3, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(3, result);
			}
			if (Game.Instance.IsGuider)
			{
				result = 2000;
			}
			break;
		case AttrForUI.UI_COLD_RES:
			// Each resistance adds the shared AllRes slot, and all four use buff type 6.
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AllRes) + this.GetFinalAttr(FinalAttrIndex.FinalAttr_ColdRes);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(6, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(6, result);
			}
			break;
		case AttrForUI.UI_FIRE_RES:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AllRes) + this.GetFinalAttr(FinalAttrIndex.FinalAttr_FireRes);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(6, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(6, result);
			}
			break;
		case AttrForUI.UI_LIGHT_RES:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AllRes) + this.GetFinalAttr(FinalAttrIndex.FinalAttr_LightRes);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(6, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(6, result);
			}
			break;
		case AttrForUI.UI_POISON_RES:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_AllRes) + this.GetFinalAttr(FinalAttrIndex.FinalAttr_PoisonRes);
			if (this.m_Controller)
			{
				result = (int)this.m_Controller.ForeverBuffFixValue(6, result);
			}
			if (this.m_Controller && bNeedBuff)
			{
				result += (int)this.m_Controller.BuffFixHeroAttrData(6, result);
			}
			break;
        case AttrForUI.UI_DODGE:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_DodgeClass);
			break;
		case AttrForUI.UI_DODGE_PERCENT:
			ratio = (float)this.GetFinalAttr(FinalAttrIndex.FinalAttr_DodgeClass);
			ratio /= ratio + ((float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + (float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * (float)this.HeroLevel) * (float)this.HeroLevel + (float)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2);
			if (this.m_Controller)
			{
				// The dodge buff is added to the fraction before scaling, and it applies even when
				// bNeedBuff is false.
				ratio += this.m_Controller.BuffFixHeroAttrData(10, ratio);
			}
			ratio *= 10000f;
			result = (int)ratio;
			break;
		case AttrForUI.UI_HP_RECOVER:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_HPRecover);
			break;
        case AttrForUI.UI_MONEY01:
            result = this.HeroMoney;
            break;

        case AttrForUI.UI_MONEY02:
            result = this.HeroGem;
            break;

        case AttrForUI.UI_MP_RECOVER:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_MpRecover);
			if (Game.Instance.IsGuider)
			{
				result = 4;
			}
			break;
		case AttrForUI.UI_HP_RECOVER_ONKILL:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_HPRecoverOnKill);
			break;
		case AttrForUI.UI_HP_RECOVER_ONHIT:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_HPSteal);
			break;
		case AttrForUI.UI_HP_STEAL:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_HpStealPercent);
			break;
		case AttrForUI.UI_Heal_Lv:
			result = this.GetFinalAttr(FinalAttrIndex.FinalAttr_HealLv);
			if (Game.Instance.IsGuider)
			{
				result = 3000;
			}
			break;
        }
        return result;
	}

	/// <summary>
	/// Dropping the subscribers makes every equipment lookup return 0 until new ones are attached.
	/// </summary>
	public void ClearAttr()
	{
		this.onAttrCallback = null;
		this.onBaseAttrCallback = null;
	}

	/// <summary>
	/// Callback that reports one equipment attribute's value; results from several subscribers are
	/// added together.
	/// </summary>
	public delegate int GetAttrValue(ItemAddAttr ri);
}
