/*
 * Draws a floating name plate over a role: a peerage title and name label plus a guild label, held
 * on a UIPanel that the component creates under SceneEffectRoot rather than under its own object.
 * CheckInfor runs once a second, builds the panel lazily once the shared font, main camera and
 * scene root exist, and rebuilds the text when the peerage level or name changes.
 * LateUpdateHeader, a public step for an outside caller, shows or hides the panel with the role's
 * visibility and repositions it by projecting the role's world position into UI space. OnDisable
 * destroys the panel, so it is rebuilt after re-enabling.
 */
using UnityEngine;

public class UIHeaderInfor : MonoBehaviour
{
    UILabel lb_infor;
    UILabel lb_guildinfo;
    /// <summary>
    /// Local scale given to each label, which sets the text size in UI units.
    /// </summary>
    public Vector3 font_Size = new Vector3(24f, 24f, 1f);
    GameObject go_Pannel;
    int curPerage = -1;
    /// <summary>
    /// Static, so once loaded every plate reuses it; each instance that starts before it has loaded
    /// issues its own request.
    /// </summary>
    static UIFont m_Font;
    public RoleData m_roleData;
    void OnFontLoaded(Object go, object arg)
    {

        m_Font = (go as GameObject).GetComponent<UIFont>();

    }
    static Camera uiCamera;
    bool mUpdatePos;
    Vector3 lastPostion;
    /// <summary>
    /// Static cache of the hero's NavMeshAgent, taken from the first hero object seen and shared by
    /// all plates.
    /// </summary>
    static NavMeshAgent heroAgent;
    void Start()
    {
        if (null == m_Font)
        {
            ResourceManager.MyResMgr.AddRequest("yh_font", "Font", OnFontLoaded, null, false,true);
        }
        if (uiCamera == null) {
            UICamera cam = UICamera.FindCameraForLayer(10);
            if (null != cam) {
                uiCamera = cam.camera;
            }
        }
        // Registration here and in OnEnable is paired with removal in OnDisable and OnDestroy.
        NetworkController.AddHeaderInfo(this);
        InvokeRepeating("CheckInfor", 0, 1f);
        Hero.onOpStateChanged += OnHeroMove;
    }
    void OnEnable()
    {
        NetworkController.AddHeaderInfo(this);
    }
    void OnDestroy()
    {
        NetworkController.RemoveHeaderInfo(this);
        Hero.onOpStateChanged -= OnHeroMove;
    }

    /// <summary>
    /// Only the run state forces a reposition; the flag is cleared once UpdatePos actually moves
    /// the panel.
    /// </summary>
    void OnHeroMove(Hero.OPERATER_STATES op) {
        if (op == Hero.OPERATER_STATES.OP_RUN)
        {
            mUpdatePos = true;
        }
    }

    public void LateUpdateHeader()
    {
        if (null==m_roleData)
        {
            return;
        }
        if (go_Pannel == null)
        {
            return;
        }
        if (!m_roleData.IsVisible)
        {
            if (go_Pannel.activeSelf)
            {
                go_Pannel.SetActive(false);
            }
            return;
        };
        if (!go_Pannel.activeSelf)
        {
            go_Pannel.SetActive(true);
        }
        if (null == Hero.MyHero.heroObj) {
            return;
        }
        if (null == heroAgent) {
            heroAgent = Hero.MyHero.heroObj.GetComponent<NavMeshAgent>();
        }
        // Reposition when the role moved since the last placement, while the hero's agent is
        // enabled, or after the hero started running.
        if (lastPostion != transform.position || (null !=heroAgent&&heroAgent.enabled)||mUpdatePos)
        {
            UpdatePos();
        }
    }
    Transform m_PTr;
    Transform m_myTr;
    void UpdatePos()
    {
        if (null == lb_infor)
        {
            return;
        }
        if (null == uiCamera)
        {
            return;
        }

        if (m_PTr == null)
        {
            m_PTr = go_Pannel.transform;
        }
        if (null == m_myTr) {
            m_myTr = transform;
        }
        if (null == mainCam) {
            mainCam = CameraController.m_Can;
        }
        if (null == mainCam) {
            return;
        }
 
        if (go_Pannel.activeSelf)
        {
            if (!lb_infor.enabled)
            {
                lb_infor.enabled = true;
            }
            if (!lb_guildinfo.enabled) {
                lb_guildinfo.enabled = true;
            }
            lastPostion = m_myTr.position;
            // Projects the role through the game camera to screen pixels, then back into the world
            // of the UI camera where the panel lives.
            Vector3 pos = mainCam.WorldToScreenPoint(m_myTr.position);
            Vector3 posNew = uiCamera.ScreenToWorldPoint(pos);
            if (m_PTr.position != posNew)
            {
                m_PTr.position = posNew;
                Vector3 postion = m_PTr.localPosition;
                // ScreenToWorldPoint keeps the depth from the game camera, so local z is zeroed to
                // keep the plate in the panel's plane.
                postion.z = 0;
                m_PTr.localPosition = postion;
                mUpdatePos = false;
            }
       
        }
        


    }

