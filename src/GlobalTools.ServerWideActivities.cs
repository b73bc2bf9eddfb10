/*
 * Handles server replies for a group of miscellaneous operations, picking a branch by the
 * sub-operation byte in each Photon Hashtable payload. Each branch unboxes values stored under the
 * OtherOpCode or GemOpCode parameter keys, writes them into shared singleton managers such as
 * WorldBossManager, CopyManager, ExchangeManager, ArenaManager and MonthCardManager, and then
 * raises those managers' optional callbacks so their listeners can refresh. Some sub-types are
 * passed on unchanged to other GlobalTools handlers, including GetPkAwardReturn and ACS_Freetime
 * at the end of the file. Many branches end by calling onShaLou(false) after their state is
 * written. The casts are exact unboxing conversions, so each payload value must arrive boxed as
 * the type the code casts to, or an InvalidCastException is thrown.
 */
using System;
using UnityEngine;
using System.Collections;

using Object = System.Object;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;


public partial class GlobalTools
{
	//--------------------------------------------[全服活动]--------------------------------------------//
	void OtherMessageReturn (Hashtable htData)
	{
		// The sub-type must be boxed as a byte. The switch labels mix OtherOpCode and GemOpCode
		// constants with the literals 29 and 30, so they all share one set of byte values.
		byte btSubType = (byte)htData [OtherOpCode.SUB_OPERATE_TYPE];
		switch (btSubType) {
		case OtherOpCode.GET_DAILY_LEVEL_REWARD_RECORD:
			// The nested table is read as entries keyed by (byte)0 up to Count-1. Each entry holds
			// a name, an int value and a rank boxed as a byte. The list is cleared first, so
			// afterwards it holds only this reply's entries.
			Hashtable result1 = (Hashtable)htData [OtherOpCode.PARAMETER1];
			WorldBossManager.MyWorldBossManager.m_PlayerInfo.Clear ();
			for (int i = 0; i < result1.Count; i++) {
				Hashtable data = (Hashtable)result1 [(byte)i];
				string name = (string)data [(byte)0];
				int zhanli = (int)data [(byte)1];
				// Unboxed as byte and then widened to int. Unboxing straight to int would throw,
				// because the boxed type must match exactly.
				int rank = (byte)data [(byte)2];
				WorldBossPlayer tempPlayer = new WorldBossPlayer ();
				tempPlayer.m_Name = name;
				tempPlayer.m_nDamage = zhanli;
				tempPlayer.m_nRank = rank;
				WorldBossManager.MyWorldBossManager.m_PlayerInfo.Add (tempPlayer);
			}

			if (WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo != null) {
				WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo ();
			}

			break;
		case OtherOpCode.WORLD_BOSS_RANK_NAME_DAMAGE:
			Hashtable result = (Hashtable)htData [OtherOpCode.PARAMETER1];
			// PARAMETER2 to PARAMETER4 carry the caller's own damage and rank plus a role ID. They
			// are copied into the manager only when that ID equals the local hero's RoleID, so
			// ranking data meant for another role does not overwrite the local values.
			long damage = (long)htData [OtherOpCode.PARAMETER2];
			int rank1 = (int)htData [OtherOpCode.PARAMETER3];
			long userid = (long)htData [OtherOpCode.PARAMETER4];

			if (Hero.MyHero.myRoleData.RoleID == userid) {
				WorldBossManager.MyWorldBossManager.m_nMyDamage = (int)damage;
				WorldBossManager.MyWorldBossManager.m_nMyRank = rank1;
			}

			WorldBossManager.MyWorldBossManager.m_PlayerInfo.Clear ();
			for (int i = 0; i < result.Count; i++) {
				Hashtable data = (Hashtable)result [(byte)i];
				string name = (string)data [(byte)0];
				// In this branch the second field of each entry is boxed as a long, unlike the int
				// in the daily-level branch above, and is narrowed to int when stored.
				long zhanli = (long)data [(byte)1];
				int rank = (byte)data [(byte)2];

				WorldBossPlayer tempPlayer = new WorldBossPlayer ();
				tempPlayer.m_Name = name;
				tempPlayer.m_nDamage = (int)zhanli;
				tempPlayer.m_nRank = rank;
				WorldBossManager.MyWorldBossManager.m_PlayerInfo.Add (tempPlayer);
			}

			if (WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo != null) {
				WorldBossManager.MyWorldBossManager.onRefreshPlayerInfo ();
			}
			// Both callbacks fire in this order: list listeners first, then own-info listeners.
			if (WorldBossManager.MyWorldBossManager.onGetMyInfo != null) {
				WorldBossManager.MyWorldBossManager.onGetMyInfo ();
			}

			break;
		case OtherOpCode.WORLD_BOSS_RANK:
			int damage1 = (int)htData [OtherOpCode.PARAMETER1];
			int rank2 = (int)htData [OtherOpCode.PARAMETER2];
			WorldBossManager.MyWorldBossManager.m_nMyDamage = damage1;
			WorldBossManager.MyWorldBossManager.m_nMyRank = rank2;
			if (WorldBossManager.MyWorldBossManager.onGetMyInfo != null) {
				WorldBossManager.MyWorldBossManager.onGetMyInfo ();
			}
			break;
		// A null PARAMETER2 table leaves the stored FastName and FastTime unchanged. The floor is
		// still recorded before EnterCopy runs with the tower copy ID.
		case OtherOpCode.IS_ENTER_FININSH_SM_TOWER:
			byte floor = (byte)htData [OtherOpCode.PARAMETER1];
			Hashtable Hash = (Hashtable)htData [OtherOpCode.PARAMETER2];
			if (Hash != null) {
				string fastName = (string)Hash [(byte)0];
				int fastTime = (int)Hash [(byte)1];
				CopyManager.MyCopyManager.FastName = fastName;
				CopyManager.MyCopyManager.FastTime = fastTime;

			}
			CopyManager.MyCopyManager.m_nCurrentFloor = floor;
			CopyManager.MyCopyManager.EnterCopy (CopyManager.m_nSMTowerCopy, false);
			if (onShaLou != null) {
				onShaLou (false);
			}
			break;
		case OtherOpCode.CHALLENGE_SUCCESS:
			byte currentFloor = (byte)htData [OtherOpCode.PARAMETER1];
			Hashtable htInfo = (Hashtable)htData [OtherOpCode.PARAMETER2];

			// Any floor at or beyond m_nTotalFloor is dropped. With a total of 10, floor 10
			// returns at once, so m_nCurrentFloor is not updated and no refresh event is raised.
			if (currentFloor > CopyManager.MyCopyManager.m_nTotalFloor - 1) {
				return;
			}
			CopyManager.MyCopyManager.m_nCurrentFloor = currentFloor;
			if (htInfo != null) {
				string FastName = (string)htInfo [(byte)0];
				int FastTime = (int)htInfo [(byte)1];
				CopyManager.MyCopyManager.NextFastName = FastName;
				CopyManager.MyCopyManager.NextFastTime = FastTime;
			}
			// The flag is set and the refresh event raised only after the current floor and the
			// optional next-floor fastest record are stored, so handlers of the event see the
			// updated values.
			CopyManager.MyCopyManager.m_bCanEnterNextFloor = true;
			Game.Instance.AddNewEvent (GameETypes.Challenge_RefreshChallengeInfo, null);
                break;
		case OtherOpCode.GET_CHEST_AWARD_SUCCESS:
			int item = (int)htData [OtherOpCode.PARAMETER1];
			int damage2 = (int)htData [OtherOpCode.PARAMETER2];
			WorldBossManager.MyWorldBossManager.m_nMyLastRank = item;
			// Reward availability is false exactly when PARAMETER2 is -1. Every other value,
			// including 0, counts as available.
			WorldBossManager.MyWorldBossManager.m_bIsCanGetReward = (!(damage2 == -1));
			// When IsCheckBossAward is set, the reply only updates state: the UI callbacks are
			// skipped and the flag is cleared, so only one reply is handled quietly this way.
			if (HotchpotchManager.MyHotchpotchManager.IsCheckBossAward == false) {
				if (WorldBossManager.MyWorldBossManager.onOpenUI != null) {
					WorldBossManager.MyWorldBossManager.onOpenUI ();
				}
				if (onShaLou != null) {
					onShaLou (false);
				}
			} else {
				HotchpotchManager.MyHotchpotchManager.IsCheckBossAward = false;
			}
			break;
		case OtherOpCode.GET_CHEST_AWARD_FAIL:
			int error = (int)htData [OtherOpCode.PARAMETER1];
			WorldBossManager.MyWorldBossManager.m_bIsCanGetReward = (!(error == -1));
			if (WorldBossManager.MyWorldBossManager.onRefreshOutUI != null) {
				WorldBossManager.MyWorldBossManager.onRefreshOutUI ();
			}
			break;
		case OtherOpCode.GET_REWARD_INFO:
			byte floorGroupID = (byte)htData [OtherOpCode.PARAMETER1];
			int status = (int)htData [OtherOpCode.PARAMETER2];
			byte type = (byte)htData [OtherOpCode.PARAMETER3];
			// A status of -1 leaves the gift table untouched, but the two callbacks below still
			// run.
			if (status != -1) {
				// The tens digit selects the group and the units digit selects the slot, and each
				// slot has two gift entries. For example, 23 matches group 2 and slot 3, so type 0
				// writes index 6 and type 1 writes index 7. Any other type value writes nothing.
				if (floorGroupID / 10 == CopyManager.MyCopyManager.m_nCurrentGroup) {
					if (type == 0) {
						CopyManager.MyCopyManager.m_SMTGift [(floorGroupID % 10) * 2] = (GiftStatus)status;
					}
					if (type == 1) {
						CopyManager.MyCopyManager.m_SMTGift [(floorGroupID % 10) * 2 + 1] = (GiftStatus)status;
					}
				}
			}

			if (onShaLou != null) {
				onShaLou (false);
			}
			if (CopyManager.MyCopyManager.OnRefreshFloorInfo != null) {
				CopyManager.MyCopyManager.OnRefreshFloorInfo ();
			}
			break;
		case OtherOpCode.GET_LOGIN_GAMBLE_INIT:
			Hashtable chestInfo = (Hashtable)htData [OtherOpCode.PARAMETER1];
			if (chestInfo != null) {
				byte leftTime = (byte)chestInfo [(byte)0];
				int isOpenedChest = (int)chestInfo [(byte)1];
				// The award array must hold at least 9 IDs, because the loop below reads indexes 0
				// to 8.
				int[] chestAwardItem = (int[])chestInfo [(byte)2];
				int loginDays = (int)chestInfo [(byte)3];

				ExchangeManager.MyExchangeManager.m_nLoginGambleLeftTime = leftTime;
				ExchangeManager.MyExchangeManager.m_nOpenedChest = isOpenedChest;
				// Both fields start from the same bitmask. Only m_nOpenedChest is later forced to
				// 65535 when no time is left, a value whose low 16 bits are all set, so every one
				// of the 9 chest bits reads as opened.
				ExchangeManager.MyExchangeManager.m_nTodayGotChest = isOpenedChest;
				ExchangeManager.MyExchangeManager.m_nLoginContinueDays = loginDays;
				for (int i = 0; i < 9; i++) {
					ExchangeManager.MyExchangeManager.ItemInChest [i] = InvGameItem.createNewItem (chestAwardItem [i]);
				}
				if (leftTime == 0) {
					ExchangeManager.MyExchangeManager.m_nOpenedChest = 65535;
				}

				if (ExchangeManager.MyExchangeManager.onOpenLoginGambleFrame != null) {
					ExchangeManager.MyExchangeManager.onOpenLoginGambleFrame ();
				}
			}
			break;
		case OtherOpCode.GET_LOGIN_GAMBLE_REFRESH:
			int chestID = (int)htData [OtherOpCode.PARAMETER1];
			byte leftDay = (byte)htData [OtherOpCode.PARAMETER3];
			int isOpenedChest2 = (int)htData [OtherOpCode.PARAMETER2];
			// A negative chest ID stops processing after onShaLou(false). Nothing in
			// ExchangeManager changes.
			if (chestID < 0) {
				if (onShaLou != null) {
					onShaLou (false);
				}
				break;
			}
			ExchangeManager.MyExchangeManager.m_nLoginGambleLeftTime = leftDay;

			for (int i = 0; i < 9; i++) {
				// Compares the stored bitmask with the new one bit by bit and raises
				// onGotAwardItem for each chest whose bit changed. For example, going from 5
				// (binary 101) to 7 (binary 111) fires it for index 1 only. This must happen
				// before m_nOpenedChest is overwritten below.
				if ((((ExchangeManager.MyExchangeManager.m_nOpenedChest >> i) & 1) != ((isOpenedChest2 >> i) & 1)) && ExchangeManager.MyExchangeManager.onGotAwardItem != null) {
					ExchangeManager.MyExchangeManager.onGotAwardItem (i);
				}
			}

			ExchangeManager.MyExchangeManager.m_nOpenedChest = isOpenedChest2;
			ExchangeManager.MyExchangeManager.m_nTodayGotChest = isOpenedChest2;

			// When no days are left, all chests are marked opened and onGotAllAwardItem fires
			// after the per-chest callbacks.
			if (leftDay == 0) {
				if (leftDay == 0) {
					ExchangeManager.MyExchangeManager.m_nOpenedChest = 65535;
				}
				if (ExchangeManager.MyExchangeManager.onGotAllAwardItem != null) {
					ExchangeManager.MyExchangeManager.onGotAllAwardItem ();
				}
			}
			if (onShaLou != null) {
				onShaLou (false);
			}
			break;
		case OtherOpCode.GET_PUBLIC_DATA:
			PublicDataOperateReturn (htData);
			break;
		case OtherOpCode.GET_WING_FASTDEVELOP:
			int statu2 = (int)htData [OtherOpCode.PARAMETER1];
			EquipInherit (statu2);
			break;
		case OtherOpCode.CDKEY_GET_BASEINFO:
			AskKeyInfoReturn (htData);
			break;
		case OtherOpCode.CDKEY_USE_COMMONWARD:
			AskKeyGetWardReturn (htData);
			break;
		case OtherOpCode.CDKEY_USE_REWARDCODE:
			AskKeyUseKeyReturn (htData);
			break;
		case OtherOpCode.BIND_RENREN_AWARD_GET:
			UpdatePhoneAskKeyReturn (htData);
			break;
		case OtherOpCode.GET_APP_STOREPRODUCT:
			JiangLiUIReturn (htData);
			break;
		case OtherOpCode.GET_FREETIME_LEFTTIME:
			ACS_Freetime (htData);
			break;
		//展示领取符文祝福值面板
		case OtherOpCode.GET_RUNEWISH_OPEN:
			OpenFuwenUIReturn (htData);
			break;
		case OtherOpCode.GET_PK_AWARD:
			GetPkAwardReturn (htData);
			break;
		case OtherOpCode.NEW_ROLE_DATA_NULL:
			byte result2 = (byte)htData [OtherOpCode.PARAMETER1];
			switch (result2) {
			//success
			case 1:
				// Role-name reply: 1 stores the new name and raises the NAME attribute change, 2
				// and 3 show different messages, and any other result does nothing.
				string roleName = ((object)htData [OtherOpCode.PARAMETER2]).ToString ();
				Hero.MyHero.myRoleData.RoleName = roleName;
				Hero.onAttrDataChanged (Hero.E_ATTR_DATA.NAME);
				UIFontEffectManager.AddFontEffect ("ModilyPurposeSucceed");
                    break;
			//存在重名
			case 2:
				UIFontEffectManager.AddFontEffect ("RoleNickNameExist");  //存在重名的角色
				break;
			//非法字符
			case 3:
				UIFontEffectManager.AddFontEffect ("RoleNickNameIllegal");// 各种非法的字符
                    break;
			}
			break;
		case GemOpCode.WISH_TREE_TREE:
			// PARAMETER3 and PARAMETER5 are read only on success, and PARAMETER4 only for the
			// ten-step type, so a failed reply needs just the first two parameters.
			bool IsSucceed = (bool)htData [OtherOpCode.PARAMETER1];
			byte type2 = (byte)htData [OtherOpCode.PARAMETER2];
			if (IsSucceed) {
				int leftTime = (int)htData [OtherOpCode.PARAMETER3];
				int currentCurve = (int)htData [OtherOpCode.PARAMETER5];
				switch (type2) {
				case GemOpCode.WISH_TREE_TYPE_TENSTEP:
					int[] items = (int[])htData [OtherOpCode.PARAMETER4];
					WishingTreeFrame.MyWishingTreeFrame.onRefreshUITen (currentCurve, items);
					break;
				default:
					WishingTreeFrame.MyWishingTreeFrame.onRefreshUI (type2, leftTime, currentCurve);
					break;
				}
			} else {
				UIFontEffectManager.AddFontEffect ("WishingFailure");
			}

			if (Instance.onShaLou != null) {
				Instance.onShaLou (false);
			}
			break;
		case 29:
			// registerResult is unboxed but not used below.
			bool registerResult = (bool)htData [OtherOpCode.PARAMETER1];
			int registerStatus = (int)htData [OtherOpCode.PARAMETER2];
			byte gotGift = (byte)htData [OtherOpCode.PARAMETER3];
			DailyRegisterManager.MyManager.m_Status = registerStatus;
			DailyRegisterManager.MyManager.m_GotGift = gotGift;
			// When gotGift is 0 the index equals the status; otherwise it is one lower. For
			// example, status 3 with gotGift 1 gives RegisterIndex 2.
			if (gotGift == 0) {
				DailyRegisterManager.MyManager.RegisterIndex = registerStatus;
			} else {
				DailyRegisterManager.MyManager.RegisterIndex = registerStatus - 1;
			}
			if (DailyRegisterManager.MyManager.onOpenUI != null) {
				DailyRegisterManager.MyManager.onOpenUI ();
			}
			if (DailyRegisterManager.MyManager.onRefreshUI != null) {
				DailyRegisterManager.MyManager.onRefreshUI ();
			}
			if (onShaLou != null) {
				onShaLou (false);
			}
			break;
		case 30:
			int rewardStatus = (int)htData [OtherOpCode.PARAMETER3];
			// Only reward status 2 is applied. The per-copy reward slot is set only when the copy
			// ID is already in m_SingleCopyStatus, but the frame's button is updated whenever the
			// frame exists.
			if (rewardStatus == 2) {
				int singleCopyID = (int)htData [OtherOpCode.PARAMETER1];
				int rewardIndex = (int)htData [OtherOpCode.PARAMETER2];
				if (Hero.MyHero.myRoleData.m_SingleCopyStatus.ContainsKey (singleCopyID)) {
					Hero.MyHero.myRoleData.m_SingleCopyStatus [singleCopyID].m_nRewardStatus [rewardIndex] = 2;
				}
				if (UINewFuBenFrame.my != null) {
					UINewFuBenFrame.my.SetGetBtnStatus (singleCopyID, rewardStatus);
				}
			} else {
				UIFontEffectManager.AddFontEffect ("NotGetClearanceReward");
			}
			break;
		case OtherOpCode.ENTER_SINGLE_COPY:
			bool result3 = (bool)htData [OtherOpCode.PARAMETER1];
			int data2 = (int)htData [OtherOpCode.PARAMETER2];
			// On failure, only reason 4 produces a message and other reasons are silent. On
			// success, PARAMETER2 is formatted as the single argument of the success message.
			if (result3 == false) {
				int reason = (int)htData [OtherOpCode.PARAMETER3];
				switch (reason) {
				case 4:
					UIFontEffectManager.AddFontEffect ("NotEnoughDimand");
					break;
				}

			} else if (result3 == true) {
				string[] data3 = new string[1];
				data3 [0] = data2.ToString ();
				UIFontEffectManager.AddFontEffect ("ConvertSuccess", data3);
			}

			break;
		case GemOpCode.SINGLE_COPY_CHN:
			bool result4 = (bool)htData [OtherOpCode.PARAMETER1];
			int left = (int)htData [OtherOpCode.PARAMETER2];
			int iscanobtain = (int)htData [OtherOpCode.PARAMETER3];
			// For the DAY_MONTH card type only isbuycard is updated, even when result4 is false,
			// and left and iscanobtain are ignored. For other card types the counts are stored and
			// the callback fires only when result4 is true.
			if (MonthCardManager.Instance.MonthType == com.ellerix.emp.enums.CardType.DAY_MONTH) {
				MonthCardManager.Instance.isbuycard = result4;
				if (MonthCardManager.Instance.OnOpenMonthCards != null) {
					MonthCardManager.Instance.OnOpenMonthCards ();
				}
			} else if (result4) {
				MonthCardManager.Instance.leftcards = left;
				// Only the value 1 means obtainable.
				MonthCardManager.Instance.iscanobtaincards = (iscanobtain == 1 ? true : false);
				if (MonthCardManager.Instance.OnOpenMonthCards != null) {
					MonthCardManager.Instance.OnOpenMonthCards ();
				}
			}
			break;
		case OtherOpCode.GET_SERVER_TIME:
			GetServerTimeReturn (htData);
			break;
		case OtherOpCode.END_BATTLE_ARENA:
			byte protocoltypde = (byte)htData [OtherOpCode.PARAMETER1];
			int addscore = (int)htData [OtherOpCode.PARAMETER2];
			bool win = (bool)htData [OtherOpCode.PARAMETER3];
			// The score from PARAMETER2 is stored before onEndBattle runs, so handlers already see
			// it. The win flag maps to PkResult.WIN or PkResult.LOST.
			ArenaManager.MyArenaManager.CastleScore = addscore;
			if (ArenaManager.MyArenaManager.onEndBattle != null) {
				ArenaManager.MyArenaManager.onEndBattle (win ? PkResult.WIN : PkResult.LOST);
			}
			break;
		case OtherOpCode.GET_CONVERT_RICE_BACK:
			bool result5 = (bool)htData [OtherOpCode.PARAMETER1];
			int riceDumpling =  (int)htData [OtherOpCode.PARAMETER2];
			if (result5 && MakeRiceDumplingFrame.Instance != null) {
				MakeRiceDumplingFrame.Instance.RefreshBagPack ();
			}
			break;
		case OtherOpCode.GET_CONVERT_CHARACTOR_BACK:
			bool result6 = (bool)htData [OtherOpCode.PARAMETER1];
			int charactorCount =  (int)htData [OtherOpCode.PARAMETER2];
			if (result6 && WordExchangeFrame.Instance != null) {
				WordExchangeFrame.Instance.RfreshExchange ();
			}
			break;
		case OtherOpCode.GET_WEAPON_ORDER:
                
			byte wingType = (byte)htData [OtherOpCode.PARAMETER1];
			int broswState = (int)htData [OtherOpCode.PARAMETER2];

			// Type 1 also reports the outcome through onWingReturn (true for 5, false for 6); type
			// 2 does not. Status values other than 5 and 6, and other types, do nothing.
			if (wingType == 1) {
				if (broswState == 5) {
					if (SocketGemManager.MySocketGemManager.onUnEquipItem != null) {
						SocketGemManager.MySocketGemManager.onUnEquipItem ();
					}
					if (WingManager.MyWingManager.onWingReturn != null) {
						WingManager.MyWingManager.onWingReturn (true);
					}
					UIFontEffectManager.AddFontEffect ("JewelryStrengthSuccess");
				}
				if (broswState == 6) {
					if (SocketGemManager.MySocketGemManager.onUnEquipItem != null) {
						SocketGemManager.MySocketGemManager.onUnEquipItem ();
					}
					if (WingManager.MyWingManager.onWingReturn != null) {
						WingManager.MyWingManager.onWingReturn (false);
					}
					UIFontEffectManager.AddFontEffect ("JewelryStrengthFaild");
				}

			} else if (wingType == 2) {

				if (broswState == 5) {    //success
					UIFontEffectManager.AddFontEffect ("LOrderSuccess");
					if (SocketGemManager.MySocketGemManager.onUnEquipItem != null) {
						SocketGemManager.MySocketGemManager.onUnEquipItem ();
					}
				}
				if (broswState == 6) { //failed
					UIFontEffectManager.AddFontEffect ("LOrderFaild");
					if (SocketGemManager.MySocketGemManager.onUnEquipItem != null) {
						SocketGemManager.MySocketGemManager.onUnEquipItem ();
					}
				}
			}
			break;
		case OtherOpCode.OPERATE_SKILL:
			byte protocolType = (byte)htData [OtherOpCode.PARAMETER1];
			byte s_type = (byte)htData [OtherOpCode.PARAMETER2];
			Hashtable parameter = (Hashtable)htData [OtherOpCode.PARAMETER3];
			SkillManager.MySkill.SkillOperateReturn (protocolType, s_type, parameter);
			break;
		case OtherOpCode.GET_TRESURE__EXCHANGEGOODS:
			int statu4 = (int)htData [OtherOpCode.PARAMETER1];
			int daojuid = (int)htData [OtherOpCode.PARAMETER2];
			// Status 1 clears sucess and status 2 sets it along with the item ID. Any other value
			// leaves both unchanged, yet RefreshUI still runs.
			if (statu4 == 1) {  //领取失败
				ChestManager.MyChestManager.sucess = false;
			} else if (statu4 == 2) {
				ChestManager.MyChestManager.sucess = true;
				ChestManager.MyChestManager.getDaoJuID = daojuid;
			}
			if (OrnamentsBoxFrame.instance != null) {
				OrnamentsBoxFrame.instance.RefreshUI ();
			}
			break;
		case OtherOpCode.GET_FACEBOOK_FAN_STATU:
			byte back = (byte)htData [OtherOpCode.PARAMETER1];
			// Values other than 0 and 1 leave _hasbindfacebook as it was.
			if (back == 1) {   //已绑定
				Game.Instance._hasbindfacebook =  1;
			} else if (back == 0) { //未绑定
				Game.Instance._hasbindfacebook =  0;
			}
			break;

		case GemOpCode.GET_BACK_STAMINA_SUCCESS :
			Debug.Log("Get stamina come back ===============================");
			byte bFlagLijn_GetSta = (byte)htData [OtherOpCode.PARAMETER1];
			if (bFlagLijn_GetSta == 1) {
                              
				Debug.Log("success get  facebook Stamina reward");
					
				// The count is read once before the loop. Each pending request ID is deleted only
				// when the flag equals 1.
				int requestListDelCount = NorthernAmericaFriendInviteFrame.s_RequestListToDel.Count;
				Debug.Log("requestListDelCount ========= " + requestListDelCount);
				
				if (requestListDelCount > 0) {
					for (int i = 0; i < requestListDelCount; i++) {
						string requestId = NorthernAmericaFriendInviteFrame.s_RequestListToDel [i].RequestId;
						Debug.Log("Deleting request ===========================" + requestId);
						SelvaNexSample.FacebookDeleteRequestByRequestId (requestId);
					}
				}
                              
					
			}

                              
			if (onShaLou != null) {
				onShaLou (false);
			}

			// These resets run whatever the flag is, so a failed reply still ends the accepting
			// state and refreshes the frame.
			UINorthernAmericaFriendInviteElement.IsAccepting = false;
                          
			if ( NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI != null ) {
				NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI ();
			}
			break;

		case GemOpCode.FRIENDS_ONLINE_TIME_RETURN :
			//============================FACEBOOK 查看是否该发送礼物============================//
			string idsString = (string)htData [OtherOpCode.PARAMETER1];

			Debug.Log("Facebook_GetFacebookID======================" + idsString);

			// A null or empty string returns from the whole method, which here acts like break
			// because nothing follows the switch.
			if (string.IsNullOrEmpty(idsString)) {
				return;
			}

			// Empty pieces are dropped, so "a;;b;" adds just "a" and "b".
			string[] ids = idsString.Split(new string[]{";"},StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < ids.Length; i++) {
				NorthernAmericaFriendInviteFrame.alreadySentGiftFaceBookIDList.Add(ids[i]);
			}
                          
			//============================FACEBOOK 查看是否该发送礼物============================//
			break;

		case OtherOpCode.GUIDE_UI :
			// Both values are unboxed as bytes. Only type 0 is handled, and the ID is cast back to
			// byte for OnRefreshGuidUI.
			int guideUI_type = (byte)htData [OtherOpCode.PARAMETER1];
			int guideUI_id = (byte)htData [OtherOpCode.PARAMETER2];
                              
			if (guideUI_type == 0) {
				//type为0 代表是晶核界面
                                  
				if (GuidUIManager.MyGuidUIManager.OnOpenGuidUI != null) {
					GuidUIManager.MyGuidUIManager.OnOpenGuidUI ();
				}
				if ( GuidUIManager.MyGuidUIManager.OnRefreshGuidUI != null ) {
					GuidUIManager.MyGuidUIManager.OnRefreshGuidUI ((byte)guideUI_id);
				}
                                  
			}
			break;

		}
	}

