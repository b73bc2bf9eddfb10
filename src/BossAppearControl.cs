/*
 * Runs a scripted boss entrance as a state machine driven by Update and by camera callbacks.
 * BeginControl starts it by freezing the local player and fading the camera; CameraFadeInOk then
 * frames the boss and calls BeginAppear to start the timers and effects. CameraFadeOutOk and
 * CameraMoveOk chain the camera through the remaining shots, while Update activates the boss,
 * waits out the show time and any intro animation, and then hands the camera and input back. The
 * static flags BossAppearing and BossAppearEnd report progress to other scripts, such as the
 * trigger zones that switch themselves off when the entrance ends.
 */
using UnityEngine;
using ExitGames.Client.Photon.Lite;

public class BossAppearControl : MonoBehaviour
{
    public delegate void VoidDelegate();

    public GameObject m_Boss;
    public ParticleSystem m_FaZhen;
    public Camera m_CameraToControl;
    public Transform[] m_CameraToPos;
    /// <summary>
    /// Indexed in step with m_CameraToPos, so it needs at least as many entries; entry 0 is never
    /// read here because the first shot is placed directly, not moved to.
    /// </summary>
    public float[] m_CameraMoveSpeed;

    public float m_BossAppearTime = 2.0f;
    public float m_BossShowTime = 2.0f;
	/// <summary>
	/// Only values above zero put the boss into the wait state in CameraFadeInOk; the default -1
	/// and 0 skip it.
	/// </summary>
	public int m_InitStatus = -1;			//BOSS的初始动作状态

    private CameraController m_ccl;
    private int m_CameraPosIdx = 0;
    private float m_BossTime;
    private float m_ControlEnd = 0.0f;

    private int m_nEndFrames = 0;
	/// <summary>
	/// 0 is idle, 1 is fading, 2 is waiting for the boss to appear, 3 is showing the boss, and 4 is
	/// handing control back.
	/// </summary>
	private int m_ControlState = 0;

	public static bool BossAppearEnd = false;		//BOSS是否已经出来（停止播放动画后）

    private PlayerInput m_LocalInput;
    private MovementMotor m_Motor;

    public static bool BossAppearing = false;

	public bool IsWait = false;		//BOSS是否在等待状态

	private bool m_PassAni = false;		//是否执行过BOSS动作，即BossWaitEnd为true

    private PlayerAnimation pa;
	private MonsterAI m_Ai;
    public VoidDelegate OnEnd;

    // Use this for initialization
    void Start()
    {
        if (m_Boss)
        {
            m_Boss.SetActive(false);
        }

        if (m_FaZhen)
        {
            m_FaZhen.Stop();
        }

        m_ccl = m_CameraToControl.GetComponent<CameraController>();

        BossAppearEnd = false;
        BossAppearing = false;

    }

    // Update is called once per frame
    void Update()
    {
        //第一步 镜头淡出，镜头切换中
        if (m_ControlState == 1)
		{
            BossAppearing = true;
		}
        else if (m_ControlState == 2) //准备出场
        {
            // CameraFadeInOk sets this state and, through BeginAppear, m_BossTime; with
            // m_BossAppearTime 2 and BeginAppear at t=10, the boss activates on the first frame at
            // or after t=12.
            if (Time.time >= m_BossTime) //动画播放结束
            {
                if (!m_Boss.activeSelf)
                {
                    m_Boss.SetActive(true);
                }
                m_ControlState = 3;
                // With m_BossShowTime 2, control cannot return before t=14 in that example.
                m_ControlEnd = Time.time + m_BossShowTime; //过去几秒后
                if (OnEnd != null)
                {
                    OnEnd();
                }
            }
        }
        else if (m_ControlState == 3)  //动画播放结束
        {
            if (Time.time >= m_ControlEnd)
            {
                if (null == pa)
                    pa = m_Boss.GetComponent<PlayerAnimation>();
                if (null == m_Ai)
                    m_Ai = m_Boss.GetComponent<MonsterAI>();

                // A waiting boss stays in state 3: each frame its animation is forced to
                // m_InitStatus and its AI kept off until its PlayerAnimation reports BossWaitEnd,
                // and the following frame takes this branch.
                if (!IsWait)
                {
                    if (m_Ai != null)
                    {
                        m_Ai.enabled = true;
                        m_Ai.OnEnable();
                    }
                    m_ccl.SetType(CameraCtrlType.Camera_Follow); //转交给main程序控制
                    m_ccl.m_TransToLook = null;
                    m_ControlState = 4;
                }
                else
                {
                    if (pa.GetAniState() != m_InitStatus)
                    {
                        pa.SetAniState(m_InitStatus, false, false, 1.0f);
                    }

                    m_Ai.enabled = false;

                    if (pa.BossWaitEnd)
                    {
                        IsWait = false;
                    }
                }
            }
        }
        else if (m_ControlState == 4) //执行完成
        {
            // m_nEndFrames starts at 0, so the first five state-4 frames only count and the sixth
            // finishes; deactivating this object then stops further Update calls.
            if (m_nEndFrames >= 5)  //执行完成
            {
                //销毁这个截屏组件
                gameObject.SetActive(false);

                //显示出系统UI
                CommonUIManager.Instance.MainFrameEnable = true;
                CommonUIManager.Instance.HideAll(false);

                //镜头变回跟随状态，玩家重新拿到主动控制权限
                m_ccl.ResetPosToFollow();
                if (m_LocalInput)
                {
                    m_LocalInput.enabled = true;
                }
            }
            else
            {
                m_nEndFrames++;
            }

            // These run on every state-4 frame, so BossAppearEnd is already true during the
            // counting frames, before the UI and input are restored.
            m_ccl.EnableMotionBlur(false);
            BossAppearEnd = true;
            BossAppearing = false;
        }
    }

