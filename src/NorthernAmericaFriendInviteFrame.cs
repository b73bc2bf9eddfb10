/*
 * Shows the Facebook invite state. When logged in to Facebook, it shows the invite button, claims
 * the bind reward if _hasbindfacebook is 0, and requests Facebook requests and friends. Otherwise
 * it shows the bind button. The manager's two events are subscribed in Start and removed in
 * OnDestroy. One event refreshes this state and the other rebuilds the friend list, giving each
 * row its friend index. The static fields are shared by every instance of the frame.
 */
using UnityEngine;
using System.Collections.Generic;

//NorthernAmerica Friend Invite Frame
public class NorthernAmericaFriendInviteFrame : IFrame
{
    /// <summary>
    /// The local Y position given to the list root after each rebuild.
    /// </summary>
    public float offsetAdjust = 77.49208f;

    /// <summary>
    /// The friend count from the most recent rebuild.
    /// </summary>
    private int elemNum;

    public UIDynamicListDragPannel dyContentPanel;

    public UIEventListener btn_Rules;
    public UIEventListener btn_InviteFriends;
    public UIEventListener closeListener = null;
    public UIEventListener btn_BindFacebook;

    /// <summary>
    /// Reset to an empty string at every friend list rebuild.
    /// </summary>
    public static string s_currentRequestID;
    // Already Sent gift list
    [HideInInspector]public static List<string> alreadySentGiftFaceBookIDList = new List<string>();

    /// <summary>
    /// received from others
    /// </summary>
    public static List<FBRequest> s_RequestListToDel = new List<FBRequest>();

    protected override void Start()
    {
        base.Start();
        btn_Rules.onClick += ShowRules;
        btn_InviteFriends.onClick += InviteFriends;
        closeListener.onClick += CloseWindow;
        btn_BindFacebook.onClick += BindFaceBook;
        NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI += OnRefreshUI;
        NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFriendsListUI += OnRefreshFBInviteFriendsUI;
    }

    // If this comes active
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            OnRefreshUI();
        }
    }

    /// <summary>
    /// If it is FaceBook Binded
    /// </summary>
    private void OnRefreshUI()
    {
        // Asks the server for the Facebook ids that have already been sent gifts, but only while
        // the network is OK.
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetFaceBookIDAlreadySendGift();
        }                                                    
        if (NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.IsFBLogined)
        {
            btn_InviteFriends.gameObject.SetActive(true);
            btn_BindFacebook.gameObject.SetActive(false);
            // Don`t let this appear on window. Enter into the game at once.
            if(Game.Instance._hasbindfacebook == 0)
            {   
                Debug.Log("Facebook binded and get reward================");
                NetLogic.Instance.GetRewardAfterBindFaceBbookCpl();
            }
            SelvaNexSample.FacebookGetRequests();
            SelvaNexSample.FacebookGetFriends();
        }
        else
        {
            btn_InviteFriends.gameObject.SetActive(false);
            btn_BindFacebook.gameObject.SetActive(true);
        }
    }

    private void OnRefreshFBInviteFriendsUI()
    {
        // Each rebuild clears the accepting flag and the current request id before any row is
        // created.
        UINorthernAmericaFriendInviteElement.IsAccepting = false;
        s_currentRequestID = string.Empty;
        elemNum = NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.friendList.Count;
        // With no friends it returns early, so the panel keeps whatever children it created
        // before.
        if (elemNum <= 0)
        {
            return;
        }
        dyContentPanel.Create(elemNum);

        List<GameObject> objs = dyContentPanel.Childs;
        for (int i = 0; i < objs.Count; ++i)
        {
            GameObject obj = objs[i];
            // Names count down so that the last row is "1_elem". With 3 children the names are
            // 3_elem, 2_elem and 1_elem, while m_nIndex still runs from 0 to 2.
            obj.name = (objs.Count - i) + "_elem";
            UINorthernAmericaFriendInviteElement slot = obj.GetComponent<UINorthernAmericaFriendInviteElement>();
            slot.m_nIndex = i;
        }
        // Moves the list root back to its start offset so a rebuilt list begins at the top.
        dyContentPanel.root.localPosition = new Vector3(0, offsetAdjust, 0);
    }

    private void ShowRules(GameObject go)
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_NORTHERNAMERICA_FACEBOOKDES_FRAME);
    }

    private void InviteFriends(GameObject go)
    {
        SelvaNexSample.InviteFacebookFriends();
    }

    private void BindFaceBook(GameObject go)
    {
        SelvaNexSample.BindFacebook();
    }

    private void CloseWindow(GameObject go)
    {
        CommonUIManager.Instance.HideAll(false);
    }

    void OnDestroy()
    {
        NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFrameUI -= OnRefreshUI;
        NorthernAmericaFacebookManager.MyNorthernAmericaFacebookManager.OnRefreshFBFriendsListUI -= OnRefreshFBInviteFriendsUI;
    }
}
