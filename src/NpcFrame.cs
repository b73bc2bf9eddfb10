/*
 * An NPC dialog that shows the NPC icon and name, a title filled in with the player's role name,
 * and a grid of option rows. Each row has a head icon, content key, status key and callback. Show
 * hides all other common UI first, and Hide also deactivates the GameObject. SetNpcContent reuses
 * grid children by index and hides the rest. A row is registered as the "FirstMission" hint button
 * when its status contains npc_status1 and its content key equals the current mission's name.
 */
using UnityEngine;
using System;
public class NpcFrame : IFrame
{
    /// <summary>
    /// Pairs a row callback with the arguments passed to it. SetNpcContent reads one entry per row.
    /// </summary>
    public class NpcCallBack
    {
        public npcFrameElem.CallBack callBack;
        public object[] args;
    }
    public UILocalize loc_Name;
    public UISprite icon;
    public UILocalize titleKey;
    public UIGrid root;
    public bool Respotion = false;
    public UIEventListener btn_close;

    protected override void Start()
    {
        // The close button is optional, so both subscribing and unsubscribing check for null.
        if (btn_close != null)
        {
            btn_close.onClick += OnClose;
        }
        base.Start();
    }
    private void OnDestroy()
    {
        if (btn_close != null)
        {
            btn_close.onClick -= OnClose;
        }
    }

    public override void Show()
    {
        CommonUIManager.Instance.HideAll(false);
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
        if (null != gameObject)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnClose(GameObject go)
    {
        Hide();
    }
    private void ClearElem()
    {
        npcFrameElem[] elems = root.gameObject.GetComponentsInChildren<npcFrameElem>();
        foreach (npcFrameElem elem in elems)
        {
            elem.gameObject.SetActive(false);
        }
    }
    private void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }
    public void SetNpcContent(string npcIcon, string title, string[] headIcons, string[] contentkeys, string[] statusKeys, NpcCallBack[] callBacks, string name = "")
    {
        ClearElem();
        titleKey.RepacleText = new string[] { Hero.MyHero.myRoleData.RoleName };
        titleKey.Key = title;
        int count = headIcons.Length;
        int ctCount = contentkeys.Length;
        int stCount = statusKeys.Length;
        loc_Name.Key = name;
        // The three string arrays must have equal lengths. If they don't, the method returns after
        // rows are cleared and the title and name are set, leaving no option rows visible. For
        // example, 3 icons, 3 contents and 2 statuses show nothing.
        if (count != ctCount || count != stCount || stCount != ctCount)
        {
            return;
        }
        // The atlas lookup runs only when the sprite changes, and OnIconLoaded applies the atlas
        // and sprite name.
        if (icon.spriteName != npcIcon)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(npcIcon, OnIconLoaded);
        }
        int i = 0;
        for (; i < count; ++i)
        {
            Add(i, headIcons[i], contentkeys[i], statusKeys[i], callBacks[i].callBack, callBacks[i].args);
        }
        // Hides every direct child from index count onward. For example, with 5 children and 3
        // options, children 3 and 4 are hidden before Reposition lays out the grid.
        for (int j = i; j < root.transform.childCount; j++)
        {
            Transform trans = root.transform.GetChild(j);
            trans.gameObject.SetActive(false);
        }
        root.Reposition();
    }
    private void Add(int index, string headIcon,string contentKey, string statusKey, npcFrameElem.CallBack callBack, object[] args)
    {
        // The grid must already have a child at this index, because Unity's GetChild throws for an
        // index out of range.
        Transform elem = root.transform.GetChild(index);
        elem.gameObject.SetActive(true);
        npcFrameElem frame = elem.gameObject.GetComponent<npcFrameElem>();
        frame.SpName = headIcon;
        frame.cotent.Key = contentKey;
        frame.status.Key = statusKey;
        frame.callBack = callBack;
        frame.m_args = args;
        // This hint check runs only for rows with the npc_status1 status, and only when the
        // current mission is found in the table.
        if (statusKey.Contains("npc_status1"))
        {
            int SID = Hero.MyHero.myRoleData.getCurrMission();
            MissionInfo mi = MissionInfoTable.GetMissionInfo(SID);
            if (mi != null)
            {
                if (contentKey.Equals(mi.sName))
                {
                    UIEventListener btn = elem.GetComponent<UIEventListener>();
                    if (null == btn)
                    {
                        btn = elem.gameObject.AddComponent<UIEventListener>();
                    }
                    UIHintManager.AddHintBtn("FirstMission", btn);
                }
            }
        }
    }
}
