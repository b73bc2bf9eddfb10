/*
 * Models one owned pet. It derives its combat stats from its own m_Info and qualification arrays
 * combined with the PetProximity, PetClass, PetConfig and PetSkill tables. The upgrade actions
 * check pack item counts and then send requests through NetLogic. The pet's scene object is
 * spawned and configured from these derived stats. Spawning runs CallPet, then EquipPet, then an
 * asynchronous ResourceManager load, then OnPetLoad, then InitPet, which copies the final stats
 * onto the Health and MonsterAI components and stores m_Ai. Later, UpdatePet re-applies the stats
 * after changes such as a level raise. The methods share m_Master, m_Info, PetObj and m_Ai, so
 * m_Master must be set before equipping or spawning.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SinglePet
{
	/// <summary>
	/// Carries what OnPetLoad needs across the asynchronous resource request: the pet whose stats
	/// are applied, the spawn position, the MonsterConfig key InitPet reads behaviour from, and the
	/// network id stored on RoleData.
	/// </summary>
	public class PetParam
	{
		public SinglePet tData;

		public Vector3 pos;

		public int MonsterAttrID;

		public int NetUID;
	}

	public int m_nPetUID;

	public string m_Name;

	/// <summary>
	/// Six entries indexed by (int)PetQualiType; FinalQualification adds m_Info.m_nAddQualification
	/// to the chosen entry.
	/// </summary>
	public int[] m_nQualifications = new int[6];

	/// <summary>
	/// Pending qualification values; a first entry above zero marks them as present, the test used
	/// by both FinalTempQualification and ApplyCoverQualification.
	/// </summary>
	public int[] m_nTempQualifications = new int[6];

	public SAFEINT[] m_nDrugQualifications = new SAFEINT[6];

	/// <summary>
	/// Returned unchanged by finalAddQualification, without the added qualification that the other
	/// two arrays receive.
	/// </summary>
	public int[] m_nTempAddQualifications = new int[6];

	public PetEquipType m_EquipType;

	public PetInfo m_Info;

	public int m_nTalent;

	public int m_nProximity;

	public int m_nProximityExp;

	public int m_nAddedProximityExp;

	public int PetFightPower;

	public PetActionType m_ActionType;

	public int CurClassLowQua = 1900;

	private GameObject Obj;

	public PlayerController m_Master;

	/// <summary>
	/// Assigned at the end of InitPet; UpdatePet and the m_nPetClass setter use it afterwards.
	/// </summary>
	public MonsterAI m_Ai;

	public SinglePet()
	{
		m_Info = new PetInfo();
	}

	/// <summary>
	/// Sums nExp of PetLevel rows 1 to Level-1 and scales the total by the GameDefine_PetExpPercent
	/// percentage. It then adds the quality default (index m_nQuality-1) and the current
	/// m_Info.m_nExp. Example: at Level 3, rows 1 and 2 holding 100 and 200 with a 50 percent
	/// coefficient give 150, plus the default and current exp.
	/// </summary>
	public int SacrificeExp
	{
		get
		{
			float levelExp = 0f;
			for (int i = 1; i < Level; i++)
			{
				// Stops once i reaches the table's entry count, so levels past the table
				// contribute nothing.
				if (i >= PetLevel.dic.Count)
				{
					break;
				}
				levelExp += (float)PetLevel.dic[i].nExp;
			}
			levelExp = levelExp * SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetExpPercent) / 100f;
			return (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_PetDefaultExp, m_Info.m_nQuality - 1) + m_Info.m_nExp + (int)levelExp;
		}
	}

	/// <summary>
	/// Takes the one final stat matching m_EquipType and returns its nAttrPercent share from the
	/// current proximity row. For example, a final attack of 1200 at 15 percent gives 180. Equip
	/// types not listed, including 0, return 0. m_nProximity must be a PetProximity key for the
	/// listed types.
	/// </summary>
	public int PetAddGuardAttr
	{
		get
		{
			SAFEFLOAT guardAttr = new SAFEFLOAT();
			switch (m_EquipType)
			{
			case PetEquipType.PetEQ_Atk:
				guardAttr.Num = m_nFinalAttack * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			case PetEquipType.PetEQ_Def:
				guardAttr.Num = m_nFinalArmorClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			case PetEquipType.PetEQ_Res:
				guardAttr.Num = m_nFinalResistance * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			case PetEquipType.PetEQ_MHP:
				guardAttr.Num = m_nFinalMaxHealth * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			case PetEquipType.PetEQ_Dod:
				guardAttr.Num = m_nFinalDodgeClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			case PetEquipType.PetEQ_Cri:
				guardAttr.Num = m_nFinalCriticalClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
				break;
			}
			return (int)guardAttr.Num;
		}
	}

	/// <summary>
	/// Looked up in itemconfig by the talent id; null when that id has no row, as with TalentDesc
	/// below.
	/// </summary>
	public string TalentIcon
	{
		get
		{
			if (itemconfig.dic.ContainsKey(m_nTalent))
			{
				return itemconfig.dic[m_nTalent].iconName;
			}
			return null;
		}
	}

	public string TalentDesc
	{
		get
		{
			if (itemconfig.dic.ContainsKey(m_nTalent))
			{
				return itemconfig.dic[m_nTalent].description;
			}
			return null;
		}
	}

	/// <summary>
	/// Reads nExp of the current proximity row, or of the previous row when m_nProximity equals the
	/// table count minus one. Returns -1 when the proximity has no row.
	/// </summary>
	public int m_nProximityMaxExp
	{
		get
		{
			if (PetProximity.dic.ContainsKey(m_nProximity))
			{
				if (m_nProximity == PetProximity.dic.Count - 1)
				{
					return PetProximity.dic[m_nProximity - 1].nExp;
				}
				return PetProximity.dic[m_nProximity].nExp;
			}
			return -1;
		}
	}

	public int m_nMaxProximity => m_Info.m_nMaxProximity;

	/// <summary>
	/// The setter only raises the level; equal or lower values are ignored. m_Info is updated
	/// before UpdatePet runs, so the re-applied stats already use the new level's offsets.
	/// </summary>
	public int Level
	{
		get
		{
			return m_Info.m_nLevel;
		}
		set
		{
			if (m_Info.m_nLevel < value)
			{
				m_Info.m_nLevel = value;
				PlayUpLevelEffect();
				UpdatePet();
				Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
			}
		}
	}

	/// <summary>
	/// -1 sentinel when the row is missing; ApplyAddProximity compares pack counts against this
	/// value.
	/// </summary>
	public int m_nProximityNeedItemNum
	{
		get
		{
			if (PetProximity.dic.ContainsKey(m_nProximity))
			{
				return PetProximity.dic[m_nProximity].nNeedItemNum;
			}
			return -1;
		}
	}

	public float m_fProxiClass
	{
		get
		{
			if (PetProximity.dic.ContainsKey(m_nProximity))
			{
				return PetProximity.dic[m_nProximity].nAttrPercent;
			}
			return -1f;
		}
	}

	/// <summary>
	/// Percentage of the next proximity row, for previewing; -1 when there is no next row.
	/// </summary>
	public float m_fNextProxiClass
	{
		get
		{
			if (PetProximity.dic.ContainsKey(m_nProximity + 1))
			{
				return PetProximity.dic[m_nProximity + 1].nAttrPercent;
			}
			return -1f;
		}
	}

	/// <summary>
	/// Indexes PetClass directly, so the current class must be a key; the Next* variants below
	/// return -1 past the last class.
	/// </summary>
	public int CurrentClassPromixity => PetClass.dic[m_Info.m_nPetClass].nMaxProx;

	public int CurrentClassQua => PetClass.dic[m_Info.m_nPetClass].nAddQua;

	public int NextClassPromixity
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass + 1))
			{
				return PetClass.dic[m_Info.m_nPetClass + 1].nMaxProx;
			}
			return -1;
		}
	}

	public int NextClassQua
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass + 1))
			{
				return PetClass.dic[m_Info.m_nPetClass + 1].nAddQua;
			}
			return -1;
		}
	}

	public void ApplyDrug(PetQualiType type)
	{
	}

	/// <summary>
	/// Config lower bound nClassLow[0] raised by the added qualification; 0 for an unknown pet id.
	/// </summary>
	public int QualificationLow
	{
		get
		{
			if (PetConfig.dic.ContainsKey(m_Info.m_nPetID))
			{
				return PetConfig.dic[m_Info.m_nPetID].nClassLow[0] + m_Info.m_nAddQualification;
			}
			return 0;
		}
	}

	public int QualificationHigh
	{
		get
		{
			if (PetConfig.dic.ContainsKey(m_Info.m_nPetID))
			{
				return PetConfig.dic[m_Info.m_nPetID].nClassHigh[0] + m_Info.m_nAddQualification;
			}
			return 0;
		}
	}

	public string PetIcon
	{
		get
		{
			if (PetConfig.dic.ContainsKey(m_Info.m_nPetID))
			{
				return PetConfig.dic[m_Info.m_nPetID].PetIcon;
			}
			return null;
		}
	}

	/// <summary>
	/// No bounds check: type must map to an index 0 to 5 of m_nQualifications.
	/// </summary>
	public int FinalQualification(PetQualiType type)
	{
		return m_nQualifications[(int)type] + m_Info.m_nAddQualification;
	}

	/// <summary>
	/// Returns 0 unless the temp array exists and its first entry is positive, so that single entry
	/// gates every type.
	/// </summary>
	public int FinalTempQualification(PetQualiType type)
	{
		if (m_nTempQualifications != null)
		{
			if (m_nTempQualifications[0] > 0)
			{
				return m_nTempQualifications[(int)type] + m_Info.m_nAddQualification;
			}
			return 0;
		}
		return 0;
	}

	public int finalAddQualification(PetQualiType type)
	{
		if (m_nTempAddQualifications != null)
		{
			return m_nTempAddQualifications[(int)type];
		}
		return 0;
	}

	public int PrefabID
	{
		get
		{
			if (PetConfig.dic.ContainsKey(m_Info.m_nPetID))
			{
				return PetConfig.dic[m_Info.m_nPetID].nPetPrefab;
			}
			return -1;
		}
	}

	/// <summary>
	/// Always stores the class. The AI class effect is refreshed only while both a live pet object
	/// and its AI exist. Unity's overloaded null test also treats destroyed objects as null.
	/// </summary>
	public int m_nPetClass
	{
		get
		{
			return m_Info.m_nPetClass;
		}
		set
		{
			m_Info.m_nPetClass = value;
			if (!(PetObj == null) && !(m_Ai == null))
			{
				m_Ai.UpdatePetClassEffect(value);
			}
		}
	}

	/// <summary>
	/// Goes through PrefabID, so an unknown pet id yields -1 and then whatever PetPrefabConfig
	/// holds under -1.
	/// </summary>
	public string PrefabName
	{
		get
		{
			if (PetPrefabConfig.dic.ContainsKey(PrefabID))
			{
				return PetPrefabConfig.dic[PrefabID].m_Name;
			}
			return null;
		}
	}

	/// <summary>
	/// Flat bonus from the current proximity row, added to the base stat before qualification
	/// scaling in the m_nFinal* properties; 0 when the row is missing.
	/// </summary>
	public int GetProxiAddAttr(PetQualiType type)
	{
		if (PetProximity.dic.ContainsKey(m_nProximity))
		{
			switch (type)
			{
			case PetQualiType.MaxHealth:
				return PetProximity.dic[m_nProximity].nAddMaxHealth;
			case PetQualiType.Attack:
				return PetProximity.dic[m_nProximity].nAddAttack;
			case PetQualiType.ArmorClass:
				return PetProximity.dic[m_nProximity].nAddArmorClass;
			case PetQualiType.Resistance:
				return PetProximity.dic[m_nProximity].nAddRes;
			case PetQualiType.DodgeClass:
				return PetProximity.dic[m_nProximity].nAddDodge;
			case PetQualiType.CriticalClass:
				return PetProximity.dic[m_nProximity].nAddCri;
			}
		}
		return 0;
	}

	/// <summary>
	/// Adds the level-indexed nBuffID of every pet skill whose nAttrType matches the stat. These
	/// come from the master's equipped pet skills when m_Master is set, otherwise from
	/// TargetFrame.PetSkills. A skill at level 1 reads index 0. A talent whose PetSkill row has
	/// nType 0 and the same attribute type adds its nBuffID[0].
	/// </summary>
	public int GetSkillAddAttr(PetQualiType type)
	{
		int addAttr = 0;
		if (m_Master != null)
		{
			foreach (InvGameItem skillItem in m_Master.mRoleData.DataRaw.m_PetSkill)
			{
				if (skillItem != null && skillItem.mPetSkill != null && (int)skillItem.mPetSkill.m_SkillConfig.nAttrType == (int)type)
				{
					addAttr += (int)skillItem.mPetSkill.m_SkillConfig.nBuffID[skillItem.mPetSkill.m_nLevel - 1];
				}
			}
		}
		else
		{
			foreach (InvGameItem targetSkillItem in TargetFrame.PetSkills)
			{
				if (targetSkillItem != null && targetSkillItem.mPetSkill != null && (int)targetSkillItem.mPetSkill.m_SkillConfig.nAttrType == (int)type)
				{
					addAttr += (int)targetSkillItem.mPetSkill.m_SkillConfig.nBuffID[targetSkillItem.mPetSkill.m_nLevel - 1];
				}
			}
		}
		if (m_nTalent != 0 && PetSkill.dic.ContainsKey(m_nTalent) && (int)PetSkill.dic[m_nTalent].nType == 0 && (int)PetSkill.dic[m_nTalent].nAttrType == (int)type)
		{
			addAttr += (int)PetSkill.dic[m_nTalent].nBuffID[0];
		}
		return addAttr;
	}

	/// <summary>
	/// Each final stat is (base + proximity bonus) * final qualification / 2000 * growth
	/// coefficient, plus the per-level offset * (level - 1), truncated, plus skill bonuses. The
	/// five properties below use the same formula. Example: base 100, bonus 20, qualification 2000,
	/// coefficient 1.5, offset 10 at level 5 gives 180 + 40 = 220 before skills.
	/// </summary>
	public int m_nFinalMaxHealth => (int)((m_Info.m_nMaxHealth + GetProxiAddAttr(PetQualiType.MaxHealth)) * FinalQualification(PetQualiType.MaxHealth) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nMaxHealthOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.MaxHealth);

	public int m_nFinalAttack => (int)((m_Info.m_nAttack + GetProxiAddAttr(PetQualiType.Attack)) * FinalQualification(PetQualiType.Attack) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nAttackOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.Attack);

	public int m_nFinalArmorClass => (int)((m_Info.m_nArmorClass + GetProxiAddAttr(PetQualiType.ArmorClass)) * FinalQualification(PetQualiType.ArmorClass) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nArmorClassOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.ArmorClass);

	public int m_nFinalResistance => (int)((m_Info.m_nResistance + GetProxiAddAttr(PetQualiType.Resistance)) * FinalQualification(PetQualiType.Resistance) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nResistanceOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.Resistance);

	public int m_nFinalDodgeClass => (int)((m_Info.m_nDodgeClass + GetProxiAddAttr(PetQualiType.DodgeClass)) * FinalQualification(PetQualiType.DodgeClass) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nDodgeClassOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.DodgeClass);

	public int m_nFinalCriticalClass => (int)((m_Info.m_nCriticalClass + GetProxiAddAttr(PetQualiType.CriticalClass)) * FinalQualification(PetQualiType.CriticalClass) / 2000 * m_Info.m_fGrowCoef / 1f + m_Info.m_nCriticalClassOffset * (m_Info.m_nLevel - 1)) + GetSkillAddAttr(PetQualiType.CriticalClass);

	/// <summary>
	/// Adds the manager-wide pet skill power to this pet's own PetFightPower.
	/// </summary>
	public int PetFinalPower => PetFightPower + PetManager.MyPetManager.m_nPetSkillPower;

	/// <summary>
	/// Turns the final dodge class d into a percentage d / (d + (c0 + c1 * Level) * Level + c2) *
	/// 100, truncated, using the three GameDefine_Dodge_Count coefficients. Example: d 300, Level
	/// 10, c0 20, c1 1, c2 0 gives 300 / 600, so 50.
	/// </summary>
	public int DodgePercent
	{
		get
		{
			float percent = 0f;
			percent = m_nFinalDodgeClass;
			percent /= percent + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * (float)Level) * (float)Level + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2);
			percent *= 100f;
			return (int)percent;
		}
	}

	/// <summary>
	/// Same curve and same GameDefine_Dodge_Count coefficients as DodgePercent, applied to the
	/// final critical class.
	/// </summary>
	public int CriticalPercent
	{
		get
		{
			float percent = 0f;
			percent = m_nFinalCriticalClass;
			percent /= percent + (SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 0) + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 1) * (float)Level) * (float)Level + SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Dodge_Count, 2);
			percent *= 100f;
			return (int)percent;
		}
	}

	public GameObject PetObj
	{
		get
		{
			return Obj;
		}
		set
		{
			Obj = value;
		}
	}

	/// <summary>
	/// Returns 0 at proximity 0 or below. Otherwise it computes the same percentage share as
	/// PetAddGuardAttr, but the stat is chosen by the argument rather than by the equip type.
	/// </summary>
	public int GetHeroAddData(PetQualiType nIndex)
	{
		if (m_nProximity <= 0)
		{
			return 0;
		}
		float addData = 0f;
		switch (nIndex)
		{
		case PetQualiType.Attack:
			addData = m_nFinalAttack * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case PetQualiType.ArmorClass:
			addData = m_nFinalArmorClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case PetQualiType.MaxHealth:
			addData = m_nFinalMaxHealth * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case PetQualiType.Resistance:
			addData = m_nFinalResistance * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case PetQualiType.CriticalClass:
			addData = m_nFinalCriticalClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case PetQualiType.DodgeClass:
			addData = m_nFinalDodgeClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		}
		return (int)addData;
	}

	/// <summary>
	/// True only when both the class and the proximity are at their maximums.
	/// </summary>
	public bool m_bMaxProx => m_Info.m_nPetClass == m_Info.m_nMaxClass && m_nProximity == m_nMaxProximity;

	/// <summary>
	/// Returns the raw flat bonus of the next proximity row, or of the current row once m_bMaxProx
	/// holds, instead of a percentage share. The chosen proximity must be a PetProximity key.
	/// </summary>
	public int GetHeroNextAddData(PetQualiType nIndex)
	{
		if (m_nProximity <= 0)
		{
			return 0;
		}
		float addData = 0f;
		int proximity = m_nProximity;
		if (!m_bMaxProx)
		{
			proximity = m_nProximity + 1;
		}
		switch (nIndex)
		{
		case PetQualiType.Attack:
			addData = PetProximity.dic[proximity].nAddAttack;
			break;
		case PetQualiType.ArmorClass:
			addData = PetProximity.dic[proximity].nAddArmorClass;
			break;
		case PetQualiType.MaxHealth:
			addData = PetProximity.dic[proximity].nAddMaxHealth;
			break;
		case PetQualiType.Resistance:
			addData = PetProximity.dic[proximity].nAddRes;
			break;
		case PetQualiType.CriticalClass:
			addData = PetProximity.dic[proximity].nAddCri;
			break;
		case PetQualiType.DodgeClass:
			addData = PetProximity.dic[proximity].nAddDodge;
			break;
		}
		return (int)addData;
	}

	/// <summary>
	/// Hooked into the master's onAttrCallback by EquipPet. An equip type of 0 contributes to every
	/// listed attribute; a guard type contributes only to its own attribute and returns 0 for the
	/// rest. The value is the final stat times nAttrPercent / 100.
	/// </summary>
	public int GetAttrData(ItemAddAttr nIndex)
	{
		if (m_nProximity <= 0)
		{
			return 0;
		}
		float attrValue = 0f;
		switch (nIndex)
		{
		case ItemAddAttr.ItemAttr_AttackPower:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_Atk)
			{
				return 0;
			}
			attrValue = m_nFinalAttack * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case ItemAddAttr.ItemAttr_ArmorClass:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_Def)
			{
				return 0;
			}
			attrValue = m_nFinalArmorClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case ItemAddAttr.ItemAttr_HP:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_MHP)
			{
				return 0;
			}
			attrValue = m_nFinalMaxHealth * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case ItemAddAttr.ItemAttr_AllRes:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_Res)
			{
				return 0;
			}
			attrValue = m_nFinalResistance * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case ItemAddAttr.ItemAttr_CriClass:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_Cri)
			{
				return 0;
			}
			attrValue = m_nFinalCriticalClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		case ItemAddAttr.ItemAttr_DodgeClass:
			if (m_EquipType != 0 && m_EquipType != PetEquipType.PetEQ_Dod)
			{
				return 0;
			}
			attrValue = m_nFinalDodgeClass * PetProximity.dic[m_nProximity].nAttrPercent / 100f;
			break;
		}
		return (int)attrValue;
	}

	/// <summary>
	/// Ignores null or empty names. The onShaLou callback runs whether or not the network check let
	/// the request go out.
	/// </summary>
	public void ApplyChangeName(string str)
	{
		if (!string.IsNullOrEmpty(str))
		{
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.PetOperate_changename(m_nPetUID, str);
			}
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(show: true);
			}
		}
	}

	/// <summary>
	/// Pets with a nonzero equip type are refused with a floating message. Summon value 2 sends the
	/// master's outside pet uid instead of this pet's and skips the dying check. Any other value is
	/// not sent while the hero is dying.
	/// </summary>
	public void ApplySummonPet(byte summon)
	{
		if (m_EquipType != 0)
		{
			UIFontEffectManager.AddFontEffect("CantEquipGuardPet");
		}
		else if (Game.Instance.NetWorkOk())
		{
			if (summon == 2)
			{
				if (m_Master.m_PetOutside != null)
				{
					NetLogic.Instance.PetOperate_activepet(m_Master.m_PetOutside.m_nPetUID, summon);
				}
			}
			else
			{
				if (Hero.MyHero.m_Controller.m_bDieing)
				{
					return;
				}
				NetLogic.Instance.PetOperate_activepet(m_nPetUID, summon);
			}
		}
	}

	/// <summary>
	/// At max proximity a message is shown. If the pack holds fewer proximity items than the row
	/// needs, the buy frame opens for the item from GameDefine_Pet_ProxNQua index 2. Otherwise the
	/// uplove request is sent. A missing row gives a need of -1, so the count check then passes.
	/// </summary>
	public void ApplyAddProximity()
	{
		if (m_nProximity == m_nMaxProximity)
		{
			UIFontEffectManager.AddFontEffect("PetProxMax");
		}
		else if (PetManager.MyPetManager.ProximityItemNumInPack < m_nProximityNeedItemNum)
		{
			BuyItemFrame.BuyItemID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua, 2);
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
		}
		else
		{
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.PetOperate_uplove(m_nPetUID);
			}
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(show: true);
			}
		}
	}

	/// <summary>
	/// With no qualification item, the buy frame opens for the item from index 3 of the same
	/// define; otherwise makeclass is sent with arguments 0, 0.
	/// </summary>
	public void ApplyRefreshQualification()
	{
		if (PetManager.MyPetManager.QualificationItemNumInPack <= 0)
		{
			BuyItemFrame.BuyItemID = (int)SceneDefine.instance.DefineCoefficients(GameDefineNum.GameDefine_Pet_ProxNQua, 3);
			CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
			return;
		}
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.PetOperate_makeclass(m_nPetUID, 0, 0);
		}
		if (GlobalTools.Instance.onShaLou != null)
		{
			GlobalTools.Instance.onShaLou(show: true);
		}
	}

	/// <summary>
	/// Same request path with arguments 0, 1, but a missing feeding item shows a message rather
	/// than the buy frame.
	/// </summary>
	public void ApplyAddQualification()
	{
		if (PetManager.MyPetManager.FeedingItemNumInPack <= 0)
		{
			UIFontEffectManager.AddFontEffect("NotEnoughFeedingItem");
		}
		else
		{
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.PetOperate_makeclass(m_nPetUID, 0, 1);
			}
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(show: true);
			}
		}
	}

	/// <summary>
	/// Sends makeclass 1, 0 only while temp qualifications are pending, the same first-entry test
	/// as FinalTempQualification.
	/// </summary>
	public void ApplyCoverQualification()
	{
		if (m_nTempQualifications != null && m_nTempQualifications[0] > 0)
		{
			if (Game.Instance.NetWorkOk())
			{
				NetLogic.Instance.PetOperate_makeclass(m_nPetUID, 1, 0);
			}
			if (GlobalTools.Instance.onShaLou != null)
			{
				GlobalTools.Instance.onShaLou(show: true);
			}
		}
	}

	public bool m_bIscanLvUpClass => m_nPetClass < m_Info.m_nMaxClass;

	public int PetClassLvUpChance
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass))
			{
				return PetClass.dic[m_Info.m_nPetClass].nChanceShow;
			}
			return -1;
		}
	}

	/// <summary>
	/// Creates a fresh item object for each required item id of the current class; null when the
	/// class has no row.
	/// </summary>
	public List<InvGameItem> PetClassItem
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass))
			{
				List<InvGameItem> list = new List<InvGameItem>();
				foreach (int itemId in PetClass.dic[m_Info.m_nPetClass].nNeedItem)
				{
					list.Add(InvGameItem.createNewItem(itemId));
				}
				return list;
			}
			return null;
		}
	}

	/// <summary>
	/// Backpack counts in the same order as nNeedItem, paired by index with PetClassItemNeedNum in
	/// ApplyClassLvUp.
	/// </summary>
	public List<int> PetClassItemInPack
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass))
			{
				List<int> list = new List<int>();
				foreach (int itemId in PetClass.dic[m_Info.m_nPetClass].nNeedItem)
				{
					list.Add(Hero.MyHero.HeroBackpack.CountItemNum(itemId));
				}
				return list;
			}
			return null;
		}
	}

	public List<int> PetClassItemNeedNum
	{
		get
		{
			if (PetClass.dic.ContainsKey(m_Info.m_nPetClass))
			{
				List<int> list = new List<int>();
				foreach (int needNum in PetClass.dic[m_Info.m_nPetClass].nNeedNum)
				{
					list.Add(needNum);
				}
				return list;
			}
			return null;
		}
	}

	/// <summary>
	/// Checks the required items in order and stops at the first one short, opening the buy frame
	/// for the nNeedItemBuyID at that index. Only when none are short is upreinca sent. Each
	/// PetClassItemInPack access builds a new list and recounts the backpack.
	/// </summary>
	public void ApplyClassLvUp()
	{
		if (!m_bIscanLvUpClass)
		{
			UIFontEffectManager.AddFontEffect("PetClassMax");
			return;
		}
		for (int i = 0; i < PetClassItemInPack.Count; i++)
		{
			if (PetClassItemInPack[i] < PetClassItemNeedNum[i] && PetClass.dic.ContainsKey(m_nPetClass))
			{
				BuyItemFrame.BuyItemID = PetClass.dic[m_nPetClass].nNeedItemBuyID[i];
				CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BUY_ITEM_FRAME);
				return;
			}
		}
		if (Game.Instance.NetWorkOk())
		{
			NetLogic.Instance.PetOperate_upreinca(m_nPetUID);
		}
		if (GlobalTools.Instance.onShaLou != null)
		{
			GlobalTools.Instance.onShaLou(show: true);
		}
	}

	/// <summary>
	/// Unhooks the currently equipped pet's GetAttrData before hooking this one. Re-equipping the
	/// same pet therefore leaves exactly one subscription. The refresh event fires only when the
	/// equipped pet actually changes.
	/// </summary>
	public void EquipPet()
	{
		bool equippedChanged = false;
		if (m_Master.mRoleData.DataRaw.m_EquippedPet != null)
		{
			m_Master.mRoleData.DataRaw.m_AttrData.onAttrCallback -= m_Master.mRoleData.DataRaw.m_EquippedPet.GetAttrData;
			if (m_Master.mRoleData.DataRaw.m_EquippedPet != this)
			{
				equippedChanged = true;
			}
		}
		else
		{
			equippedChanged = true;
		}
		// When this pet is found at slot i, it swaps with the pet in slot 0 and becomes
		// m_EquippedPet. If i is 0 the array is unchanged; if the pet is not in the array,
		// m_EquippedPet is not reassigned.
		for (int i = 0; i < m_Master.mRoleData.DataRaw.m_Pets.Length; i++)
		{
			if (m_Master.mRoleData.DataRaw.m_Pets[i] == this)
			{
				SinglePet firstPet = m_Master.mRoleData.DataRaw.m_Pets[0];
				m_Master.mRoleData.DataRaw.m_Pets[0] = this;
				m_Master.mRoleData.DataRaw.m_EquippedPet = this;
				m_Master.mRoleData.DataRaw.m_Pets[i] = firstPet;
			}
		}
		m_Master.mRoleData.DataRaw.m_AttrData.onAttrCallback += GetAttrData;
		if (PetManager.MyPetManager.onRefreshPetList != null)
		{
			PetManager.MyPetManager.onRefreshPetList();
		}
		if (equippedChanged)
		{
			Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr);
		}
	}

	/// <summary>
	/// Equips, destroys the master's current pet object and records this pet as outside, then loads
	/// the prefab asynchronously; OnPetLoad finishes the spawn. If PrefabID has no PetPrefabConfig
	/// row, nothing is spawned, though equip and destroy have already happened.
	/// </summary>
	public void CallPet()
	{
		SinglePet self = this;
		EquipPet();
		self.m_Master.DestroyPet();
		self.m_Master.PetOutside = self;
		PetPrefabConfig prefabConfig = null;
		if (PetPrefabConfig.dic.TryGetValue(self.PrefabID, out prefabConfig))
		{
			string name = prefabConfig.m_Name;
			PetParam petParam = new PetParam();
			petParam.tData = self;
			petParam.pos = self.m_Master.PetAppearPos().position;
			// PetConfig must contain this pet id.
			petParam.MonsterAttrID = PetConfig.dic[self.m_Info.m_nPetID].nMonsterAttr;
			petParam.NetUID = PetManager.MyPetManager.m_PetNetUID;
			ResourceManager.MyResMgr.AddRequest(name, "Pet", OnPetLoad, petParam);
		}
	}

	/// <summary>
	/// Spawns from the pool at the stored position, turned 180 degrees about Y, and sets PetObj
	/// before InitPet so the effect callbacks can parent to it. Health is published to PetManager
	/// unless the hero is in the city and the arena PK has ended. The blood bar component is
	/// disabled.
	/// </summary>
	private void OnPetLoad(Object go, object arg)
	{
		PetParam petParam = (PetParam)arg;
		GameObject petObject = ObjectPool.poolHandle.CreateObject((GameObject)go, petParam.pos, Quaternion.identity);
		Quaternion rotation = Quaternion.Euler(0f, 180f, 0f);
		petObject.transform.rotation = rotation;
		PetObj = petObject;
		InitPet(petObject, petParam.tData, petParam.NetUID, petParam.MonsterAttrID);
		if (!Hero.MyHero.InCity || !ArenaManager.MyArenaManager.pkEnd)
		{
			PetManager.MyPetManager.petApear = true;
			PetManager.MyPetManager.petHealth = petObject.GetComponent<Health>();
		}
		BloodBar bloodBar = petObject.GetComponentInChildren<BloodBar>();
		bloodBar.enabled = false;
	}

	/// <summary>
	/// Revives the pet object's Health, then raises OnHurt with it; PetObj must be set.
	/// </summary>
	public void PetRecover()
	{
		Health petHealth = PetObj.GetComponent<Health>();
		if (petHealth != null)
		{
			petHealth.Revive();
			if (petHealth.OnHurt != null)
			{
				petHealth.OnHurt(petHealth);
			}
		}
	}

	/// <summary>
	/// Re-applies the current final stats to an existing pet object's Health and AI. It mirrors
	/// InitPet but does not reread MonsterConfig or rebind the AI master. With no object it does
	/// nothing.
	/// </summary>
	public void UpdatePet()
	{
		if (!(PetObj == null))
		{
			Health petHealth = PetObj.GetComponent<Health>();
			if (petHealth != null)
			{
				petHealth.Revive();
			}
			petHealth.MonsterLevel = m_Info.m_nLevel;
			petHealth.health = m_nFinalMaxHealth;
			petHealth.MaxHP = m_nFinalMaxHealth;
			petHealth.DodgeRate = m_nFinalDodgeClass;
			petHealth.defs[0] = m_nFinalArmorClass;
			petHealth.defs[1] = m_nFinalResistance;
			// defs[0] takes the armor class; slots 1 to 4 all take the same resistance value.
			petHealth.defs[2] = m_nFinalResistance;
			petHealth.defs[3] = m_nFinalResistance;
			petHealth.defs[4] = m_nFinalResistance;
			petHealth.ForceBackResistance = 1f;
			petHealth.m_IsMasterPet = m_Master.m_bIsMaster;
			// For the master's pet outside the city with a recorded PetTime, health starts from
			// the saved PetHP plus 2.5 percent of MaxHP per whole elapsed second, capped at MaxHP.
			// Example: MaxHP 1000, PetHP 400 and 10 seconds give 650.
			if (petHealth.m_IsMasterPet && !Hero.MyHero.InCity && m_Master.PetTime > 0f)
			{
				int elapsed = (int)(Time.time - m_Master.PetTime);
				petHealth.health = (long)(m_Master.PetHP + petHealth.MaxHP * elapsed * 2.5f / 100f);
				if (petHealth.health > petHealth.MaxHP)
				{
					petHealth.health = petHealth.MaxHP;
				}
			}
			m_Ai.m_CanPatrol = false;
			m_Ai.m_szName = m_Name;
			m_Ai.HitRate = m_nFinalCriticalClass;
			m_Ai.m_AttackPow = m_nFinalAttack;
			// Only the first pet skill slot is used. An active skill (nType 1) whose level's buff
			// id is a skillsconfig key replaces the AI skill list with that row's SkillID. The
			// interval is the action cool time divided by 1000 in integer division, so 2500
			// becomes 2.
			if (m_Master.mRoleData.DataRaw.m_PetSkill[0] != null)
			{
				PetSkill skillConfig = m_Master.mRoleData.DataRaw.m_PetSkill[0].mPetSkill.m_SkillConfig;
				int skillLevelIndex = m_Master.mRoleData.DataRaw.m_PetSkill[0].mPetSkill.m_nLevel - 1;
				if ((int)skillConfig.nType == 1 && skillsconfig.dic.ContainsKey((int)skillConfig.nBuffID[skillLevelIndex]))
				{
					int actionCoolTime = ActionManager.Instance.GetActionCoolTime((int)skillsconfig.dic[(int)skillConfig.nBuffID[skillLevelIndex]].actionId);
					if (actionCoolTime > 0 && m_Ai.SkillAI != null)
					{
						m_Ai.SkillAI.m_TimeInterval = actionCoolTime / 1000;
						m_Ai.SkillAI.m_MonsterSkills = new int[1]
						{
							(int)skillsconfig.dic[(int)skillConfig.nBuffID[skillLevelIndex]].SkillID
						};
					}
				}
			}
			RoleData roleData = PetObj.GetComponent<RoleData>();
			if (roleData == null)
			{
				roleData = PetObj.AddComponent<RoleData>();
			}
			roleData.DataRaw.RoleName = m_Name;
			roleData.DataRaw.RoleNameColor = InvGameItem.GetItemColorHex(m_Info.m_nQuality);
			roleData.DataRaw.Level = Level;
			// Requests the SkillPrefabConfig entry 432 effect, which OnPlayEffectLoaded attaches
			// to PetObj.
			ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[432].m_Name, "Effect", OnPlayEffectLoaded);
			if (petHealth.OnHurt != null)
			{
				petHealth.OnHurt(petHealth);
			}
			if (m_Master != null && m_Master.Target != null)
			{
				m_Ai.m_MonsterTarget = m_Master.Target.transform;
			}
		}
	}

	/// <summary>
	/// Takes the stats from tData but reads m_Master, m_Name and m_Info.m_nQuality from this
	/// instance. CallPet passes this as tData, so the two coincide on that path. MonsterType
	/// selects the MonsterConfig row that sets range, speeds and attack timing.
	/// </summary>
	public void InitPet(GameObject goPet, SinglePet tData, int NetUID, int MonsterType)
	{
		MonsterAI ai = goPet.GetComponent<MonsterAI>();
		Health petHealth = goPet.GetComponent<Health>();
		if (petHealth != null)
		{
			petHealth.Revive();
		}
		SkinnedMeshRenderer meshRenderer = goPet.GetComponentInChildren<SkinnedMeshRenderer>();
		// Ensures the skinned mesh's object carries an ObjRenderingFunc component, adding one if
		// absent.
		if (null != meshRenderer)
		{
			ObjRenderingFunc objRenderingFunc = meshRenderer.gameObject.GetComponent<ObjRenderingFunc>();
			if (null == objRenderingFunc)
			{
				objRenderingFunc = meshRenderer.gameObject.AddComponent<ObjRenderingFunc>();
			}
		}
		RoleData roleData = goPet.GetComponent<RoleData>();
		if (roleData == null)
		{
			roleData = goPet.AddComponent<RoleData>();
		}
		// Ties the pet object to its network id through RoleData.
		roleData.nPlayerId = NetUID;
		petHealth.MonsterLevel = tData.m_Info.m_nLevel;
		petHealth.health = tData.m_nFinalMaxHealth;
		petHealth.MaxHP = tData.m_nFinalMaxHealth;
		petHealth.DodgeRate = tData.m_nFinalDodgeClass;
		petHealth.defs[0] = tData.m_nFinalArmorClass;
		petHealth.defs[1] = tData.m_nFinalResistance;
		petHealth.defs[2] = tData.m_nFinalResistance;
		petHealth.defs[3] = tData.m_nFinalResistance;
		petHealth.defs[4] = tData.m_nFinalResistance;
		petHealth.ForceBackResistance = 1f;
		petHealth.m_IsMasterPet = tData.m_Master.m_bIsMaster;
		ai.SetMasterMonster(tData.m_Master.m_bIsMaster, NetUID);
		if (petHealth.m_IsMasterPet && !Hero.MyHero.InCity && m_Master.PetTime > 0f)
		{
			int elapsed = (int)(Time.time - m_Master.PetTime);
			petHealth.health = (long)(m_Master.PetHP + petHealth.MaxHP * elapsed * 2.5f / 100f);
			if (petHealth.health > petHealth.MaxHP)
			{
				petHealth.health = petHealth.MaxHP;
			}
		}
		ai.m_CanPatrol = false;
		ai.m_szName = tData.m_Name;
		ai.HitRate = tData.m_nFinalCriticalClass;
		ai.m_AttackPow = tData.m_nFinalAttack;
		// MonsterType must be a MonsterConfig key.
		MonsterConfig monsterConfig = MonsterConfig.dic[MonsterType];
		ai.m_MonsterType = MonsterType;
		ai.m_AttackRange = monsterConfig.range;
		ai.m_AttackInterval = monsterConfig.attackInterval;
		ai.m_AttackRandInterval = monsterConfig.randomAttack;
		ai.m_ViewRang = monsterConfig.viewRange;
		ai.m_AttackType = monsterConfig.attackType;
		ai.m_IsCallSupport = monsterConfig.callSupport > 0;
		ai.m_runSpeed = monsterConfig.RunSpeed;
		ai.m_walkSpeed = monsterConfig.WalkSpeed;
		ai.m_AttackInterval = monsterConfig.attackInterval;
		ai.m_Master = m_Master;
		ai.UpdatePetClassEffect(tData.m_nPetClass);
		if (tData.m_Master.mRoleData.DataRaw.m_PetSkill[0] != null)
		{
			PetSkill skillConfig = tData.m_Master.mRoleData.DataRaw.m_PetSkill[0].mPetSkill.m_SkillConfig;
			int skillLevelIndex = m_Master.mRoleData.DataRaw.m_PetSkill[0].mPetSkill.m_nLevel - 1;
			if ((int)skillConfig.nType == 1 && skillsconfig.dic.ContainsKey((int)skillConfig.nBuffID[skillLevelIndex]))
			{
				int actionCoolTime = ActionManager.Instance.GetActionCoolTime((int)skillsconfig.dic[(int)skillConfig.nBuffID[skillLevelIndex]].actionId);
				if (actionCoolTime > 0 && ai.SkillAI != null)
				{
					ai.SkillAI.m_TimeInterval = actionCoolTime / 1000;
					ai.SkillAI.m_MonsterSkills = new int[1]
					{
						(int)skillsconfig.dic[(int)skillConfig.nBuffID[skillLevelIndex]].SkillID
					};
				}
			}
		}
		// Stored only after the AI is configured; UpdatePet and the m_nPetClass setter rely on it
		// afterwards.
		m_Ai = ai;
		ai.SetAnimationStateId(ai.m_AniIdPetAppear);
		RoleData petRoleData = goPet.GetComponent<RoleData>();
		if (petRoleData == null)
		{
			petRoleData = goPet.AddComponent<RoleData>();
		}
		petRoleData.DataRaw.RoleName = m_Name;
		petRoleData.DataRaw.RoleNameColor = InvGameItem.GetItemColorHex(m_Info.m_nQuality);
		petRoleData.DataRaw.Level = Level;
		ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[432].m_Name, "Effect", OnPlayEffectLoaded);
		if (petHealth.OnHurt != null)
		{
			petHealth.OnHurt(petHealth);
		}
		if (m_Master != null && m_Master.Target != null)
		{
			m_Ai.m_MonsterTarget = m_Master.Target.transform;
		}
	}

	/// <summary>
	/// Parents the effect to PetObj at its current position so it follows the pet; a null asset is
	/// ignored.
	/// </summary>
	private void OnPlayEffectLoaded(Object go, object arg)
	{
		if (!(go == null))
		{
			GameObject effect = ObjectPool.poolHandle.CreateObject((GameObject)go, PetObj.transform.position, Quaternion.identity);
			effect.transform.parent = PetObj.transform;
		}
	}

	/// <summary>
	/// Requests the SkillPrefabConfig entry 911 effect only when a pet object exists; the callback
	/// parents it the same way.
	/// </summary>
	public void PlayUpLevelEffect()
	{
		if (!(PetObj == null))
		{
			ResourceManager.MyResMgr.AddRequest(SkillPrefabConfig.dic[911].m_Name, "Effect", OnPlayUpLevelEffectLoaded);
		}
	}

	private void OnPlayUpLevelEffectLoaded(Object go, object arg)
	{
		if (!(go == null))
		{
			GameObject effect = ObjectPool.poolHandle.CreateObject((GameObject)go, PetObj.transform.position, Quaternion.identity);
			effect.transform.parent = PetObj.transform;
		}
	}
}