	/// <summary>
	/// Stores the PK points on the hero and the reward status in ArenaManager, then raises
	/// onUpdateMyHeroInfo and onShaLou(false). The bool in PARAMETER1 is read but does not affect
	/// the result.
	/// </summary>
	private void GetPkAwardReturn (Hashtable htData)
	{
		bool statu = (bool)htData [OtherOpCode.PARAMETER1];
		int pkPoints = (int)htData [OtherOpCode.PARAMETER2];
		int pkRewardStatus = (int)htData [OtherOpCode.PARAMETER3];
		Hero.MyHero.ArenaPoint = pkPoints;
		ArenaManager.MyArenaManager.m_nGotPKReward = pkRewardStatus;
		if (ArenaManager.MyArenaManager.onUpdateMyHeroInfo != null) {
			ArenaManager.MyArenaManager.onUpdateMyHeroInfo ();
		}
		if (onShaLou != null) {
			onShaLou (false);
		}
	}

	/// <summary>
	/// Copies the int in PARAMETER1 to SoulManager.GemLeftTime without raising any callback.
	/// </summary>
	private void ACS_Freetime (Hashtable htData)
	{
		int gemLeftTime = (int)htData [OtherOpCode.PARAMETER1];
		SoulManager.MySoulManager.GemLeftTime = gemLeftTime;
	}
	//--------------------------------------------[全服活动]--------------------------------------------//

}
