/*
 * Unpacks byte-keyed Photon hashtables from the server into the shared record m_Global_RoleDataW,
 * which describes another player, and into the arena and activity managers. Each GetOtherData_
 * method overwrites part of that record and adds attribute providers to m_AttrData.onAttrCallback
 * or onBaseAttrCallback, so the player's total stats come from invoking those delegates later.
 * GetOtherData_equip with seal false sets both delegates to null, so it has to run before the
 * other GetOtherData_ calls or their providers are lost. The arena and activity handlers update
 * ArenaManager or AssistantManager.ActiveDic and then raise a Game event so the UI refreshes.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public partial class GlobalTools
{
	/// <summary>
	/// Rebuilds the record's items from list, whose values are per-item hashtables. With seal false
	/// it rebuilds worn equipment and fashion, and resets the callback delegates. With seal true it
	/// only refills SealItems and leaves the callbacks and Equipments as they are. A null list
	/// changes nothing.
	/// </summary>
	public void GetOtherData_equip(long nRoleId, Hashtable list, bool seal = false)
	{
		bool flag = list == null;
		if (!flag)
		{
			bool flag2 = !seal;
			if (flag2)
			{
				// Emptying every slot first means a slot missing from list stays empty instead of
				// keeping the previous player's item.
				for (int i = 0; i < this.m_Global_RoleDataW.Equipments.Length; i++)
				{
					this.m_Global_RoleDataW.Equipments[i] = null;
				}
				// Setting the delegates to null also drops any providers that other GetOtherData_
				// methods added for an earlier role.
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback = null;
				this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback = null;
			}
			else
			{
				this.m_Global_RoleDataW.SealItems.Clear();
			}
			// RoleID is set in both modes.
			this.m_Global_RoleDataW.RoleID = nRoleId;
			bool flag3 = !seal;
			if (flag3)
			{
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback = null;
				this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback = null;
				// Items placed in Equipments get no callback of their own. Their stats come
				// through these record-level providers: GetEquipAttrData on the attribute
				// delegate, and GetEquipBaseAttrData and GetSetAttrData on the base delegate.
				// Fashion and seal items add their own callbacks further down.
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetEquipAttrData);
				this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetEquipBaseAttrData);
				this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetSetAttrData);
			}
			foreach (DictionaryEntry de in list)
			{
				// Keys 3 and 0 are the first and second arguments to NetCreateNewItem, 4 is the
				// stack count, 1 is a position where -1 means not worn, and 14 is the upgrade
				// level as a byte. A missing key unboxes null and throws.
				Hashtable hashtable = (Hashtable)de.Value;
				int num = (int)hashtable[(byte)0];
				int num2 = (int)hashtable[(byte)3];
				int num3 = (int)hashtable[(byte)4];
				int num4 = (int)hashtable[(byte)1];
				byte b = (byte)hashtable[(byte)14];
				InvGameItem invGameItem = InvGameItem.NetCreateNewItem(num2, num, b);
				bool flag4 = invGameItem == null;
				if (!flag4)
				{
					// An unworn entry (position -1) is dropped unless it is a fashion item. Unworn
					// fashion items are kept and go to m_OtherFashion below.
					bool flag5 = num4 == -1 && invGameItem.baseItem.type != BaseItem.ItemType.ActorFashion;
					if (!flag5)
					{
						invGameItem.m_ItemNum = num3;
						invGameItem.m_nItemUpgradeLevel = (int)b;
						// Key 10 holds flat triples under keys 1,2,3 then 4,5,6 and so on:
						// attribute index, value, quality. Each pass advances b2 by three. With
						// Count 6, two ExtraAttr are built, then b2 is 7 and the loop stops. Each
						// one's item level comes from ItemCreate.dic, looked up by the item's
						// CreateRule.
						Hashtable hashtable2 = (Hashtable)hashtable[(byte)10];
						byte b2 = 1;
						bool flag6 = hashtable2 != null;
						if (flag6)
						{
							b2 = 1;
							while ((int)b2 <= hashtable2.Count)
							{
								ExtraAttr item = new ExtraAttr
								{
									m_Index = (ItemAddAttr)((int)hashtable2[(byte)(b2++)]),
									m_Attr = (int)hashtable2[(byte)(b2++)],
									m_nQuality = (int)hashtable2[(byte)(b2++)],
									m_nItemLv = ItemCreate.dic[(int)invGameItem.baseItem.CreateRule].Level1
								};
								invGameItem.m_ExAttr.Add(item);
							}
						}
						// Key 9 uses the same triple layout as key 10 but fills m_RandomAttr and
						// sets no item level.
						Hashtable hashtable3 = (Hashtable)hashtable[(byte)9];
						bool flag7 = hashtable3 != null;
						if (flag7)
						{
							b2 = 1;
							while ((int)b2 <= hashtable3.Count)
							{
								ExtraAttr item2 = new ExtraAttr
								{
									m_Index = (ItemAddAttr)((int)hashtable3[(byte)(b2++)]),
									m_Attr = (int)hashtable3[(byte)(b2++)],
									m_nQuality = (int)hashtable3[(byte)(b2++)]
								};
								invGameItem.m_RandomAttr.Add(item2);
							}
						}
						// Values under byte keys 1..Count go into m_AddAttr slots 0..Count-1, so
						// Count 3 fills slots 0, 1 and 2.
						Hashtable hashtable4 = (Hashtable)hashtable[(byte)16];
						bool flag8 = hashtable4 != null;
						if (flag8)
						{
							for (b2 = 1; (int)b2 <= hashtable4.Count; b2 += 1)
							{
								invGameItem.m_AddAttr[(int)(b2 - 1)] = (int)hashtable4[b2];
							}
						}
						// How key 11 is handled depends on item type. For ArmorTop its values are
						// socket item ids. For ArmorHead the values themselves are not read and
						// seal ranges are filled instead. For any other type the loop runs with no
						// effect.
						Hashtable hashtable5 = (Hashtable)hashtable[(byte)11];
						bool flag9 = hashtable5 != null;
						if (flag9)
						{
							for (b2 = 1; (int)b2 <= hashtable5.Count; b2 += 1)
							{
								int num5 = (int)hashtable5[b2];
								if (invGameItem.baseItem.type == BaseItem.ItemType.ArmorTop)
								{
									// The socket loop stops at the first missing socket array, at
									// an index past its length, or at an id not in itemconfig.dic.
									// Sockets after that point stay as NetCreateNewItem left them.
									if (invGameItem.mSocket == null)
									{
										break;
									}
									if ((int)(b2 - 1) >= invGameItem.mSocket.Length)
									{
										break;
									}
									bool flag10 = !itemconfig.dic.ContainsKey(num5);
									if (flag10)
									{
										break;
									}
									invGameItem.mSocket[(int)(b2 - 1)] = InvGameItem.createNewItem(num5, 1, 0);
									invGameItem.mSocketState[(int)(b2 - 1)] = num5;
								}
								else
								{
									bool flag11 = invGameItem.baseItem.type == BaseItem.ItemType.ArmorHead;
									if (flag11)
									{
										// Opened seal slots equal the number of extra attributes
										// parsed from key 10. That is why key 10 has to be read
										// before this block.
										invGameItem.mSealAttr.m_OpenedSlot = invGameItem.m_ExAttr.Count;
										int num6 = 0;
										foreach (ExtraAttr current in invGameItem.m_ExAttr)
										{
											int index = (int)current.m_Index;
											// Each extra attribute's index maps to a property
											// name, and that name selects a ValueItem whose
											// m_Level table supplies the range.
											string equipPropertyName = EquipPropertyDefine.Instance.getEquipPropertyName(index);
											ValueItem valueItem = GameConfig.Instance.ItemExAttr.m_StringKeySealValue[equipPropertyName];
											// The minimum is always level entry 0. The maximum is
											// entry 24 for Blue, 49 for Purple and 99 for Golden.
											// Any other quality leaves that slot's bounds
											// untouched, although num6 still advances, so slots
											// stay aligned with m_ExAttr order.
											bool flag12 = invGameItem.baseItem.quality == BaseItem.ItemQuality.Blue;
											if (flag12)
											{
												invGameItem.mSealAttr.m_nThisMin[num6] = valueItem.m_Level[0];
												invGameItem.mSealAttr.m_nMax[num6] = valueItem.m_Level[24];
											}
											else
											{
												bool flag13 = invGameItem.baseItem.quality == BaseItem.ItemQuality.Purple;
												if (flag13)
												{
													invGameItem.mSealAttr.m_nThisMin[num6] = valueItem.m_Level[0];
													invGameItem.mSealAttr.m_nMax[num6] = valueItem.m_Level[49];
												}
												else
												{
													bool flag14 = invGameItem.baseItem.quality == BaseItem.ItemQuality.Golden;
													if (flag14)
													{
														invGameItem.mSealAttr.m_nThisMin[num6] = valueItem.m_Level[0];
														invGameItem.mSealAttr.m_nMax[num6] = valueItem.m_Level[99];
													}
												}
											}
											num6++;
										}
										// Leaving after the first value means the seal ranges are
										// computed once per item, however many values key 11
										// holds.
										break;
									}
								}
							}
						}
						bool flag15 = !seal;
						if (flag15)
						{
							bool flag16 = invGameItem.baseItem.type == BaseItem.ItemType.ActorFashion;
							if (flag16)
							{
								invGameItem.m_bActive = true;
								invGameItem.m_bUnexpired = true;
								bool flag17 = num4 != -1;
								if (flag17)
								{
									invGameItem.m_bEquipped = true;
									// A worn fashion item goes into FashionEquipments at EQslot
									// minus EQUIPMENT_UK. Unworn fashion items are listed in
									// m_OtherFashion. Both kinds register their own callbacks, so
									// owned but unworn fashion still adds attributes.
									this.m_Global_RoleDataW.FashionEquipments[(int)(invGameItem.baseItem.EQslot - BaseItem.ItemPart.EQUIPMENT_UK)] = invGameItem;
								}
								else
								{
									invGameItem.m_bEquipped = false;
									this.m_Global_RoleDataW.m_OtherFashion.Add(invGameItem);
								}
								this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetAttrData);
								this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetBaseAttrData);
							}
							else
							{
								// A worn non-fashion item goes into Equipments at EQslot minus
								// EQUIPMENT. A later entry with the same slot replaces the earlier
								// one.
								this.m_Global_RoleDataW.Equipments[(int)(invGameItem.baseItem.EQslot - BaseItem.ItemPart.EQUIPMENT)] = invGameItem;
							}
						}
						else
						{
							// Seal items are appended, so duplicates within one list are all kept.
							// Each one contributes through its own callbacks.
							this.m_Global_RoleDataW.SealItems.Add(invGameItem);
							this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetAttrData);
							this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetBaseAttrData);
						}
					}
				}
			}
		}
	}
	public void GetOtherData_seal(Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
		}
	}
	/// <summary>
	/// Reads seven packed values under keys 0..6. The bits above the low three become the soul
	/// level in mSoulUpdate, and the low three bits become the star in mSoulUpdateStar. For
	/// example, 43 becomes level 5 and star 3. An empty table still replaces both arrays, with all
	/// zeros.
	/// </summary>
	public void GetOtherData_soullevel(long nRoleId, Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
			int[] array = new int[7];
			int[] array2 = new int[7];
			bool flag2 = ht.Count > 0;
			if (flag2)
			{
				array[0] = (int)ht[(byte)0] >> 3;
				array[1] = (int)ht[(byte)1] >> 3;
				array[2] = (int)ht[(byte)2] >> 3;
				array[3] = (int)ht[(byte)3] >> 3;
				array[4] = (int)ht[(byte)4] >> 3;
				array[5] = (int)ht[(byte)5] >> 3;
				array[6] = (int)ht[(byte)6] >> 3;
				array2[0] = (int)ht[(byte)0] & 7;
				array2[1] = (int)ht[(byte)1] & 7;
				array2[2] = (int)ht[(byte)2] & 7;
				array2[3] = (int)ht[(byte)3] & 7;
				array2[4] = (int)ht[(byte)4] & 7;
				array2[5] = (int)ht[(byte)5] & 7;
				array2[6] = (int)ht[(byte)6] & 7;
			}
			this.m_Global_RoleDataW.mSoulUpdate = array;
			this.m_Global_RoleDataW.mSoulUpdateStar = array2;
		}
	}
	/// <summary>
	/// Rebuilds EquippedSoulStones from list in the order the hashtable enumerates it. Stones are
	/// packed into indexes 0, 1, 2 and so on as they are accepted, not placed by their position
	/// value. The method stops once eight stones are stored.
	/// </summary>
	public void GetOtherData_soulstones(long nRoleId, Hashtable list)
	{
		bool flag = list == null;
		if (!flag)
		{
			for (int i = 0; i < this.m_Global_RoleDataW.EquippedSoulStones.Length; i++)
			{
				this.m_Global_RoleDataW.EquippedSoulStones[i] = null;
			}
			int num = 0;
			foreach (DictionaryEntry de in list)
			{
				// The limit is checked before the next entry is read, so a ninth stone is never
				// parsed.
				bool flag2 = num >= 8;
				if (flag2)
				{
					return;
				}
				Hashtable hashtable = (Hashtable)de.Value;
				// Keys 0 and 3 are the second and first arguments to NetCreateNewItem, 2 is the
				// position, 12 is experience and 13 is level. A position above 12, or -1, means
				// the stone is skipped.
				int num2 = (int)hashtable[(byte)0];
				int num3 = (int)hashtable[(byte)3];
				int num4 = (int)hashtable[(byte)2];
				int num5 = (int)hashtable[(byte)12];
				int num6 = (int)hashtable[(byte)13];
				bool flag3 = num4 > 12 || num4 == -1;
				if (!flag3)
				{
					InvGameItem invGameItem = InvGameItem.NetCreateNewItem(num3, num2, 0);
					bool flag4 = invGameItem == null;
					if (!flag4)
					{
						invGameItem.m_ItemNum = 1;
						// Items without soul stone data are skipped and do not use up a slot.
						bool flag5 = invGameItem.mSoulStone == null;
						if (!flag5)
						{
							// The stone's attribute table is looked up in SoulStoneAttr.dic by the
							// item's uid.
							invGameItem.mSoulStone.m_SoulAttr = SoulStoneAttr.dic[invGameItem.baseItem.uid];
							invGameItem.mSoulStone.m_nExp = num5;
							invGameItem.mSoulStone.m_nLevel = num6;
							// The level is capped at 12, so a stored 15 becomes 12.
							bool flag6 = invGameItem.mSoulStone.m_nLevel > 12;
							if (flag6)
							{
								invGameItem.mSoulStone.m_nLevel = 12;
							}
							this.m_Global_RoleDataW.EquippedSoulStones[num] = invGameItem;
							this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetAttrData);
							this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetBaseAttrData);
							num++;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Key 0 sets WingID and adds GetWingAttrData to the attribute delegate. Key 2 is an int array
	/// of feather item ids, each created with count 1 and stored in EquippedFeathers by its EQslot.
	/// Feather slots not named in the array keep what they held before.
	/// </summary>
	public void GetOtherData_Wing(long nRoleId, Hashtable list)
	{
		bool flag = list == null;
		if (!flag)
		{
			Hashtable hashtable = (Hashtable)list[(byte)58];
			int num = (int)list[(byte)0];
			byte value = (byte)list[(byte)1];
			int[] array = (int[])list[(byte)2];
			this.m_Global_RoleDataW.WingID = num;
			this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetWingAttrData);
			int[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				int num2 = array2[i];
				InvGameItem invGameItem = InvGameItem.createNewItem(num2, 1, 0);
				bool flag2 = invGameItem != null;
				if (flag2)
				{
					this.m_Global_RoleDataW.EquippedFeathers[(int)invGameItem.baseItem.EQslot] = invGameItem;
					this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetAttrData);
					this.m_Global_RoleDataW.m_AttrData.onBaseAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetBaseAttrData);
				}
			}
		}
	}
	/// <summary>
	/// Copies the other player's profile: level (1), peerage level (2), role type (9), name (10),
	/// sex (11) and guild name (12). Keys 3 to 8 are unboxed too, so they must be present as ints.
	/// RoleType set here is what GetOtherData_Skills uses to build skill ids.
	/// </summary>
	public void GetOtherData_per(long nRoleId, Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
			int value = (int)ht[(byte)1];
			int num = (int)ht[(byte)2];
			int num2 = (int)ht[(byte)3];
			int num3 = (int)ht[(byte)4];
			int num4 = (int)ht[(byte)5];
			int num5 = (int)ht[(byte)6];
			int num6 = (int)ht[(byte)7];
			int num7 = (int)ht[(byte)8];
			int type = (int)ht[(byte)9];
			string text = (string)ht[(byte)10];
			int num8 = (int)ht[(byte)11];
			string text2 = (string)ht[(byte)12];
			this.m_Global_RoleDataW.Level = value;
			this.m_Global_RoleDataW.RoleType = type;
			this.m_Global_RoleDataW.mHeroPeerage.m_nLevel = num;
			this.m_Global_RoleDataW.RoleName = text;
			this.m_Global_RoleDataW.Sex = num8;
			this.m_Global_RoleDataW.GuildName = text2;
			// A peerage level of 0 or more indexes the local PeeragesManager's m_Peerages, and
			// that entry's GetAttrData becomes an attribute provider. A level of -1 adds nothing.
			bool flag2 = num > -1;
			if (flag2)
			{
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(PeeragesManager.MyPeeragesManager.m_Peerages[num].GetAttrData);
			}
		}
	}
	/// <summary>
	/// A null or empty table skips everything, including InitGuildBuff. Otherwise each entry gives
	/// an id (key 0) and a level (key 1). Ids not already in m_GuildTrainning are ignored. A level
	/// above zero marks the entry opened. The guild provider is added once after the loop.
	/// </summary>
	public void GetOtherData_GuildSkill(long nRoleId, Hashtable htAll)
	{
		bool flag = htAll == null || htAll.Count == 0;
		if (!flag)
		{
			this.m_Global_RoleDataW.InitGuildBuff();
			foreach (DictionaryEntry de in htAll)
			{
				Hashtable hashtable = (Hashtable)de.Value;
				int num = (int)hashtable[(byte)0];
				int num2 = (int)hashtable[(byte)1];
				bool flag2 = this.m_Global_RoleDataW.m_GuildTrainning.ContainsKey(num);
				if (flag2)
				{
					this.m_Global_RoleDataW.m_GuildTrainning[num].m_bOpened = (num2 > 0);
					this.m_Global_RoleDataW.m_GuildTrainning[num].Level = num2;
				}
			}
			this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetGuildPersonalAttrData);
		}
	}
	/// <summary>
	/// Builds an array sized to SkillTraining.dic.Count from values under byte keys 0..Count-1.
	/// Each value is parsed from its string form and truncated to a byte, so 300 becomes 44. An
	/// empty table leaves mSkillTraining and the callbacks unchanged. ArenaManager_PkReady is
	/// raised for any non-null table, even an empty one.
	/// </summary>
	public void GetOtherData_pass(long nRoleId, Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
			int[] array = new int[SkillTraining.dic.Count];
			bool flag2 = ht.Count > 0;
			if (flag2)
			{
				for (int i = 0; i < ht.Count; i++)
				{
					array[i] = (byte)int.Parse(ht[(byte)i].ToString());
				}
				this.m_Global_RoleDataW.mSkillTraining = array;
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(this.m_Global_RoleDataW.GetTrainningAttrData);
			}
			Game.Instance.AddNewEvent(GameETypes.ArenaManager_PkReady, null);
		}
	}
	/// <summary>
	/// Slots 0 and 1 of PlayerSkill first get default ids of RoleType*10000 plus 100 and plus 200.
	/// RoleType 3 gives 30100 and 30200. Each entry's byte key picks the target: keys 0 and 1
	/// update PlayerSkill and recompute its id, ignoring field 1. Keys of 2 and above replace
	/// m_SelectedSkill[key-2] with a new PSkill whose id is field 1. Fields 2 to 5 are bytes:
	/// level, then three focus levels.
	/// </summary>
	public void GetOtherData_Skills(long nRoleId, Hashtable htAll)
	{
		bool flag = htAll == null;
		if (!flag)
		{
			this.m_Global_RoleDataW.PlayerSkill[0].m_nSkillID = this.m_Global_RoleDataW.RoleType * 10000 + 100;
			this.m_Global_RoleDataW.PlayerSkill[1].m_nSkillID = this.m_Global_RoleDataW.RoleType * 10000 + 200;
			byte b = 0;
			foreach (DictionaryEntry de in htAll)
			{
				Hashtable hashtable = (Hashtable)de.Value;
				b = (byte)de.Key;
				int num = (int)hashtable[(byte)1];
				int num2 = (int)((byte)hashtable[(byte)2]);
				int num3 = (int)((byte)hashtable[(byte)3]);
				int num4 = (int)((byte)hashtable[(byte)4]);
				int num5 = (int)((byte)hashtable[(byte)5]);
				bool flag2 = b <= 1;
				if (flag2)
				{
					this.m_Global_RoleDataW.PlayerSkill[(int)b].m_nSkillID = this.m_Global_RoleDataW.RoleType * 10000 + 100 * (int)(b + 1);
					this.m_Global_RoleDataW.PlayerSkill[(int)b].m_nSkillLevel = num2;
					this.m_Global_RoleDataW.PlayerSkill[(int)b].FocusLevel[0].Num = num3;
					this.m_Global_RoleDataW.PlayerSkill[(int)b].FocusLevel[1].Num = num4;
					this.m_Global_RoleDataW.PlayerSkill[(int)b].FocusLevel[2].Num = num5;
				}
				else
				{
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)] = new PSkill();
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)].m_nSkillID = num;
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)].m_nSkillLevel = num2;
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)].FocusLevel[0].Num = num3;
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)].FocusLevel[1].Num = num4;
					this.m_Global_RoleDataW.m_SelectedSkill[(int)(b - 2)].FocusLevel[2].Num = num5;
				}
				b += 1;
			}
		}
	}
	/// <summary>
	/// Creates a pet for each entry through PetManager.CreateNewPet(id, 1). Key 0 is the id, 2 the
	/// level, 4 the class, 6 the proximity, 8 the qualifications array, 10 the talent array (only
	/// element 0 is used), 11 the name and 12 the equip type. Every pet, wherever it is stored,
	/// adds its GetAttrData provider.
	/// </summary>
	public void GetOtherData_Pet(long nRoleId, Hashtable htAll)
	{
		bool flag = htAll == null || htAll.Count == 0;
		if (!flag)
		{
			foreach (DictionaryEntry de in htAll)
			{
				Hashtable hashtable = (Hashtable)de.Value;
				int num = (int)hashtable[(byte)0];
				byte b = (byte)hashtable[(byte)2];
				byte b2 = (byte)hashtable[(byte)4];
				byte b3 = (byte)hashtable[(byte)6];
				int[] array = (int[])hashtable[(byte)8];
				int[] array2 = (int[])hashtable[(byte)10];
				string text = (string)hashtable[(byte)11];
				int num2 = (int)hashtable[(byte)12];
				SinglePet singlePet = PetManager.CreateNewPet(num, 1);
				singlePet.m_Name = text;
				singlePet.m_Info.m_nLevel = (int)b;
				singlePet.m_nPetClass = (int)b2;
				singlePet.m_nProximity = (int)b3;
				singlePet.m_nQualifications = array;
				singlePet.m_nTalent = array2[0];
				singlePet.m_EquipType = (PetEquipType)num2;
				// A pet whose equip type is above NONE is stored at m_Pets indexed by that type's
				// value. Otherwise it takes index 0 and becomes m_EquippedPet. m_Pets is not
				// cleared first.
				bool flag2 = singlePet.m_EquipType > PetEquipType.NONE;
				if (flag2)
				{
					this.m_Global_RoleDataW.m_Pets[num2] = singlePet;
				}
				else
				{
					this.m_Global_RoleDataW.m_Pets[0] = singlePet;
					this.m_Global_RoleDataW.m_EquippedPet = singlePet;
				}
				this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(singlePet.GetAttrData);
			}
		}
	}
	/// <summary>
	/// Entries are read by byte keys 0..Count-1, not by enumeration, so the keys have to be
	/// contiguous. Count is truncated to a byte, so 256 entries would read none. Key 0 is the item
	/// id, 1 the level, 2 the unique id and 3 the slot, where -1 means skip.
	/// </summary>
	public void GetOtherData_PetSkill(long nRoleId, Hashtable htAll)
	{
		bool flag = htAll == null || htAll.Count == 0;
		if (!flag)
		{
			byte b = (byte)htAll.Count;
			for (int i = 0; i < (int)b; i++)
			{
				Hashtable hashtable = (Hashtable)htAll[(byte)i];
				int num = (int)hashtable[(byte)0];
				byte b2 = (byte)hashtable[(byte)1];
				int num2 = (int)hashtable[(byte)2];
				int num3 = (int)hashtable[(byte)3];
				bool flag2 = num3 == -1;
				if (!flag2)
				{
					InvGameItem invGameItem = InvGameItem.createNewItem(num, 1, 0);
					bool flag3 = invGameItem != null;
					if (flag3)
					{
						invGameItem.ItemUID = num2;
						invGameItem.mPetSkill.m_nLevel = (int)b2;
						this.m_Global_RoleDataW.m_PetSkill[num3] = invGameItem;
						// Every created skill is stored in its slot, but only skills whose config
						// nType is 3 add an attribute provider.
						bool flag4 = (int)invGameItem.mPetSkill.m_SkillConfig.nType == 3;
						if (flag4)
						{
							this.m_Global_RoleDataW.m_AttrData.onAttrCallback += new HeroAttrData.GetAttrValue(invGameItem.GetAttrData);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Key 1 is the activity id and key 2 the new star count. Unknown ids are not added.
	/// UI_ACTIVE_LvUp is raised with the id either way.
	/// </summary>
	public void ActiveUpStar(Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
			int num = (int)ht[(byte)1];
			int curStar = (int)ht[(byte)2];
			bool flag2 = AssistantManager.MyAssistantManager.ActiveDic.ContainsKey(num);
			if (flag2)
			{
				AssistantManager.MyAssistantManager.ActiveDic[num].m_nCurrentStar = curStar;
			}
			object[] parObjs = new object[]
			{
				num
			};
			Game.Instance.AddNewEvent(GameETypes.UI_ACTIVE_LvUp, parObjs);
		}
	}
	/// <summary>
	/// Keys 2 to 4 become AwardStat[0..2], where only the value 1 counts as true. UI_ACTIVE_INFO is
	/// raised even when the id in key 1 is unknown.
	/// </summary>
	public void ActiveStatus(Hashtable ht)
	{
		bool flag = ht == null;
		if (!flag)
		{
			int num = (int)ht[(byte)1];
			int num2 = (int)ht[(byte)2];
			int num3 = (int)ht[(byte)3];
			int num4 = (int)ht[(byte)4];
			bool flag2 = AssistantManager.MyAssistantManager.ActiveDic.ContainsKey(num);
			if (flag2)
			{
				AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[0] = (num2 == 1);
				AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[1] = (num3 == 1);
				AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[2] = (num4 == 1);
			}
			Game.Instance.AddNewEvent(GameETypes.UI_ACTIVE_INFO, null);
		}
	}
	/// <summary>
	/// Each entry carries an id (1), stars (2), time (3) and three award flags (4 to 6) using the
	/// same rule that only 1 is true. A single UI_ACTIVE_INFO event is raised after all entries are
	/// applied.
	/// </summary>
	public void UpdateActiveInfo(Hashtable htList)
	{
		bool flag = htList == null;
		if (!flag)
		{
			foreach (DictionaryEntry de in htList)
			{
				Hashtable hashtable = (Hashtable)de.Value;
				int num = (int)hashtable[(byte)1];
				int num2 = (int)hashtable[(byte)2];
				int num3 = (int)hashtable[(byte)3];
				int num4 = (int)hashtable[(byte)4];
				int num5 = (int)hashtable[(byte)5];
				int num6 = (int)hashtable[(byte)6];
				bool flag2 = AssistantManager.MyAssistantManager.ActiveDic.ContainsKey(num);
				if (flag2)
				{
					AssistantManager.MyAssistantManager.ActiveDic[num].m_nCurrentStar = num2;
					AssistantManager.MyAssistantManager.ActiveDic[num].m_nCurrentTime = num3;
					AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[0] = (num4 == 1);
					AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[1] = (num5 == 1);
					AssistantManager.MyAssistantManager.ActiveDic[num].AwardStat[2] = (num6 == 1);
				}
			}
			Game.Instance.AddNewEvent(GameETypes.UI_ACTIVE_INFO, null);
		}
	}
	/// <summary>
	/// Key 1 is the current rank and 12 the win streak. Key 14, the remaining PK count, is optional
	/// and only overwrites the stored count when present.
	/// </summary>
	public void UpdatePkInfo(Hashtable htList)
	{
		bool flag = htList == null;
		if (!flag)
		{
			int num = (int)htList[(byte)1];
			int num2 = (int)htList[(byte)12];
			bool flag2 = htList.ContainsKey((byte)14);
			if (flag2)
			{
				int remainPKTime = (int)htList[(byte)14];
				ArenaManager.MyArenaManager.m_nTodayPKTime = remainPKTime;
			}
			UTools.__LogInfo("============ " + num2.ToString());
			ArenaManager.MyArenaManager.m_nCurrentRank = num;
			ArenaManager.MyArenaManager.m_nContinueWinning = num2;
			// Clearing first leaves only this response's challengers. They are then sorted with
			// SortPlayer.
			ArenaManager.MyArenaManager.m_ChallengePlayer.Clear();
			Hashtable hashtable = (Hashtable)htList[(byte)2];
			foreach (DictionaryEntry de in hashtable)
			{
				// Each challenger's keys: 3 is a long player id, 4 the name, 5 the level, 6 the
				// rank, 8 the type, 9 the fight power, 10 the sex and 13 the win streak.
				// UpdatePkPlayerInfo reads the same layout, so the two must change together.
				Hashtable hashtable2 = (Hashtable)de.Value;
				long playerID = (long)hashtable2[(byte)3];
				string playerName = (string)hashtable2[(byte)4];
				int playerLevel = (int)hashtable2[(byte)5];
				int rank = (int)hashtable2[(byte)6];
				int playerType = (int)hashtable2[(byte)8];
				int fightPower = (int)hashtable2[(byte)9];
				int sex = (int)hashtable2[(byte)10];
				int continueWinning = (int)hashtable2[(byte)13];
				PKPlayerInfo pKPlayerInfo = new PKPlayerInfo();
				pKPlayerInfo.m_nPlayerID = playerID;
				pKPlayerInfo.m_PlayerName = playerName;
				pKPlayerInfo.m_nPlayerLevel = playerLevel;
				pKPlayerInfo.m_nRank = rank;
				pKPlayerInfo.m_nPlayerType = playerType;
				pKPlayerInfo.m_nFightPower = fightPower;
				pKPlayerInfo.m_nSex = sex;
				pKPlayerInfo.m_nContinueWinning = continueWinning;
				ArenaManager.MyArenaManager.m_ChallengePlayer.Add(pKPlayerInfo);
			}
			ArenaManager.MyArenaManager.m_ChallengePlayer.Sort(new SortPlayer());
			// Key 16 is in milliseconds and is stored as seconds, so 90500 becomes 90.5. Key 7 is
			// the reward state and key 11 the last rank.
			int nGotPKReward = (int)htList[(byte)7];
			int num3 = (int)htList[(byte)16];
			int num4 = (int)htList[(byte)11];
			ArenaManager.MyArenaManager.m_nLastRank = num4;
			ArenaManager.MyArenaManager.m_nGotPKReward = nGotPKReward;
			ArenaManager.MyArenaManager.m_nGotWardLeftTime = (float)num3 / 1000f;
			// onShaLou, if anyone subscribed, is called with false before ArenaManager_Update is
			// raised.
			bool flag3 = this.onShaLou != null;
			if (flag3)
			{
				this.onShaLou(false);
			}
			Game.Instance.AddNewEvent(GameETypes.ArenaManager_Update, null);
		}
	}
	/// <summary>
	/// Refreshes only the challenger list from key 2, using the same entry layout as UpdatePkInfo.
	/// It then sorts the list, calls onShaLou(false) and raises ArenaManager_Update. Rank and
	/// reward fields are left alone.
	/// </summary>
	public void UpdatePkPlayerInfo(Hashtable htList)
	{
		bool flag = htList == null;
		if (!flag)
		{
			ArenaManager.MyArenaManager.m_ChallengePlayer.Clear();
			Hashtable hashtable = (Hashtable)htList[(byte)2];
			foreach (DictionaryEntry de in hashtable)
			{
				Hashtable hashtable2 = (Hashtable)de.Value;
				long playerID = (long)hashtable2[(byte)3];
				string playerName = (string)hashtable2[(byte)4];
				int playerLevel = (int)hashtable2[(byte)5];
				int rank = (int)hashtable2[(byte)6];
				int playerType = (int)hashtable2[(byte)8];
				int fightPower = (int)hashtable2[(byte)9];
				int sex = (int)hashtable2[(byte)10];
				int continueWinning = (int)hashtable2[(byte)13];
				PKPlayerInfo pKPlayerInfo = new PKPlayerInfo();
				pKPlayerInfo.m_nPlayerID = playerID;
				pKPlayerInfo.m_PlayerName = playerName;
				pKPlayerInfo.m_nPlayerLevel = playerLevel;
				pKPlayerInfo.m_nRank = rank;
				pKPlayerInfo.m_nPlayerType = playerType;
				pKPlayerInfo.m_nFightPower = fightPower;
				pKPlayerInfo.m_nSex = sex;
				pKPlayerInfo.m_nContinueWinning = continueWinning;
				ArenaManager.MyArenaManager.m_ChallengePlayer.Add(pKPlayerInfo);
			}
			ArenaManager.MyArenaManager.m_ChallengePlayer.Sort(new SortPlayer());
			bool flag2 = this.onShaLou != null;
			if (flag2)
			{
				this.onShaLou(false);
			}
			Game.Instance.AddNewEvent(GameETypes.ArenaManager_Update, null);
		}
	}
	/// <summary>
	/// Key 0 is the PK type and key 4 the success flag. On success, key 1 is the opponent id and
	/// key 6 the optional remaining HP, which defaults to -1. The method then requests the
	/// opponent's data with GetOtherDataInfo.
	/// </summary>
	public void StartPKReturn(Hashtable htList)
	{
		bool flag = htList == null;
		if (!flag)
		{
			byte b = (byte)htList[(byte)0];
			bool flag2 = (bool)htList[(byte)4];
			if (flag2)
			{
				long num = (long)htList[(byte)1];
				int num2 = -1;
				bool flag3 = htList.ContainsKey((byte)6);
				if (flag3)
				{
					num2 = (int)htList[(byte)6];
				}
				ArenaManager.MyArenaManager.m_PkType = (PKType)b;
				ArenaManager.MyArenaManager.m_nLeftHP = num2;
				// If the opponent is the hero's sidekick, m_OppoIDs is reset to contain only that
				// id. Otherwise m_OppoIDs is left untouched.
				bool flag4 = Hero.MyHero.myRoleData.m_nSidekickID == num;
				if (flag4)
				{
					ArenaManager.MyArenaManager.m_OppoIDs.Clear();
					ArenaManager.MyArenaManager.m_OppoIDs.Add(num);
				}
				NetLogic.Instance.GetOtherDataInfo(num, b);
			}
			else
			{
				// On failure, key 7 chooses the message key shown through UI_ONFONTEFFECT. Codes 1
				// and 5 share the same message. A missing key 7, or any other code, shows nothing.
				byte b2 = 0;
				bool flag5 = htList.ContainsKey((byte)7);
				if (flag5)
				{
					b2 = (byte)htList[(byte)7];
					switch (b2)
					{
					case 1:
					case 5:
					{
						object[] parObjs = new object[]
						{
							"Error_pk_System",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs);
						return;
					}
					case 2:
					{
						object[] parObjs2 = new object[]
						{
							"Error_pk_targetNum",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs2);
						return;
					}
					case 3:
					{
						object[] parObjs3 = new object[]
						{
							"Error_pk_SelfAvoid",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs3);
						return;
					}
					case 4:
					{
						object[] parObjs4 = new object[]
						{
							"Error_pk_targetAvoid",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs4);
						return;
					}
					case 6:
					{
						object[] parObjs5 = new object[]
						{
							"Error_pk_NoTimes",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs5);
						return;
					}
					case 7:
					{
						object[] parObjs6 = new object[]
						{
							"Error_MutiCopyInTeam",
							null,
							true
						};
						Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, parObjs6);
						return;
					}
					default:
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds one battle record and appends it to m_BattleRecord. Key 0 gives the direction, 2 the
	/// other player's name, 3 a flag and 4 the rank. Key 1 is read but not stored.
	/// </summary>
	public void PkMessage(Hashtable htList)
	{
		bool flag = htList == null;
		if (!flag)
		{
			byte b = (byte)htList[(byte)0];
			long num = (long)htList[(byte)1];
			string name = (string)htList[(byte)2];
			bool flag2 = (bool)htList[(byte)3];
			int num2 = (int)htList[(byte)4];
			PKInfo pKInfo = new PKInfo();
			// With direction 0 the hero is stored as bechallengePlayer, and the flag true means
			// win. With direction 1 the hero is the challengePlayer and the flag is inverted, so
			// true means lose. Any other direction still appends a record with default fields.
			bool flag3 = b == 0;
			if (flag3)
			{
				pKInfo.bechallengePlayer = Hero.MyHero.Name;
				pKInfo.challengePlayer = name;
				pKInfo.Rank = num2;
				pKInfo.result = (flag2 ? PkResult.win : PkResult.lose);
			}
			else
			{
				bool flag4 = b == 1;
				if (flag4)
				{
					pKInfo.bechallengePlayer = name;
					pKInfo.challengePlayer = Hero.MyHero.Name;
					pKInfo.Rank = num2;
					pKInfo.result = (flag2 ? PkResult.lose : PkResult.win);
				}
			}
			ArenaManager.MyArenaManager.m_BattleRecord.Add(pKInfo);
			Game.Instance.AddNewEvent(GameETypes.ArenaManager_Update, null);
		}
	}
	/// <summary>
	/// Returns what GetApkPublicKey returns.
	/// </summary>
	public string a9ng761jal0()
	{
		string result = this.GetApkPublicKey();
		return this.GetApkPublicKey();
	}
}
