/*
 * Component for a world NPC: it registers with NpcManager on Start, builds its store pages from
 * NpcStore rows, and assembles the options shown in the NPC dialog frame. Speak rebuilds four
 * parallel lists (labels, icons, status icons, callbacks) in a fixed order: mission hand-in,
 * static then dynamic function entries, the two stores and the TorchHotch entry, and passes them
 * to NpcFrame once the frame is shown. Option callbacks chain: finishing a mission may play a
 * story first, a successful completion accepts the now-current mission, runs the hero toward it
 * and may enter a copy. It also maps its camp to a layer and AI state and switches mission marker
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Npc : AnimateMsgAccepter {
    public int npcId;
    public NpcCamp npcCamp;
    public FuncContent[] m_FuncList;
    public string m_StoreIcon;
    public string m_TorchHotchName;
    public string m_TorchHotchIcon;
    public string m_OrangeStoreIcon;
    public string iconHead;
    public string[] talkList;
    public GameObject missionGray;
    public GameObject missionYellow;

    private PlayerAnimation m_Animation;
    private playerautopath autopath;
    /// <summary>
    /// Entries added at runtime through AddContent; they are resolved after m_FuncList, so they
    /// appear below the static entries.
    /// </summary>
    private List<FuncContent> m_DynamicFuncList = new List<FuncContent>();
    private MonsterAI m_Ai;

    [HideInInspector]
    public Dictionary<int, List<SellItem>> SellList = new Dictionary<int, List<SellItem>>();
    public string m_StoreName = "StoreOpen";
    [HideInInspector]
    public Dictionary<int, List<SellItem>> OrangeSellList = new Dictionary<int, List<SellItem>>();
    public string m_OrangeStoreName = "OrangeStoreOpen";
    public bool isVisible = true;

    public delegate void StoryEnd(int endId, object[] args);

    public override bool AutoRoadReq {
        get { return false; }
    }

    private playerautopath Autopath {
        get {
            if (autopath == null && Hero.MyHero.heroObj != null) {
                autopath = Hero.MyHero.heroObj.GetComponent<playerautopath>();
            }
            return autopath;
        }
    }

    void Start() {
        m_Animation = this.GetComponent<PlayerAnimation>();
        if (m_Animation != null)
            m_Animation.AniPlay();
        // Fetched before setCamp, which enables or disables it; without a MonsterAI the camp only
        // changes the layer.
        m_Ai = this.GetComponent<MonsterAI>();
        // Registering before LoadDynamicContent means the manager's dynamic copy fields are read
        // after this NPC's marker has been set.
        NpcManager.Instance().register(npcId, this);
        setCamp(npcCamp);

        LoadSellItem();
        LoadDynamicContent();
    }

    void Update() {
        // Retries the store load while both lists are empty and the NPC appears in SellNpcList,
        // which covers NpcStore loading after Start; once rows for this NPC fill a list the check
        // stops passing.
        if (SellList.Count == 0 && OrangeSellList.Count == 0 && NpcManager.Instance().SellNpcList != null && NpcManager.Instance().SellNpcList.Contains(npcId)) {
            LoadSellItem();
        }
    }

    /// <summary>
    /// Kept between calls, so updateNpcContent(false) shows the previous talk line again.
    /// </summary>
    private string npcDialog = string.Empty;
    private string statusIcon = "npc_status1";
    private string finishFailTitle = "finish_fail";

    public override void Speak() {
        updateNpcContent(true);
    }


    private void OnupdateNpcContentCallBack() {
        NpcFrame npcFrame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_NPC_FRAME) as NpcFrame;
        // The lists are copied to arrays only when the frame callback runs, so they reflect the
        // latest updateContentsList.
        npcFrame.SetNpcContent(iconHead, npcDialog, iconList.ToArray(), contentList.ToArray(), statusList.ToArray(), callBacks.ToArray(), string.Empty);
    }

    public void updateNpcContent(bool isChangeTalk) {
        updateContentsList();
        if (isChangeTalk) {
            npcDialog = randomNpcTalk();
        }
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NPC_FRAME, OnupdateNpcContentCallBack, false);
    }

    /// <summary>
    /// Parallel lists: index i of each describes one dialog option, so every branch must add to all
    /// four or the options shift out of line.
    /// </summary>
    List<string> iconList = new List<string>();
    List<string> contentList = new List<string>();
    List<string> statusList = new List<string>();
    List<NpcFrame.NpcCallBack> callBacks = new List<NpcFrame.NpcCallBack>();

    private void updateContentsList() {
        iconList.Clear();
        contentList.Clear();
        statusList.Clear();
        callBacks.Clear();
        int missionId = Hero.MyHero.myRoleData.getCurrMission();
        MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(missionId);
        MissionData mission;
        // The hand-in option appears only when the current mission names this NPC, the hero holds
        // it and its status is 1; with nStoryFinish above 0 a click plays that story before
        // finishing.
        if (missionInfo != null && missionInfo.nNpcId == npcId && Hero.MyHero.myRoleData.FindMissionByID(missionId, out mission) && mission.nStatus == 1) {
            contentList.Add(missionInfo.sName);
            iconList.Add(missionInfo.sIcon);
            statusList.Add(statusIcon);
            if (missionInfo.nStoryFinish > 0) {
                NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
                cb.callBack = OnFinishStoryBegin;
                cb.args = new object[] { missionInfo.nStoryFinish };
                callBacks.Add(cb);
            } else {
                NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
                cb.callBack = OnMissionFinish;
                cb.args = null;
                callBacks.Add(cb);
            }

        }

        foreach (FuncContent funcs in m_FuncList) {
            ResolveContent(funcs);
        }

        foreach (FuncContent funcs in m_DynamicFuncList) {
            ResolveContent(funcs);
        }

        // Store options appear when any page was loaded by LoadSellItem.
        if (SellList.Count > 0) {
            contentList.Add(m_StoreName);
            iconList.Add(m_StoreIcon);
            statusList.Add(string.Empty);
            NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
            cb.callBack = OnStoreOpen;
            cb.args = null;
            callBacks.Add(cb);
        }

        if (OrangeSellList.Count > 0) {
            contentList.Add(m_OrangeStoreName);
            iconList.Add(m_OrangeStoreIcon);
            statusList.Add(string.Empty);
            NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
            cb.callBack = OnOrangeStoreOpen;
            cb.args = null;
            callBacks.Add(cb);
        }

        if (!string.IsNullOrEmpty(m_TorchHotchName)) {
            contentList.Add(m_TorchHotchName);
            iconList.Add(m_TorchHotchIcon);
            statusList.Add(string.Empty);
            NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
            cb.callBack = OnTorchHotchOpen;
            cb.args = null;
            callBacks.Add(cb);
        }
    }

    private void ResolveContent(FuncContent funcs) {
        // Entries with a mission id of 0 or more stay hidden until currMission reaches it; for
        // example id 5 is hidden at currMission 3 and shown at 5, while negative ids always show.
        if (funcs.mMissionId >= 0 && funcs.mMissionId > Hero.MyHero.myRoleData.currMission) {
            return;
        }
        switch (funcs.m_FuncType) {
            case FuncUI.FuncUI_CommonUI: {
                    contentList.Add(funcs.m_FuncName);
                    iconList.Add(funcs.m_IconName);
                    statusList.Add(string.Empty);
                    NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
                    cb.callBack = OnCommonUIOpen;
                    // Frame ids are boxed into the object array for OnCommonUIOpen to unbox and
                    // cast back.
                    object[] o = new object[funcs.m_FuncIDs.Length];
                    for (int i = 0; i < funcs.m_FuncIDs.Length; ++i) {
                        o[i] = funcs.m_FuncIDs[i];
                    }
                    cb.args = o;
                    callBacks.Add(cb);
                }
                break;
            case FuncUI.FuncUI_EnterCopy: {
                    MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(Hero.MyHero.myRoleData.getCurrMission());
                    // Offered only when the current mission's HasDynamicContent is true for this
                    // NPC's id; nParam0 travels to OnEnterCopy as the copy id.
                    if (missionInfo != null && missionInfo.HasDynamicContent(npcId)) {
                        contentList.Add(funcs.m_FuncName);
                        iconList.Add(funcs.m_IconName);
                        statusList.Add(string.Empty);
                        NpcFrame.NpcCallBack cb = new NpcFrame.NpcCallBack();
                        cb.callBack = OnEnterCopy;
                        cb.args = new object[] { missionInfo.nParam0 };
                        callBacks.Add(cb);
                    }
                }
                break;
        }
    }

    private void LoadDynamicContent() {
        // Checked once at Start against the manager's fields; the entry is added only if the copy
        // id exists in CopyConfig, and it has no icon.
        if (NpcManager.Instance().CurrDynamCopyNpc == this.npcId) {
            int copyId = NpcManager.Instance().CurrDynamCopyId;
            if (CopyConfig.dic.ContainsKey(copyId)) {
                CopyConfig config = CopyConfig.dic[copyId];
                AddContent(config.m_CopyNameKey, FuncUI.FuncUI_EnterCopy, string.Empty);
            }
        }
    }

    public void AddContent(string name, FuncUI funcType, string iconName) {
        FuncContent m_FuncContent = new FuncContent();
        m_FuncContent.m_FuncName = name;
        m_FuncContent.m_FuncType = funcType;
        m_FuncContent.m_IconName = iconName;

        // Removing before appending relies on how FuncContent compares in List.Remove, the same
        // comparison RemoveContent uses with only a name set.
        m_DynamicFuncList.Remove(m_FuncContent);
        m_DynamicFuncList.Add(m_FuncContent);
    }

    public void RemoveContent(string name) {
        FuncContent m_FuncContent = new FuncContent();
        m_FuncContent.m_FuncName = name;

        m_DynamicFuncList.Remove(m_FuncContent);
    }

    public void ClearContent() {
        m_DynamicFuncList.Clear();
    }

    public bool DoTriggerMission(int missionId) {
        MissionInfo missionInfo = MissionInfoTable.GetMissionInfo(missionId);
        // Returns false unless the mission names this NPC; then it activates only missions the
        // hero holds with small type 3 and status 0, reporting true.
        if (missionInfo == null || missionInfo.nNpcId != this.npcId) {
            return false;
        }

        MissionData mission = null;
        if (Hero.MyHero.myRoleData.FindMissionByID(missionId, out mission)) {
            if (missionInfo.nSmallType == 3 && mission.nStatus == 0) {
                MissionLogic_Agent.instance.MissionActive(missionId, ActiveSource.Source_Npc);
                return true;
            }
        }
        return false;
    }

    private void OnFinishStoryBegin(object[] args) {
        // Re-checks MayFinish before the story, so a failing condition shows its message instead
        // of playing the story.
        if (args.Length < 1) {
            return;
        }
        int missionId = Hero.MyHero.myRoleData.getCurrMission();
        ConditionMission failCondition = new ConditionMission();
        bool ret = MissionLogic_Agent.instance.MayFinish(missionId, ref failCondition);
        if (!ret) {
            string key = null;
            string[] replaceText = null;
            updateFailMsg(failCondition, ref key, ref replaceText);
            return;
        }
        // args[0] is the boxed story id stored by updateContentsList.
        int storyId = (int)args[0];
        UIStoryManager.StartStory(storyId, OnFinishStoryEnd);
    }

    private void OnFinishStoryEnd(int id, object[] args) {
        // Story end ignores its id and arguments and goes straight to completion.
        OnMissionFinish(null);
    }

    private void OnMissionFinish(object[] args) {
        // All frames are hidden before the completion attempt.
        CommonUIManager.Instance.HideAll(false);
        int missionId = Hero.MyHero.myRoleData.getCurrMission();
        ConditionMission failCondition = new ConditionMission();
        bool ret = MissionLogic_Agent.instance.MayFinish(missionId, ref failCondition);

        if (!ret) {
            string key = null;
            string[] replaceText = null;
            updateFailMsg(failCondition, ref key, ref replaceText);
            return;
        }
        // OnMissionAccept reads getCurrMission anew, so it acts on whatever mission the role data
        // reports as current after completion.
        if (MissionLogic_Agent.instance.MissionComplete(missionId)) {
            OnMissionAccept(null);
        }
    }

    private void OnMissionAccept(object[] args) {
        int id = Hero.MyHero.myRoleData.getCurrMission();
        // A result of 0 or more counts as accepted; the hero is run only if MissionPlane yields a
        // target and CheckNeedAutoTarget agrees.
        if (MissionLogic_Agent.instance.MissionAccept(id) >= 0) {
            Vector3 Target = new Vector3();
            GameObject goTarget = null;
            if (MissionPlane.Instance.MissionAutoPath(ref Target, ref goTarget)) {
                if (Autopath.CheckNeedAutoTarget(Target)) {
                    Autopath.RunToTarget(Target, goTarget);
                }
            }
            MissionInfo nextMissionInfo = MissionInfoTable.GetMissionInfo(id);
            // After accepting, the copy is entered when the mission has dynamic content and
            // nParam0 names a known CopyConfig entry.
            if (nextMissionInfo.HasDynamicContent(-1) && CopyConfig.dic.ContainsKey(nextMissionInfo.nParam0)) {
                CopyManager.MyCopyManager.EnterCopy(nextMissionInfo.nParam0, true);
            }
        }
    }

    //点击动态副本
    private void OnEnterCopy(object[] args) {
        if (args.Length > 0) {
            int id = (int)args[0];
            // Only positive copy ids are entered.
            if (id > 0) {
                CopyManager.MyCopyManager.EnterCopy(id, true);
            }
        }
    }

    private void OnStoreOpenCallBack() {
        StoreFrame panel = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_STORE_FRAME) as StoreFrame;
        if (panel != null)
            panel.UpdateItems(SellList[0], StoreFrame.STORE_TYPE.MY_LEVEL, npcId);
    }


    //商店
    private void OnStoreOpen(object[] args) {
        // The package frame is opened alongside the store.
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_STORE_FRAME, OnStoreOpenCallBack, false);
    }

    private void OnTreasureAmazStoreOpenCallBack() {
        TreasureAmazStoreFrame TreasureAmazStore = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TREASUREAMAZSTORE_FRAME) as TreasureAmazStoreFrame;
        if (TreasureAmazStore != null)
            TreasureAmazStore.UpdateItemShow(npcId);
    }

    //一些普通的UI一打开么就可以。
    private void OnCommonUIOpen(object[] args) {

        if (args.Length < 1) {
            return;
        }

        foreach (object obj in args) {
            // Each argument is unboxed to int and cast to a frame id, so one option can open
            // several frames; the angel shop opens only when its level check passes and then
            // requests its data.
            ID_FRAME id = (ID_FRAME)((int)obj);

            if (id == ID_FRAME.ID_ANGELLSHOP_FRAME) {
                // 看看是否达到开启等级
                if (AngellShopManager.Instance.CheckOpenFrameLvLimit() == true)
                    CommonUIManager.Instance.ShowUI(id, this.OnAngellShopOpenRequest, false);
            } else if (id == ID_FRAME.ID_TREASUREAMAZSTORE_FRAME) {
                CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TREASUREAMAZSTORE_FRAME, OnTreasureAmazStoreOpenCallBack, false);
            } else {
                CommonUIManager.Instance.ShowUI(id, null, false);
            }
        }
    }

    private void OnAngellShopOpenRequest() {
        ArChangeManager.Instance.ApplyOpenAngellShopUI();
    }

    private void OnSplitOpen(object[] args) {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_FRAME, null, false);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SPLIT_BAG_FRAME, null, false);
    }

    private void OnOrangeStoreOpenCallBack() {
        OrangeStoreFrame panel = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_ORANGLE_STORE_FRAME) as OrangeStoreFrame;
        if (panel != null)
            panel.UpdateItems(OrangeSellList[0], OrangeStoreFrame.STORE_TYPE.ALL_LEVEL, npcId);
    }

    private void OnTorchHotchOpen(object[] args) {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_TORTCHHOTCH_FRAME, OnTorchHotchOpenCallBack, false);
    }

    private void OnTorchHotchOpenCallBack() {
        // The TorchHotch frame receives parameter 2 once shown.
        CommonUIManager.Instance.GetFrame(ID_FRAME.ID_TORTCHHOTCH_FRAME).SetParam(2);
    }

    //砖石商城
    private void OnOrangeStoreOpen(object[] args) {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_PACKAGE_FRAME, null, false);
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ORANGLE_STORE_FRAME, OnOrangeStoreOpenCallBack, false);
    }

    // 接受任务报错时，转换报错信息
    private void updateFailMsg(ConditionMission failCondition, ref string key, ref string[] replaceText) {
        // Only target 1 produces output: it raises a font-effect event carrying the key
        // "fail_level", the required value as replacement text and true; any other target shows
        // nothing.
        switch (failCondition.nTarget) {
            case 1:
                key = "fail_level";
                replaceText = new string[] { failCondition.nValue.ToString() };
                object[] objects = new object[3] { key, replaceText, true };
        	    Game.Instance.AddNewEvent(GameETypes.UI_ONFONTEFFECT, objects);
                break;
            case 2:
                break;
            default:
                break;
        }

    }

    public string randomNpcTalk() {
        if (talkList.Length <= 0) { return string.Empty; }

        // Random.Range with int bounds excludes the maximum, so three lines give an index of 0, 1
        // or 2.
        return talkList[UnityEngine.Random.Range(0, talkList.Length)];
    }

    private void setVisible(bool v) {
        // GetComponentsInChildren without arguments skips inactive children, so only renderers on
        // active objects are toggled.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            r.enabled = v;
        }
        this.isVisible = v;
    }

    public void setCamp(NpcCamp camp) {
        // Camp_Npc and unknown camps disable the AI; Camp_Monster, Camp_Player, Camp_MoveNpc and
        // Camp_CantClick enable it, each with its own layer.
        switch (camp) {
            case NpcCamp.Camp_Npc:
                SetLayer(20, "UICode");
                if (m_Ai != null) {
                    m_Ai.enabled = false;
                }
                break;
            case NpcCamp.Camp_Monster:
                SetLayer(9, "Enemy");
                if (m_Ai != null) {
                    m_Ai.enabled = true;
                }
                break;
            case NpcCamp.Camp_Player:
                SetLayer(8, "Npc");
                if (m_Ai != null) {
                    m_Ai.enabled = true;
                }
                break;
            case NpcCamp.Camp_MoveNpc:
                SetLayer(20, "Npc");
                if (m_Ai != null) {
                    m_Ai.enabled = true;
                }
                break;
            case NpcCamp.Camp_CantClick:
                SetLayer(0, "Npc");
                if (m_Ai != null) {
                    m_Ai.enabled = true;
                }
                break;
            default:
                SetLayer(20, "UICode");
                if (m_Ai != null) {
                    m_Ai.enabled = false;
                }
                break;
        }
    }

    public void SetMissionState(int nState) {
        // 0 = none
        // 1 = 手势，可完成
        // 2 = 问号，未完成
        if (missionGray != null && missionYellow != null) {
            if (nState == 1) {
                missionGray.SetActive(false);
                missionYellow.SetActive(true);
            } else if (nState == 2) {
                missionGray.SetActive(true);
                missionYellow.SetActive(false);
            } else if (nState == 0) {
                // 所有任务都完成了
                missionGray.SetActive(false);
                missionYellow.SetActive(false);
            }
        }
    }

    
    // 跟踪目标
    public void SetFollowTarget(Transform transform) {
        if (transform != null) {
            // A null transform is ignored; otherwise this expects a MonsterAI on the same object.
            m_Ai.FollowTarget(transform);        
        }
    }

    // 切换idle状态下面的动作
    public void RandomIdleAction() {
        if (m_Animation != null) {
            m_Animation.RandomIdleAction();
        }
    }

    public void LoadSellItem() { 
        // Scans every NpcStore row and uses only the first CostNum; rows with cost type 5 go to
        // OrangeSellList and all others to SellList, grouped by PageId, so a page 0 row of cost
        // type 1 and one of cost type 5 give one item in each list's page 0.
        foreach (int index in NpcStore.dic.Keys) {
            if (NpcStore.dic[index].NPCID == npcId) {
                NpcStore ns = NpcStore.dic[index];
                SellItem si = new SellItem();
                si.CostType = ns.CostType;
                si.ItemCost = ns.CostNum[0];
                si.ItemID = ns.ItemId;

                if (si.CostType == 5) {
                    if (OrangeSellList.ContainsKey(ns.PageId)) {
                        // A page present with a null list gets a fresh list before the item is
                        // added.
                        if (OrangeSellList[ns.PageId] == null) {
                            OrangeSellList[ns.PageId] = new List<SellItem>();
                        }
                        OrangeSellList[ns.PageId].Add(si);
                    } else {
                        OrangeSellList.Add(ns.PageId, new List<SellItem>());
                        OrangeSellList[ns.PageId].Add(si);
                    }
                } else {
                    if (SellList.ContainsKey(ns.PageId)) {
                        if (SellList[ns.PageId] == null) {
                            SellList[ns.PageId] = new List<SellItem>();
                        }
                        SellList[ns.PageId].Add(si);
                    } else {
                        SellList.Add(ns.PageId, new List<SellItem>());
                        SellList[ns.PageId].Add(si);
                    }
                }
            }
        }
    }
}
