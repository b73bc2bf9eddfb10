/*
 * Shows the player's existing role (name, level and chosen server) and lets the player start the
 * game, delete the role through a shared message panel, turn the role model by dragging, or go
 * back to login. While the frame is shown it listens to multiplayer events. A role-info reply
 * saves the account name and password to PlayerPrefs, hides the common UI, and then either loads a
 * scene or enters the game. An empty role list loads the creation scene, and errors disconnect and
 * show a message box.
 */
using UnityEngine;
using System;

public class MyRoleFrame : IFrame
{
 
    public UIEventListener btn_st;
    public UIEventListener btn_delete;
    public UIEventListener btn_Return;
    public UILabel lb_Name;
    public UILocalize loc_lv;
    public UILocalize loc_server;

    public GameObject go_Message;
    public UIEventListener btn_MessClose;
    public UILocalize loc_Tip;
    public UIEventListener btn_Ok;
    public UIEventListener btn_Cancel;
    public UIEventListener btn_DragRole;

    /// <summary>
    /// Nothing in this class assigns this static anchor. OnDragRole turns it only when it is not
    /// null, so dragging does nothing until it is set.
    /// </summary>
    public static GameObject myRoleAnchor = null;

    /// <summary>
    /// Multiplies the horizontal drag delta to give degrees of Y rotation. For example, a delta.x
    /// of 0.5 turns the anchor by -50 degrees.
    /// </summary>
    public float speed = 100.0f;
    private void Start()
    {
        btn_st.onClick += OnStGame;
        btn_delete.onClick += OnDeleteRole;
        btn_Return.onClick += delegate(GameObject go)
        {
            Game.Instance.GoLogin(false);
            Game.Instance.GoLogin(false);//退出两次，一次不能退出的起因是创建人物失败，正在创建的时候退出要多退出一次
        };

        btn_MessClose.onClick += delegate(GameObject go)
        {
            go_Message.SetActive(false);
        };

        btn_Cancel.onClick += delegate(GameObject go)
        {
            go_Message.SetActive(false);
        };

        btn_Ok.onClick += OnOk;

        btn_DragRole.onDrag += OnDragRole;
    }
    /// <summary>
    /// The frame stays in the UI root across scenes: each showing is a new visit of the role
    /// screen, with the role the server listed last.
    /// </summary>
    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        // the role list is this screen's while it is shown (role creation takes it over)
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
        if (!active)
        {
            return;
        }
        MultiplayManager.Instance.onMPEvent += OnMPEventHandler;
        // The chat records are cleared each time the frame is shown.
        GlobalTools.Instance.chatRecordList.Clear();
        Game.Instance.bInSelectFrame = true;
        lb_Name.text = Hero.MyHero.RoleLoginData.Name;
        loc_lv.RepacleText = new string [] {Hero.MyHero.RoleLoginData.Level.ToString()};
        loc_lv.Key = "MyRoleLV";
        loc_server.Key = UIServer.ChooseServer;
        // Hides any confirmation or notice left open on an earlier visit.
        go_Message.SetActive(false);
    }
    private void OnDestroy()
    {
        // Detaches from the singleton's event so it stops calling into this destroyed frame.
        MultiplayManager.Instance.onMPEvent -= OnMPEventHandler;
    }
    private void OnDragRole(GameObject go, Vector2 delta)
    {
        if (null != myRoleAnchor)
        {
            myRoleAnchor.transform.Rotate(0, -speed * delta.x, 0);
        }
    }
    private void OnMPEventHandler(MPEventArgs args)
    {
        switch (args.Type)
        {
            // An unknown account disconnects first, then calls onShaLou(false) when it is set, and
            // then shows the message box.
            case MPETypes.NO_ACCOUNT:
                Game.Instance.Disconnect();
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(false);//用来恢复shalou
                }
                MessageBox.Show("tip", "NoAcount");
                break;
            // The credentials are stored only once role info has arrived. If bCreateRole is false,
            // the scene "dl_xr_b" is loaded; otherwise the game is entered directly through
            // StarGame_Enter.
            case MPETypes.GET_ROLE_INFOR:
                //save name and password
                PlayerPrefs.SetString("UserName", Game.Instance.Account);
                PlayerPrefs.SetString("PassWord", Game.Instance.Passwod);
                CommonUIManager.Instance.HideAll();
                CommonUIManager.Instance.HideTop();
                Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_LOADED_LOGIN;
                if (!Game.bCreateRole)
                {
                    GameSceneManager.LoadScene("dl_xr_b", true);
                }
                else
                {
                    Game.Instance.StarGame_Enter();
                }


                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(false);//恢复shalou效果
                }
                break;
            // No role exists, so the status is set to waiting-for-creation and the scene "dl_dt_a"
            // is loaded.
            case MPETypes.ROLE_INFO_NONE:
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(false);//恢复shalou效果
                }
                //save name and password
                PlayerPrefs.SetString("UserName", Game.Instance.Account);
                PlayerPrefs.SetString("PassWord", Game.Instance.Passwod);
                CommonUIManager.Instance.HideTop();
                CommonUIManager.Instance.HideAll();
                Game.Instance.m_GameCurStatus = GameStatus.GAME_STATUS_WAITTING_CREATE;
                GameSceneManager.LoadScene("dl_dt_a", true);
                break;
            // A failed role-info request disconnects and shows an error.
            case MPETypes.ROLE_INFO_ERROR:
                if (GlobalTools.Instance.onShaLou != null)
                {
                    GlobalTools.Instance.onShaLou(false);//恢复shalou效果
                }
                Game.Instance.Disconnect();
                MessageBox.Show("tip", "getRoleInfoError");
                break;
            case MPETypes.AUTH_FAIL:
                
                break;
        }
    }
    private void OnDeleteRole(GameObject go)
    {
        // The one message panel serves both cases. At level 15 or above it shows
        // DeleteRoleNotAllowed. Below 15 it shows DeleteRoleTip with the role name filled in, so
        // level 14 asks for confirmation and level 15 refuses.
        if (Hero.MyHero.RoleLoginData.Level >= 15)
        {
            go_Message.SetActive(true);
            loc_Tip.Key = "DeleteRoleNotAllowed";
        }
        else
        {
            go_Message.SetActive(true);
            loc_Tip.RepacleText = new string[] { Hero.MyHero.RoleLoginData.Name };
            loc_Tip.Key = "DeleteRoleTip";
        }
    }
    private void OnOk(GameObject go)
    {
        // The level test is repeated here because the panel and its OK button are shared. For
        // level 15 or above, OK only closes the refusal notice.
        if (Hero.MyHero.RoleLoginData.Level >= 15)
        {
            go_Message.SetActive(false);
        }
        else
        {
            // A RoleID of -1 makes OK return without deleting anything, and the panel stays open.
            if (Hero.MyHero.RoleLoginData.RoleID == -1)
            {
                return;
            }
            string name = Hero.MyHero.RoleLoginData.Name;
            // The role is deleted by its name, not by its id.
            Game.Instance.DeleteRole(name);
        }
    }
    private void OnStGame(GameObject go)
    {
        Game.Instance.StarGame_Enter();
    }
    
}