    Camera mainCam;
    string curName;
    void CheckInfor()
    {
        if (m_roleData == null) {
            return;
        }
        if (m_roleData.DataRaw == null)
        {
            return;
        }

        // Roles flagged IsMaster never get labels.
        if (m_roleData.DataRaw.IsMaster)
        {
            return;
        }
        if (!m_roleData.IsVisible)
        {
            return;
        }
        if (mainCam == null) {
            mainCam = CameraController.m_Can;
        }
        if (null == mainCam)
        {
            return;
        }
        if (null == m_Font)
        {
            return;
        }
        if (null == SceneEffectRoot.Instance) {
            return;
        }
        // The labels are children of go_Pannel; once OnDisable destroys it, lb_infor compares
        // equal to null and this block builds a new panel.
        if (lb_infor == null)
        {
            GameObject panel = new GameObject();
            panel.layer = IntDefine.LAYER_UI;
            panel.transform.parent = SceneEffectRoot.Instance.transform;
            UIPanel controlPanel = panel.AddComponent<UIPanel>();
            controlPanel.widgetsAreStatic = true;
            go_Pannel = panel;
            panel.transform.localScale = Vector3.one;
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localRotation = Quaternion.identity;
     

            GameObject go = new GameObject();
            go.layer = IntDefine.LAYER_UI;
            lb_infor = go.AddComponent<UILabel>();
            lb_infor.enabled = false;
            lb_infor.font = m_Font;
            lb_infor.pivot = UIWidget.Pivot.Bottom;
            go.transform.parent = panel.transform;
            go.transform.localScale = font_Size;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            lb_infor.effectStyle = UILabel.Effect.Outline;
            lb_infor.effectColor = Color.black;

            GameObject goGuild = new GameObject();
            goGuild.layer = IntDefine.LAYER_UI;
            lb_guildinfo = goGuild.AddComponent<UILabel>();
            lb_guildinfo.enabled = false;
            lb_guildinfo.font = m_Font;
            lb_guildinfo.pivot = UIWidget.Pivot.Bottom;
            goGuild.transform.parent = panel.transform;
            goGuild.transform.localScale = font_Size;
            goGuild.transform.localPosition = Vector3.zero;
            goGuild.transform.localRotation = Quaternion.identity;
            lb_guildinfo.effectStyle = UILabel.Effect.Outline;
            lb_guildinfo.effectDistance = new Vector2(2, 2);
            lb_guildinfo.effectColor = Color.black;
            UpdatePos();
            UpdateInfor();
        }

        // Rebuild only when the peerage level or name changed since the last UpdateInfor.
        if (curPerage != m_roleData.DataRaw.mHeroPeerage.m_nLevel||m_roleData.DataRaw.RoleName!=curName)
        {
            curPerage = m_roleData.DataRaw.mHeroPeerage.m_nLevel;
           
            UpdateInfor();
        }
    }

    void UpdateInfor() {
        if(lb_infor!=null)
        {
            curName = m_roleData.DataRaw.RoleName;
             curPerage = m_roleData.DataRaw.mHeroPeerage.m_nLevel;
            string strPerage = string.Empty;
            // A level of 0 or less shows only the name; e.g. level 3 gives the localized peerage
            // name in blue on one line and the name in white below.
            if (m_roleData.DataRaw.mHeroPeerage.m_nLevel > 0)
            {
                string name = PeeragesManager.MyPeeragesManager.GetPeerageName(m_roleData.DataRaw.mHeroPeerage.m_nLevel);
                strPerage = strPerage + "[00d2ff]" + Localization.instance.Get(name) + "[-]" + "\n";
            }
            strPerage = strPerage + "[ffffff]" + m_roleData.DataRaw.RoleName + "[-]";
            
            string guildName = string.Empty;
            // Both lists are scanned fully and a later match overwrites an earlier one, so an
            // arena opponent's guild wins over a room member's.
            for (int i = 0; i < MultiplayManager.Instance.MembersInRoom.Count; i++)
            {
                if (MultiplayManager.Instance.MembersInRoom[i].PlayerID == m_roleData.DataRaw.RoleID && MultiplayManager.Instance.MembersInRoom[i].guildName != string.Empty)
                {
                    guildName = "[FFCC33]" + "<" + MultiplayManager.Instance.MembersInRoom[i].guildName + ">" + "[-]";
                }
            }
            for (int i = 0; i < ArenaManager.MyArenaManager.m_MultiOpponents.Count; i++)
            {
                if (ArenaManager.MyArenaManager.m_MultiOpponents[i].RoleID == m_roleData.DataRaw.RoleID && ArenaManager.MyArenaManager.m_MultiOpponents[i].GuildName != string.Empty) {
                    guildName = "[FFCC33]" + "<" + ArenaManager.MyArenaManager.m_MultiOpponents[i].GuildName + ">" + "[-]";
                }            
            }
            
            // Labels are split 10 units above and below only when a guild exists; without one
            // their positions are left as they were.
            if (guildName != string.Empty)
            {
                lb_infor.transform.localPosition = new Vector3(0f, 10f, 0f);
                lb_guildinfo.transform.localPosition = new Vector3(0f, -10f, 0f);
            }
            if (lb_infor.text != strPerage)
            {
                lb_infor.text = strPerage;
            }
            if (lb_guildinfo.text != guildName)
            {
                lb_guildinfo.text = guildName;
            }
        }
    }
    /// <summary>
    /// Destroying the panel also destroys both labels, so CheckInfor must run again to recreate
    /// them.
    /// </summary>
    void OnDisable()
    {
        NetworkController.RemoveHeaderInfo(this);
        if (null != go_Pannel)
        {
            Destroy(go_Pannel);
        }
    }
}
