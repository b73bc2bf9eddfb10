/// <summary>
/// Derives pet-skill and pet display values on demand from static config tables rather than storing
/// them. SinglePetSkill looks up its item entry by the skill config's ID and uses the item's
/// quality as the key into PetSkillExp, whose nExp array is read as cumulative experience
/// thresholds by level. SinglePetInfo reads each display field from PetConfig by PetId and
/// localizes names and descriptions. Getters that index dictionaries directly throw for a missing
/// key, while guarded ones return -1, 0 or null. The combine check also reads a shared piece total
/// from PetManager.MyPetManager.
/// </summary>
public class SinglePetSkill
{
    public PetSkill m_SkillConfig;
    public int m_nLevel = 1;
    public int m_nExp;

    public int m_nCanGetExp//食用一个技能书后所获得的经验
    {
        get
        {
            if (m_SkillConfig != null)
            {
                PetSkillExp CtrExp;
                // The item's eqpartID picks the branch: any value above -1 is an active skill, and
                // anything lower is passive.
                int nSkillType = (int)itemconfig.dic[m_SkillConfig.nPetSkillID].eqpartID;
                if (nSkillType > -1)
                {
                    //主动类型技能
                    int nPetRank = (int)itemconfig.dic[m_SkillConfig.nPetSkillID].quality;
                    if (PetSkillExp.dic.TryGetValue(nPetRank, out CtrExp))
                    {
                        // Only level 1 adds the current m_nExp to the first threshold, so
                        // nExp[0]=10 and m_nExp=3 give 13. Higher levels ignore m_nExp.
                        if (m_nLevel == 1) return CtrExp.nExp[0] + m_nExp;
                        // At or past the table's end there is no next threshold, so the last entry
                        // is returned whole instead of a difference.
                        if (m_nLevel >= CtrExp.nExp.Length) return CtrExp.nExp[m_nLevel - 1];
                        else return CtrExp.nExp[m_nLevel] - CtrExp.nExp[m_nLevel - 1];
                    }
                }
                else//被动技能
                {
                    // Passive skills use the negative skill type itself as the PetSkillExp key,
                    // not the quality, and always yield the first entry.
                    if (PetSkillExp.dic.TryGetValue(nSkillType, out CtrExp))
                    {
                        return CtrExp.nExp[0];
                    }
                }
            }
            // Zero covers both a missing skill config and a missing exp row.
            return 0;
        }
    }

    public int m_nMaxExp//每一级所需经验
    {
        get
        {
            if (m_SkillConfig != null)
            {
                int nPetRank = (int)itemconfig.dic[m_SkillConfig.nPetSkillID].quality;
                PetSkillExp CtrExp;
                if (PetSkillExp.dic.TryGetValue(nPetRank, out CtrExp))
                {
                    // -1 marks the top level. With Length 5, level 5 gives -1, while level 2 gives
                    // nExp[2]-nExp[1].
                    if (m_nLevel >= CtrExp.nExp.Length)
                        return -1;
                    return CtrExp.nExp[m_nLevel] - CtrExp.nExp[m_nLevel - 1];
                }
            }
            return 0;
        }
    }

    public bool m_bCanLvUp
    {
        get
        {
            if (m_SkillConfig != null)
            {
                int nPetRank = (int)itemconfig.dic[m_SkillConfig.nPetSkillID].quality;
                PetSkillExp CtrExp;
                if (PetSkillExp.dic.TryGetValue(nPetRank, out CtrExp))
                {
                    // This uses the same bound as m_nMaxExp, so level-up is allowed exactly when
                    // that property returns a difference rather than -1.
                    if (m_nLevel >= CtrExp.nExp.Length)
                        return false;
                    return true;
                }
            }
            return false;
        }
    }
}


public class SinglePetInfo
{
    /// <summary>
    /// These are this pet's own pieces, which are added to the manager's shared total when checking
    /// whether the pet can be combined.
    /// </summary>
    public int m_nCurrentPiece;

    public int PetId;

    public string m_PetName
    {
        get
        {
            // PetName is a localization key, not display text.
            return Localization.instance.Get(PetConfig.dic[PetId].PetName);
        }
    }

    public string m_Icon
    {
        get
        {
            return PetConfig.dic[PetId].PetIcon;
        }
    }

    public int PrefabID
    {
        get
        {
            // Guarded getters like this one return a sentinel for an unknown PetId, where
            // unguarded ones throw.
            if (PetConfig.dic.ContainsKey(PetId))
            {
                return PetConfig.dic[PetId].nPetPrefab;
            }
            return -1;
        }
    }

    public int QualificationLow
    {
        get
        {
            if (PetConfig.dic.ContainsKey(PetId))
            {
                // Only the first element of nClassLow is used.
                return PetConfig.dic[PetId].nClassLow[0];
            }
            return 0;
        }
    }

    public int QualificationHigh
    {
        get
        {
            if (PetConfig.dic.ContainsKey(PetId))
            {
                return PetConfig.dic[PetId].nClassHigh[0];
            }
            return 0;
        }
    }

    public int Quality
    {
        get
        {
            return PetConfig.dic[PetId].nQuality;
        }
    }

    public int Class
    {
        get { return PetConfig.dic[PetId].nMaxClass; }
    }

    public string QualityColor
    {
        get
        {
            return InvGameItem.GetItemColorHex(PetConfig.dic[PetId].nQuality);
        }
    }

    /// <summary>
    /// The key is built by appending the quality number, so quality 3 looks up "QualityInfo3".
    /// </summary>
    public string QualityName
    {
        get
        {
            //品级配置
            return Localization.instance.Get("QualityInfo" + PetConfig.dic[PetId].nQuality);
        }
    }



    public string TalentIcon
    {
        get
        {
            // Only the talent item is checked, so an unknown PetId still throws. A missing talent
            // item gives null.
            if (itemconfig.dic.ContainsKey(PetConfig.dic[PetId].nTalent[0]))
            {
                return itemconfig.dic[PetConfig.dic[PetId].nTalent[0]].iconName;
            }
            return null;
        }
    }

    //pet Description
    public string petDescription
    {
        get
        {
            // The pet's own PetID doubles as the item key for its description.
            if (itemconfig.dic.ContainsKey(PetConfig.dic[PetId].PetID))
            {
                return Localization.instance.Get(itemconfig.dic[PetConfig.dic[PetId].PetID].description);
            }
            return null;
        }
    }

    public string TalentDesc
    {
        get
        {
            if (itemconfig.dic.ContainsKey(PetConfig.dic[PetId].nTalent[0]))
            {
                return Localization.instance.Get(itemconfig.dic[PetConfig.dic[PetId].nTalent[0]].description);
            }
            return null;
        }
    }

    public int m_nNeedPiece
    {
        get
        {
            return PetConfig.dic[PetId].nNeedPiece;
        }
    }


    public int PieceID
    {
        get
        {
            if (PetConfig.dic.ContainsKey(PetId))
            {
                return PetConfig.dic[PetId].PieceID;
            }
            return -1;
        }
    }

    public bool m_bIsCanCombine
    {
        get
        {
            // Shared and own pieces are summed against the requirement, so 4 + 3 >= 7 is true.
            return PetManager.MyPetManager.m_PetAllPiece + this.m_nCurrentPiece >= this.m_nNeedPiece;
        }
    }
}