    public void BeginAppear()
    {
        m_BossTime = Time.time + m_BossAppearTime;

        if (m_FaZhen != null)
        {
            m_FaZhen.Play();
        }

        CommonUIManager.Instance.HideAll(true);
        m_ccl.EnableMotionBlur(true);
        if (null != CameraController.s_MaskGo)
        {
            CameraController.s_MaskGo.SetActive(false);
        }
    }

    public void BeginControl()
    {

        if (null != CameraController.s_MaskGo)
        {
            CameraController.s_MaskGo.SetActive(false);
        }

        m_ControlState = 1; //镜头淡出，镜头切换中

        if (m_ccl)
        {
            m_ccl.SetFade(true, gameObject, "CameraFadeInOk");
        }
        else
        {
            // Without a CameraController there is no fade, so the same callback is scheduled by
            // name after one second.
            Invoke("CameraFadeInOk", 1.0f);
        }

        // Input is disabled and the movement direction zeroed so the hero stays still during the
        // entrance; Update re-enables the input in state 4.
        if (RoleTransformDict.Instance.m_LocalPlayerTrans)
        {
            m_LocalInput = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerInput>();
            if (m_LocalInput)
            {
                m_LocalInput.enabled = false;
            }
            m_Motor = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<MovementMotor>();
            if (m_Motor)
            {
                m_Motor.movementDirection = Vector3.zero;
            }
        }
    }

    //CameraFadeInOK后的回调函数.	确定了BOSS的出场状态.
    public void CameraFadeInOk()
    {
        if (m_CameraToControl == null)
        {
            UTools.__LogWarning("m_CameraToControl == null ");
            return;
        }
        // The first shot's rotation is replaced at once by one facing the boss, so only its
        // position matters.
        m_CameraToControl.transform.position = m_CameraToPos[0].position;
        m_CameraToControl.transform.rotation = m_CameraToPos[0].rotation;

        //当Camera位置变更后,看向Boss的位置
        Vector3 tmp = m_Boss.transform.position - m_CameraToControl.transform.position;
        m_CameraToControl.transform.rotation = Quaternion.LookRotation(tmp);

        m_CameraPosIdx = 0; //允许下个位置出现
        if (m_ccl)
        {
            m_ccl.SetFade(false, gameObject, "CameraFadeOutOk");
        }
        m_ControlState = 2; //准备开始出场动画
		
		//如果出场动作不是0, 那么就对BOSS等待状态赋值
		if(m_InitStatus > 0)
		{
			IsWait = true;
		}
        //生成光效等
        BeginAppear();
    }

    //镜头显示出来以后的回调函数
    public void CameraFadeOutOk()
    {
        // Stops at the end of the shot list: with three shots the chain goes from 0 to 1 here and
        // from 1 to 2 in CameraMoveOk, then halts because 2 equals Length-1.
        if (m_CameraPosIdx < (m_CameraToPos.Length - 1) && m_ccl!=null)
        {
            m_CameraPosIdx++;
            m_ccl.SetMove(m_CameraToPos[m_CameraPosIdx], gameObject, "CameraMoveOk", m_CameraMoveSpeed[m_CameraPosIdx]);
            m_ccl.m_TransToLook = m_Boss.transform;
        }
    }

    //镜头到达某个位置时的回调函数
    public void CameraMoveOk()
    {
        if (m_CameraPosIdx < (m_CameraToPos.Length - 1) && m_ccl != null)
        {
            m_CameraPosIdx++;
            m_ccl.SetMove(m_CameraToPos[m_CameraPosIdx], gameObject, "CameraMoveOk", m_CameraMoveSpeed[m_CameraPosIdx]);
        }
    }
}
