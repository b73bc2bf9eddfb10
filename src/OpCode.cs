/// <summary>
/// Codes of NetLogic's requests. A Raise_ code is the event code raised to the server, taken from
/// the server event in Constants of the same name, or for a request without one a code of that set
/// that no case of GlobalTools.DoPhotonEvent handles, so a request relayed back to its sender is
/// ignored. Raise_Talk is the chat event itself (105), raised to everyone and shown by everyone.
/// The _CustomOpCode ones are operation codes for OpCustom, the matching E_OP_TYPE entries.
/// </summary>
public static class OpCode
{
    /// <summary>
    /// Each value is a byte const copied from Constants or E_OP_TYPE at compile time, so each must
    /// fit 0 to 255 or the build fails.
    /// </summary>
    public const byte Raise_GetDropItem = Constants.EV_GETITEM;
    public const byte Raise_Use_Item = Constants.EV_ITEMUSE;
    public const byte Raise_GetItemValueInfo = Constants.EV_ITEM_INFO;
    public const byte Raise_ByStoneChape = Constants.EV_SOULSTONECHANGE;
    public const byte Raise_Bystone_Combine = Constants.EV_SOULSTONECOMBINE;
    public const byte Raise_ZhuangbeiZhuling = Constants.EV_EQUIPFUWEN;
    public const byte Raise_Talk = Constants.EV_CHAT;
    public const byte Raise_LinkItem = Constants.EV_LINK_ITEMINFO;
    public const byte Raise_DropItem = Constants.EV_DROP_ASK;
    public const byte Raise_HongMingState = Constants.EV_HONGON;
    public const byte Raise_ChangeEquip = Constants.EV_CHEANGEEQUIP;
    public const byte Raise_AskOtherPeopleInfo = Constants.EV_OTHER_DATA;
    public const byte Raise_CopyUpdateStatus = Constants.EV_COPYSTATUS;
    public const byte Raise_CopyCleanOut = Constants.EV_COPYCLEANOUT;
    public const byte Raise_TaskSubmit = Constants.EV_MISSION;
    public const byte Raise_MatchSingUp = Constants.EV_MUTIMATCH_SingUp;
    public const byte Raise_MatchReady = Constants.EV_MUTIMATCH_Ready;
    public const byte Raise_MatchAskInto = Constants.EV_MUTIMATCH_AskInto;
    public const byte Raise_MatchCreateTeam = Constants.EV_MUTIMATCH_CREATE;
    public const byte Raise_MatchAccept = Constants.EV_MUTIMATCH_ACCECPT;
    public const byte Raise_MatchLeaveTeam = Constants.EV_MUTIMATCH_LEAVETEAM;
    public const byte Raise_MatchCancelSingUp = Constants.EV_MUTIMATCH_CANCELSINGUP;
    public const byte Raise_TeamLeader_Stop = Constants.EV_MUTIMATCH_LEADER_STOP;
    public const byte Raise_GetMatchMsg = Constants.EV_MUTIMATCH_GETINFO;
    public const byte Raise_Revive = Constants.EV_REVIVE;
    public const byte Raise_SaveSkill = Constants.EV_SAVESKILL;
    public const byte Raise_GetPKInfoEntry = Constants.EV_PK_GETALLINFO;
    public const byte Raise_PKStart = Constants.EV_PK_START;
    public const byte Raise_PKEnd = Constants.EV_PK_END;
    public const byte Raise_LoginInfo = Constants.EV_GETLOGININFO;
    public const byte Raise_UpdatePow = Constants.EV_POWER_UPDATE;
    public const byte Raise_TopList = Constants.EV_GETTOPLIST;
    public const byte Raise_KongBattle = Constants.EV_HOLEBATTLE;
    public const byte Raise_ShiLian = Constants.EV_SHILIAN;
    public const byte Raise_GamePoint = Constants.EV_GAMEPOINT;
    public const byte Raise_Gamble_Request = Constants.EV_GAMBLEINDEX;
    public const byte Raise_GetMsg = Constants.EV_MESSAGE;
    public const byte Raise_ClientOpenChest = Constants.EV_GETITEM_CHEST;
    public const byte Raise_RequestDynamicActive = Constants.EV_GetDynamicsActiveInfo;
    public const byte Raise_GetDynamixActionReward = Constants.EV_GetDynamicsActiveReward;
    public const byte Raise_EquipExtraAttr = Constants.EV_SaveEquipExtraAttr;
    /// <summary>
    /// One code serves every team step; the step is told apart by the NormalTeamEvent value sent
    /// with it, not by separate codes.
    /// </summary>
    public const byte Raise_NormalTeam = Constants.EV_NormalMutiCopy;
    /// <summary>
    /// This code has no Raise_ prefix, but it is taken from Constants like the codes around it.
    /// </summary>
    public const byte Actieve_Copy_Refresh = Constants.EV_ACTIVITY_UPDATECOPY;
    public const byte Raise_Actieve_Copy_data = Constants.EV_ACTIVITY_COPYINFO;
    public const byte Raise_GetActionData = Constants.EV_ActiveCountInfo;
    public const byte Raise_Wings = Constants.EV_WING_OPERATE;
    public const byte Raise_WorldCopy = Constants.EV_SERVER_WORLDCOPY;
    /// <summary>
    /// This name is spelled Rasie_, like Rasie_GoldChest and Rasie_PetData, so a search for the
    /// Raise_ prefix misses these codes.
    /// </summary>
    public const byte Rasie_ChallengePet = Constants.EV_CHALLENGE_MESSAGE;
    /// <summary>
    /// Although it is named Raise_, this code is taken from E_OP_TYPE, as the _CustomOpCode entries
    /// are, rather than from Constants.
    /// </summary>
    public const byte Raise_OtherDateInfo = (byte)E_OP_TYPE.GET_OTHER_ROLE_DATA_INFO;
    public const byte Raise_GetInformation = Constants.EV_Common_UI_Info;
    public const byte Rasie_GoldChest = Constants.EV_CHEST_GETINDEX;
    public const byte Rasie_PetData = Constants.EV_PETSKILLITEM;
    public const byte Raise_GetDayGameReward = Constants.EV_GET_EX_GAMEPOINT;
    public const byte Raise_GetTreasureReward = Constants.EV_GET_TREASURE_REWARD;
    public const byte Raise_RequestPubgPacket = Constants.EV_HOST_ENTER_SCENE;
    public const byte Raise_Achievement = Constants.EV_PER_UPDATE;
    /// <summary>
    /// This code also has no Raise_ prefix, but its value still comes from Constants.
    /// </summary>
    public const byte Material_Refresh_Material = Constants.EV_RefreshEquipReturn;
    /// <summary>
    /// The guild operation's parameters are keyed by OpCustomParamCode (1 to 14), OpGuildOpParam
    /// (15 and 16) and OpGuildCastle (17 to 20).
    /// </summary>
    public const byte Raise_Guild_CustomOpCode = (byte)E_OP_TYPE.GUILD;
    public const byte Raise_Angell_CustomOpCode = (byte)E_OP_TYPE.ANGELL_OPERATE;
    /// <summary>
    /// The skill resource operation carries an OpReourceParam sub-operation, 1 to 5, under
    /// OpParam.ResourceInfo_Type.
    /// </summary>
    public const byte Raise_SkillResource_CustomOpCode = (byte)E_OP_TYPE.ROLE_SKILL;
    public const byte Raise_SidekickCustomOpCode = (byte)E_OP_TYPE.ROLE_HELP;
    /// <summary>
    /// The _CustomOpCode values follow E_OP_TYPE, so renumbering that enum changes them, and two
    /// E_OP_TYPE entries with one number would give two names here the same code.
    /// </summary>
    public const byte Raise_ServerTime_CustomOpCode = (byte)E_OP_TYPE.SERVER_TIME;
}
