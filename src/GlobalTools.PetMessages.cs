/*
 * Applies a server reply about the local hero's pets to client state. A byte sub-type under key 0
 * chooses the branch. Most branches find a pet by scanning Hero.MyHero.myRoleData.m_Pets for a
 * matching UID and overwrite its fields. Several branches take an optional fight or skill power
 * under key 10. Each branch then raises the matching PetManager callback so open UI can redraw.
 * After the branch, a second switch raises a main-frame attribute refresh for every sub-type
 * except 0, 1, 2 and 5, and onShaLou(false) is raised last.
 */
using System.Security.Permissions;
using System.Security.Cryptography;

using UnityEngine;

using ExitGames.Client.Photon;

using JsonMapper = LitJson.JsonMapper;

public partial class GlobalTools
{
	/// <summary>
	/// 宠物消息处理
	/// </summary>
	void PetMessage_return(Hashtable htdata)
	{
		// A null message returns at once, so neither the attribute refresh nor onShaLou is raised
		// for it.
		if(null == htdata)return;
		// Every reply carries its sub-type as a byte under key 0. A sub-type with no case below
		// still reaches the attribute refresh and onShaLou.
		byte byTypeIndex = (byte)htdata[(byte)0];
		switch( byTypeIndex )
		{	
		case 0:	//改名
		{
			int petUID = (int)htdata[(byte)1];
			string petName = (string)htdata[(byte)2];
			for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
			{
				if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
				{
					Hero.MyHero.myRoleData.m_Pets[i].m_Name = petName;
					// Slot 0 is the pet that can have a spawned PetObj. Its RoleData name is also
					// updated so the in-world name matches the renamed data.
					if( i == 0 )
					{
						if(Hero.MyHero.myRoleData.m_Pets[i].PetObj != null)
						{
							RoleData data = Hero.MyHero.myRoleData.m_Pets[i].PetObj.GetComponent<RoleData>();
							if(data != null)
							{
								data.DataRaw.RoleName = petName;
							}
						}
					}
					break;	
				}
			}
			// The callback is raised even when no pet with that UID was found.
			if(PetManager.MyPetManager.onRefreshPetName != null)
				PetManager.MyPetManager.onRefreshPetName();
			break;
		}
		case 1:	//SummonUnsummon
		{
			// Key 1 picks the operation and key 2 reports success. Nothing changes on failure.
			byte byTypeOp = (byte)htdata[(byte)1];
			bool bResult = (bool)htdata[(byte)2];
			int petUID = (int)htdata[(byte)3];	
			if(bResult)
			{
				// Operation 1 summons the pet with the given UID. It shows a tip with the pet name
				// wrapped in its quality colour tag, then asks the controller to call out that
				// array index.
				if(byTypeOp == 1)
				{
					for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
					{
						if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
						{
							string strPetName =  Hero.MyHero.myRoleData.m_Pets[i].m_Name;
							string strQuaColor = InvGameItem.GetItemColorHex(Hero.MyHero.myRoleData.m_Pets[i].m_Info.m_nQuality);
							
							UIFontEffectManager.AddFontEffect("CallPetTip",new string[]{"[" + strQuaColor + "]" + strPetName + "[-]"},true, 3.0f,0.2f,0, 0.3f,0.0f,false,false,0,20.0f,20.0f);
							Hero.MyHero.m_Controller.CallPetOut(i);
							break;	
						}		
					}
				}
				else if(byTypeOp == 2)
				{
                    // Operation 2 ignores the UID and takes the name and quality from slot 0 for
                    // its tip before unsummoning.
                    string strPetName = Hero.MyHero.myRoleData.m_Pets[0].m_Name;
                    string strQuaColor = InvGameItem.GetItemColorHex(Hero.MyHero.myRoleData.m_Pets[0].m_Info.m_nQuality);
					UIFontEffectManager.AddFontEffect("SummonPetTip",new string[]{"[" + strQuaColor + "]" + strPetName + "[-]"},true, 3.0f,0.2f,0, 0.3f,0.0f,false,false,0,20.0f,20.0f);
					
					Hero.MyHero.m_Controller.unsummonPet();
				}
			}
			break;	
		}
		case 8:	//吞噬
		{
			Hashtable htPetData= (Hashtable)htdata[(byte)1];
			int petUID = (int)htdata[(byte)2];
			if(null == htPetData)
				return;
			// The nested table holds the surviving target pet's new level, exp, class, proximity
			// and proximity exp, plus its UID under key 5.
			int iTargetUID = (int)htPetData[(byte)5];
			int iLv = (int)htPetData[(byte)0];
			int iExp = (int)htPetData[(byte)1];
			byte byPetClass = (byte)htPetData[(byte)2];
			byte byProx = (byte)htPetData[(byte)3];
			int iProxExp = (int)htPetData[(byte)4];
			int index = -1;
			//Set Pet data dead
			for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
			{
				// This loop removes the consumed pet and shifts later pets down one place in the
				// same pass. For example, [A,B,C,D] with B consumed: at i=1 B is nulled, index
				// becomes 1 and C moves into 1; at i=2 D moves into 2; at i=3 the last slot is
				// nulled, giving [A,C,D,null].
				if(Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
				{
					// If the consumed pet was in slot 0, its spawned object is destroyed. The
					// equipped pet's attribute callback is also unhooked, so the hero's attributes
					// stop including it.
					if( i == 0 )
					{
						Hero.MyHero.m_Controller.DestroyPet();
                        if (Hero.MyHero.myRoleData.m_EquippedPet != null)
                        {
                            Hero.MyHero.AttrData.onAttrCallback -= Hero.MyHero.myRoleData.m_EquippedPet.GetAttrData;
                            Hero.MyHero.myRoleData.m_EquippedPet = null;
                        }
					}
					Hero.MyHero.myRoleData.m_Pets[i] = null;
					index = i;
				}
				if(index > -1 && i >= index && (i+1) < Hero.MyHero.myRoleData.m_Pets.Length)
				{
					Hero.MyHero.myRoleData.m_Pets[i] = Hero.MyHero.myRoleData.m_Pets[i+1];
				}
				else if(index > -1 && (i+1) == Hero.MyHero.myRoleData.m_Pets.Length)
				{
					Hero.MyHero.myRoleData.m_Pets[i] = null;
				}
			}
			//update Pet data
			for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
			{
				// The target is found after the shift, so its index here may be one lower than
				// before the removal.
				if(Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == iTargetUID)
				{
                    if (htdata.ContainsKey((byte)10))
                    {
                        int PetFightPower = (int)htdata[(byte)10];
                        Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
                        UTools.__LogWarning("PMT_INHERITE " + PetFightPower.ToString());
                    }
					Hero.MyHero.myRoleData.m_Pets[i].m_Info.m_nLevel = iLv;
					Hero.MyHero.myRoleData.m_Pets[i].m_Info.m_nExp = iExp;
					Hero.MyHero.myRoleData.m_Pets[i].m_nPetClass = byPetClass;
					Hero.MyHero.myRoleData.m_Pets[i].m_nProximity = byProx;
					Hero.MyHero.myRoleData.m_Pets[i].m_nProximityExp  = iProxExp;
                    // When the consumed pet had been in slot 0, the target is equipped in its
                    // place.
                    if (index == 0)
                        Hero.MyHero.myRoleData.m_Pets[i].EquipPet();
					break;	
				}
			}
            // Both indices are reset to -1 so no stale pet selection remains after the merge.
            PetManager.MyPetManager.m_nLeftIndex = -1;
            PetManager.MyPetManager.m_nRightIndex = -1;
			if(PetManager.MyPetManager.onFinishInherit != null)
				PetManager.MyPetManager.onFinishInherit();
			break;	
		}
		case 3:	//洗资质、体质
		{
			int petUID = (int)htdata[(byte)1];
			byte byTypeName =(byte)htdata[(byte)2];
			// Only operation 0 is handled. Any other value changes nothing, but the message still
			// falls through to the attribute refresh.
			int iTypeOp = (int)htdata[(byte)3];
			byte typeValue = (byte)htdata[(byte)7];
			if(iTypeOp == 0)
			{
				if(byTypeName == 0)//资质
				{
					// Value 0 delivers a rolled set of qualifications. It is only held in
					// m_nTempQualifications as a pending result until a later message commits it.
					if(typeValue == 0)
					{
						int[] temp = (int[])htdata[(byte)4];
						for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
						{
							if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
							{
								Hero.MyHero.myRoleData.m_Pets[i].m_nTempQualifications = temp;
								break;	
							}
						}
						//PetQualification Update
						if(null != PetFeedingFrame.myPetFeedingFrame)
							PetFeedingFrame.myPetFeedingFrame.UpdateQuality();
					}
					else if(typeValue == 1)
					{
						// Value 1 replaces the pending roll. The temporary set is cleared, the
						// modified values go to m_nTempAddQualifications, and the qualifications
						// from key 8 become the current ones.
						int currt = (int)htdata[(byte)4];
						int[] modifed = (int[])htdata[(byte)5];
						int seal = (int)htdata[(byte)6];
                        bool hasFightPower = htdata.ContainsKey((byte)10);
                        int PetFightPower = hasFightPower ? (int)htdata[(byte)10] : 0;
						int[] originals = (int[])htdata[(byte)8];
						for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
						{
							if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
							{
								Hero.MyHero.myRoleData.m_Pets[i].m_nTempQualifications = null;
								Hero.MyHero.myRoleData.m_Pets[i].m_nTempAddQualifications= modifed;
								Hero.MyHero.myRoleData.m_Pets[i].m_nQualifications = originals;
                                if (hasFightPower)
                                    Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
								break;	
							}
						}
						//Pet apt cri
						if(seal == 1 || seal == 2)
						{
							PetFeedingFrame.myPetFeedingFrame.OnPetProxCri();	
						}
						if(null != PetFeedingFrame.myPetFeedingFrame)
							PetFeedingFrame.myPetFeedingFrame.UpdateAttr();
					}
				}
				else
				{
					// Any other type name commits the pending roll. The temporary qualifications
					// are copied into m_nQualifications and then cleared, so the same roll cannot
					// be committed twice.
					for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
					{
						if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
						{
                            if (htdata.ContainsKey((byte)10))
                            {
                                int PetFightPower = (int)htdata[(byte)10];
                                Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
                                UTools.__LogWarning("PMT_MAKE_CLASS " + petUID.ToString() + "; " + PetFightPower.ToString());
                            }
							Hero.MyHero.myRoleData.m_Pets[i].m_nQualifications = Hero.MyHero.myRoleData.m_Pets[i].m_nTempQualifications;
							Hero.MyHero.myRoleData.m_Pets[i].m_nTempQualifications = null;
							break;	
						}
					}
					// pet qualification update
					if(null != PetFeedingFrame.myPetFeedingFrame)
						PetFeedingFrame.myPetFeedingFrame.UpdateQuality();
				}
				
			}
			break;	
		}
		case 5:	//宠物技能开
		{
			// Unlike the bool results elsewhere, this result is an int. Only 0 stores the opened
			// skill slot value from key 2.
			int result = (int)htdata[(byte)1];	
			if(result == 0)
			{
				byte byOpenSlot = (byte)htdata[(byte)2];
				Hero.MyHero.myRoleData.m_nOpenedPetSkillSlot = byOpenSlot;
			}
			break;	
		}	
		case 6:	//装备废除宠物技能
		{
			bool result = (bool)htdata[(byte)1];
			int petUID = (int)htdata[(byte)2];
			int skillUID = (int)htdata[(byte)3];
			int replaceUID = (int)htdata[(byte)4];
            // Skill power goes to the pet manager rather than to a pet, and it is stored whether
            // or not the operation succeeded.
            if (htdata.ContainsKey((byte)10))
            {
                int SkillPower = (int)htdata[(byte)10];
                PetManager.MyPetManager.m_nPetSkillPower = SkillPower;
                UTools.__LogWarning("PMT_SKILL_OPERATE " + petUID.ToString() + "; " + SkillPower.ToString());
            }
			if(result)
			{
				// A replaceUID of -1 means no skill is displaced. Otherwise the displaced UID is
				// passed to HandleEqSkillReturn with -1 first, before the new skill and pet UID
				// are passed.
				if(replaceUID != -1)
					PetManager.MyPetManager.HandleEqSkillReturn(-1, replaceUID);	
				PetManager.MyPetManager.HandleEqSkillReturn(skillUID, petUID);	
			}
			
			break;	
		}
		case 4:	//亲密度
		{
			int petUID = (int)htdata[(byte)1];	
			byte byPetProxCri = (byte)htdata[(byte)2];
			int iProxExp_Cur = (int)htdata[(byte)3];
			byte byExpFeedState = (byte)htdata[(byte)4];
			int iAddedProximityExp = (int)htdata[(byte)5];
			for(int i = 0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
			{
				if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
				{
					if(htdata.ContainsKey((byte)10))
					{
						int PetFightPower = (int)htdata[(byte)10];
						Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
						UTools.__LogWarning("PMT_Up_love " + petUID.ToString() + "; " + PetFightPower.ToString());
					}
					// Proximity level, current proximity exp and the amount just added are all
					// overwritten from the reply, not accumulated.
					Hero.MyHero.myRoleData.m_Pets[i].m_nProximity = byPetProxCri;
					Hero.MyHero.myRoleData.m_Pets[i].m_nProximityExp = iProxExp_Cur;
					Hero.MyHero.myRoleData.m_Pets[i].m_nAddedProximityExp = iAddedProximityExp;
					break;	
				}
			}
			if(PetManager.MyPetManager.onRefreshPetProx != null)
				PetManager.MyPetManager.onRefreshPetProx();
			// A feed state above 1 raises the proximity critical callback after the normal
			// refresh.
			if(byExpFeedState > 1)
			{
				if(PetManager.MyPetManager.onPetProxCri != null)
					PetManager.MyPetManager.onPetProxCri();	
			}
			break;	
		}
		case 9:	//进化
		{
			bool result = (bool)htdata[(byte)1];
			if(result)
			{
				int petUID = (int)htdata[(byte)2];
				byte byPetClass = (byte)htdata[(byte)3];
				for(int i = 0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
				{
					if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
					{
						if(htdata.ContainsKey((byte)10))
						{
							int PetFightPower = (int)htdata[(byte)10];
							Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
							UTools.__LogWarning("PMT_UP_Reinca " + petUID.ToString() + "; "  + PetFightPower.ToString());
						}
						// The new class is stored and also shown as the text of a class-up effect.
						Hero.MyHero.myRoleData.m_Pets[i].m_nPetClass = byPetClass;
						UIFontEffectManager.AddFontEffect("PetClassUp",new string[]{byPetClass.ToString()},true, 3.0f,0.2f,0, 0.3f,0.0f,false,false,0,20.0f,20.0f);
						break;	
					}
				}
				if(PetManager.MyPetManager.onRefreshPetClass != null)
					PetManager.MyPetManager.onRefreshPetClass();		
			}
			break;	
		}
		case 7:	//升级
		{
			bool result = (bool)htdata[(byte)1];
			int skillUID = (int)htdata[(byte)2];
			byte byLv = (byte)htdata[(byte)3];
			int iExp = (int)htdata[(byte)4];
			int AddExp = (int)htdata[(byte)5];
            if (htdata.ContainsKey((byte)10))
            {
                int SkillPower = (int)htdata[(byte)10];
                PetManager.MyPetManager.m_nPetSkillPower = SkillPower;
                UTools.__LogWarning("PMT_UPSKILL " + skillUID.ToString() + "; " + SkillPower.ToString());
            }
			// Only the first skill item with the matching UID is updated. Null entries in the
			// skill list are skipped.
			foreach(InvGameItem item in Hero.MyHero.myRoleData.m_PetSkill)
			{
				if(item != null && item.ItemUID == skillUID)
				{
					item.mPetSkill.m_nLevel = byLv;
					item.mPetSkill.m_nExp = iExp;
					break;	
				}
			}
			if(PetManager.MyPetManager.onRefreshPetSkill != null)
				PetManager.MyPetManager.onRefreshPetSkill();
			
			break;	
		}
		case 2:	//宠物祭祀
		{
			bool result = (bool)htdata[(byte)1];
			if(result)
			{
				int petUID = (int)htdata[(byte)5];
                int petLevel = (int)htdata[(byte)2];
                int petExp = (int)htdata[(byte)3];
                int addExp = (int)htdata[(byte)4];
				for(int i=0; i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
				{
					// Null slots are skipped, unlike several branches above that read every slot
					// directly.
					if(Hero.MyHero.myRoleData.m_Pets[i] == null) continue;
					if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
					{
						if(htdata.ContainsKey((byte)10))
						{
							int PetFightPower = (int)htdata[(byte)10];
							Hero.MyHero.myRoleData.m_Pets[i].PetFightPower = PetFightPower;
							UTools.__LogWarning("PMT_USEITEM_TO_PET " + petUID.ToString() + "; " + PetFightPower.ToString());
						}
						// Level is set through the Level property rather than m_Info.m_nLevel, as
						// it is elsewhere in this method.
						Hero.MyHero.myRoleData.m_Pets[i].Level = petLevel;
						Hero.MyHero.myRoleData.m_Pets[i].m_Info.m_nExp = petExp;
						// The exp gain is shown only when it is positive and
						// CopyManager.isShowCharactorExp is set.
						if( addExp > 0 && CopyManager.isShowCharactorExp )
						{
							UIFontEffectManager.AddFontEffect("PetExpUp",
							                                  new string[]{addExp.ToString()},
							                                  true,
							                                  3f,
							                                  0.2f,
							                                  0,
							                                  0.3f,
							                                  0f,
							                                  false,
							                                  false,
							                                  0,20.0f,20.0f);	
						}
						break;	
					}
				}
				if(PetManager.MyPetManager.onRefreshPetSacrificeUI != null)
					PetManager.MyPetManager.onRefreshPetSacrificeUI();
			}
			break;	
		}
		case 10:	//Sync Pet Skill
		{
			Hashtable skils = (Hashtable)htdata[(byte)1];
            int ListCount = skils.Count;
            // The bag is cleared before rebuilding, so the pack ends up holding exactly the skills
            // in this reply.
            PetManager.MyPetManager.m_HeroPetSkillPack.ClearBag();
			// Entries are looked up by byte keys 0 to Count-1. A missing or null entry is skipped.
			for(byte i = 0;i<ListCount;i++)
			{
				Hashtable single = (Hashtable)skils[i];
				if(single == null) continue;
				int skillId = (int)single[(byte)0];
				int skillUID = (int)single[(byte)1];
				int skillExp = (int)single[(byte)2];
				byte skillLv = (byte)single[(byte)3];
                int skillLvExp = (int)single[(byte)4];
				// Each skill item is created as a fresh item with count 1. It then gets its server
				// UID, and its level and level exp when it carries pet skill data.
				InvGameItem skill = InvGameItem.createNewItem(skillId,1,0);

				if(skill != null) 
				{
					skill.ItemUID = skillUID;
					if(skill.mPetSkill != null)
					{
						skill.mPetSkill.m_nLevel = skillLv;
						skill.mPetSkill.m_nExp = skillLvExp;
					}
					InvGameItem.AddItemToPack(skill);
				}
			}
			break;	
		}
		case 11:	//GetNewPet
		{
			
			byte byOpenType = (byte)htdata[(byte)1];	// 0：开宠物蛋、1:系统分发
			Hashtable petAttr = (Hashtable)htdata[(byte)2];
			// A missing attribute table returns early, which also skips the attribute refresh and
			// onShaLou.
			if(petAttr == null) return;
			int petID = (int)petAttr[(byte)0];
			int petUID = (int)petAttr[(byte)1];
			int petLv = (int)petAttr[(byte)2];
			int petExp = (int)petAttr[(byte)3];
			byte petClass = (byte)petAttr[(byte)4];
			byte petState = (byte)petAttr[(byte)5];
			byte petProx  = (byte)petAttr[(byte)6];
			int petProxExpCri = (int)petAttr[(byte)7];
			int[] qualification = (int[])petAttr[(byte)8];
            int petTalent = (int)petAttr[(byte)9];
            int[] Talents = (int[])petAttr[(byte)10];
            string name = (string)petAttr[(byte)11];
			
			// The pet is built from its template ID and level, then filled with the server values.
			// Only the first element of the talent array is kept.
			SinglePet pet = PetManager.CreateNewPet(petID, petLv);
			pet.m_nPetUID = petUID;
			pet.m_Info.m_nExp = petExp;
			pet.m_nPetClass = petClass;			
			pet.m_nProximity = petProx;
            pet.m_nProximityExp = petProxExpCri;
			pet.m_Name = name;	
			pet.m_nQualifications = qualification;
			pet.m_Master = Hero.MyHero.m_Controller;
			pet.m_nTalent = Talents[0];
			// Fight power for a new pet comes under key 20 of the attribute table, not key 10 of
			// the message.
			if (petAttr.ContainsKey((byte)20))
			{
				int PetFightPower = (int)petAttr[(byte)20];
				pet.PetFightPower = PetFightPower;
				UTools.__LogWarning("UPDATE_PET_INFO " + name + "; " + PetFightPower.ToString());
			}
			PetManager.MyPetManager.AddPet(pet);
			//“恭喜获得名称为[XXX]”
			UIFontEffectManager.AddFontEffect("OnUsePetEgg",
			                                  new string[]{"[" + InvGameItem.GetItemColorHex(pet.m_Info.m_nQuality) + "]" + name + "[-]"},
			                                  true,
			                                  3f,
			                                  0.2f,
			                                  0,
			                                  0.3f,
			                                  0f,
			                                  false,
			                                  false,
			                                  0,20.0f,20.0f);
			
			break;	
		}	
		case 12:	//Remove skill
		{
			int[] skillUIDS = (int[])htdata[(byte)1];
			foreach(int skillUID in skillUIDS)
			{
				// Each listed UID is deleted from the hero's pet skill pack one at a time.
				Hero.MyHero.HeroPetSkillPack.DeleteItemByUID(skillUID);
			}
			break;	
		}
		case 13://请求宠物碎片数量
			{
				Hashtable pieces  = (Hashtable)htdata[(byte)1];
				// Every known pet's piece count is overwritten. A pet whose piece ID is absent
				// from the reply is reset to 0, so the reply acts as a full snapshot.
				foreach(int PetID in PetManager.MyPetManager.m_AllPetInfo.Keys)
				{
					int pieceID = PetManager.MyPetManager.m_AllPetInfo[PetID].PieceID;
					if(pieces.ContainsKey(pieceID))
					{
						PetManager.MyPetManager.m_AllPetInfo[PetID].m_nCurrentPiece = (int)pieces[pieceID];	
					}
					else
					{
						PetManager.MyPetManager.m_AllPetInfo[PetID].m_nCurrentPiece = 0;
					}	
				}
				if(PetManager.MyPetManager.onOpenPetPieceUI != null)
					PetManager.MyPetManager.onOpenPetPieceUI();
				break;	
			}
		case 20://获得宠物碎片
			{
				int pieceID = (int)htdata[(byte)1];
				int count = (int)htdata[(byte)2];	
				int nCurrentPieceCount = (int)htdata[(byte)3];

				foreach(int PetID in PetManager.MyPetManager.m_AllPetInfo.Keys)
				{
					// Only the first pet whose piece ID matches is updated. The pickup tip shows
					// only when the gained count is positive.
					if(PetManager.MyPetManager.m_AllPetInfo[PetID].PieceID == pieceID)
					{
						PetManager.MyPetManager.m_AllPetInfo[PetID].m_nCurrentPiece = nCurrentPieceCount;
						if(count > 0)
							UIFontEffectManager.AddFontEffect("GetPetPiece",new string[]{"[" + PetManager.MyPetManager.m_AllPetInfo[PetID].QualityColor + "]" + PetManager.MyPetManager.m_AllPetInfo[PetID].m_PetName,count.ToString()},true, 3.0f,0.2f,0, 0.3f,0.0f,false,false,0,20.0f,20.0f);	
						break;	
					}			
				}
				if(PetManager.MyPetManager.onRefreshPetPieceUI != null)
					PetManager.MyPetManager.onRefreshPetPieceUI();	
				break;	
			}
		case 14:	//同步宠物碎片数量
			{
				int pieceID = (int)htdata[(byte)1];
				int count = (int)htdata[(byte)2];	
				int nCurrentPiece = (int)htdata[(byte)3];
				// A reply whose key 3 value is 0 changes nothing and skips the piece UI refresh.
				if(nCurrentPiece == 0)	break;
				foreach(int PetId in PetManager.MyPetManager.m_AllPetInfo.Keys)
				{
					if(PetManager.MyPetManager.m_AllPetInfo[PetId].PieceID == pieceID)
					{
						// Unlike the branch above, this one writes key 2 into the piece count and
						// updates every pet sharing the piece ID.
						PetManager.MyPetManager.m_AllPetInfo[PetId].m_nCurrentPiece = count;
					}
				}
				if(PetManager.MyPetManager.onRefreshPetPieceUI != null)
					PetManager.MyPetManager.onRefreshPetPieceUI();	
				break;	
			}
		case 18://设置宠物
			{
				int equipType = (int)htdata[(byte)1];
				int petUID = (int)htdata[(byte)2];
				// A positive equip type gives that guard role to the named pet if it has none, and
				// hooks its attributes into the hero. Any other pet holding the same role loses it
				// and is unhooked, so one pet holds each role.
				if(equipType > 0)
				{
					for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
					{
						if(Hero.MyHero.myRoleData.m_Pets[i] != null)
						{
							if(Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
							{
								if(Hero.MyHero.myRoleData.m_Pets[i].m_EquipType == PetEquipType.PetEQ_Null )
								{
									Hero.MyHero.myRoleData.m_Pets[i].m_EquipType = (PetEquipType)equipType;
									Hero.MyHero.myRoleData.m_AttrData.onAttrCallback += Hero.MyHero.myRoleData.m_Pets[i].GetAttrData;
								}
							}
							else
							{
								if(Hero.MyHero.myRoleData.m_Pets[i].m_EquipType == (PetEquipType)equipType)
								{
									Hero.MyHero.myRoleData.m_AttrData.onAttrCallback -= Hero.MyHero.myRoleData.m_Pets[i].GetAttrData;
									Hero.MyHero.myRoleData.m_Pets[i].m_EquipType = PetEquipType.PetEQ_Null;
								}
							}
						}
					}
				}
				else
				{
					// Zero or a negative type unequips the named pet and removes its attribute
					// callback.
					for(int i=0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
					{
						if(Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
						{
							Hero.MyHero.myRoleData.m_AttrData.onAttrCallback -= Hero.MyHero.myRoleData.m_Pets[i].GetAttrData;
							Hero.MyHero.myRoleData.m_Pets[i].m_EquipType = PetEquipType.PetEQ_Null;
						}
					}	
				}
				if( PetManager.MyPetManager.onRefreshPetGuardUI!=null )
					PetManager.MyPetManager.onRefreshPetGuardUI();
				
				break;	
			}
		case 17:	//开启训练Slot
			{
				int index = (int)htdata[(byte)1];
				// The slot index is 1-based and bounds-checked. For example, index 2 opens
				// m_GuardPetSlot[1], while index 0 is ignored.
				if(index > 0 && ( index - 1 < Hero.MyHero.myRoleData.m_GuardPetSlot.Length ))
					Hero.MyHero.myRoleData.m_GuardPetSlot[index-1] = true;
				if(PetManager.MyPetManager.onRefreshPetGuardUI != null)
					PetManager.MyPetManager.onRefreshPetGuardUI();	
				break;	
			}
		case 19:	//服务器自动开启守护宠物slot
			{
				int nCount = (int)htdata[(byte)1];
				// The loop runs to nCount-1, so for example nCount 3 opens slots 0 and 1.
				for(int i = 0; i < nCount -1; ++i)
				{
					Hero.MyHero.myRoleData.m_GuardPetSlot[i] = true;
				}
				if(PetManager.MyPetManager.onOpenPetGuardUI != null)
					PetManager.MyPetManager.onOpenPetGuardUI();
				break;	
			}
		case 16:	//服务器返回已设置守护宠物
			{
				Hashtable petsAttr = (Hashtable)htdata[(byte)1];
				int listCount = petsAttr.Count;
				// Entries are read by byte keys 0 to Count-1. Entry i is stored in m_Pets[i+1],
				// leaving slot 0 untouched. Each pet's attributes are hooked into the hero's
				// attribute callback.
				for(byte i = 0;i<listCount;i++)
				{
					Hashtable petAttr = (Hashtable)petsAttr[i];
					if(petAttr == null) continue;				
					int petID = (int)petAttr[(byte)0];
					int petUID = (int)petAttr[(byte)1];
					int petLv = (int)petAttr[(byte)2];
					int petExp = (int)petAttr[(byte)3];
					byte petClass = (byte)petAttr[(byte)4];
					byte petState = (byte)petAttr[(byte)5];
					byte petProx  = (byte)petAttr[(byte)6];
					int petProxExpCri = (int)petAttr[(byte)7];
					int[] qualification = (int[])petAttr[(byte)8];
		            int petTalent = (int)petAttr[(byte)9];
		            int[] Talents = (int[])petAttr[(byte)10];
		            string name = (string)petAttr[(byte)11];
					int equipType = (int)petAttr[(byte)12];
		
					SinglePet pet = PetManager.CreateNewPet(petID,petLv);
					pet.m_nPetUID = petUID;
					pet.m_Info.m_nExp = petExp;
					pet.m_nPetClass = petClass;			
					pet.m_nProximity = petProx;
					pet.m_nProximityExp = petProxExpCri;
					pet.m_Name = name;	
					pet.m_nQualifications = qualification;
					pet.m_Master = Hero.MyHero.m_Controller;
					pet.m_nTalent = Talents[0];
					pet.m_EquipType = (PetEquipType)equipType;
					Hero.MyHero.myRoleData.m_Pets[i+1] = pet;
					Hero.MyHero.myRoleData.m_AttrData.onAttrCallback += pet.GetAttrData;
				}
				if(PetManager.MyPetManager.onRefreshPetGuardUI != null)
					PetManager.MyPetManager.onRefreshPetGuardUI();
				break;	
			}
		case 15:	//配种
			{
				Hashtable htSeed =(Hashtable)htdata[(byte)1];
				// The values of the table are the UIDs of pets to remove; the keys are only used
				// to walk it.
				foreach(int id in htSeed.Keys)
				{
					int petUID = (int)htSeed[id];
					for(int i =0;i<Hero.MyHero.myRoleData.m_Pets.Length;i++)
					{
						if(Hero.MyHero.myRoleData.m_Pets[i] != null && Hero.MyHero.myRoleData.m_Pets[i].m_nPetUID == petUID)
						{
                            Hero.MyHero.myRoleData.m_Pets[i] = null;
							break;
						}
					}	
				}
				// A new array of the same length is filled with the remaining pets in their
				// original order. For example, [A,null,C] becomes [A,C,null], so the slots after
				// the last pet stay null.
				SinglePet[] tempList = new SinglePet[Hero.MyHero.myRoleData.m_Pets.Length];
				int index = 0;
				for(int i = 0; i < Hero.MyHero.myRoleData.m_Pets.Length;i++)
				{
					if(Hero.MyHero.myRoleData.m_Pets[i] != null)
					{
						tempList[index] = Hero.MyHero.myRoleData.m_Pets[i];
						index++;	
					}
				}
				Hero.MyHero.myRoleData.m_Pets = tempList;
				
				if(PetManager.MyPetManager.onRefreshPetSacrificeUI != null)
					PetManager.MyPetManager.onRefreshPetSacrificeUI();
				break;	
			}
			
		}
		
		// Sub-types 0, 1, 2 and 5 skip the main-frame attribute refresh. Every other sub-type
		// raises it after its state change.
		switch( byTypeIndex )
		{
		case 0:
		case 1 :
		case 2 :
		case 5:
			break;
		default :
			Game.Instance.AddNewEvent(GameETypes.RefreshMainFrameAttr, null);
			break;
		}
		// Raised with false after every message that gets this far. The early returns above skip
		// it.
		if(onShaLou != null)
		{
			onShaLou(false);	
		}
	}
}
