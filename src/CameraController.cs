/*
 * Drives the main camera as a small state machine keyed by m_Camera_type. In follow mode it tracks
 * m_ObjectFollow at an offset clamped to a CameraLimit box. In move mode it smooth-damps toward a
 * target transform and reports arrival. In fade mode it ramps the alpha of a black plane's
 * material. Awake finds the limit box and hooks scene entry, Start publishes the instance through
 * static fields and places the camera, and LateUpdate does the per-frame work. Finished moves and
 * fades are reported by SendMessage to a caller-supplied object and method name, while type
 * changes and camera motion go out through the two static delegates.
 */
using UnityEngine;


public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Receives the previous and the new type, and is raised from the m_Camera_type setter.
    /// </summary>
    public delegate void OnCameraChange(CameraCtrlType befor, CameraCtrlType after);
    public delegate void OnCameraPosChange(); 

    public static OnCameraChange onCameraChange;
    public static OnCameraPosChange onCameraPosChange = null;
    
    private CameraCtrlType mCamType = CameraCtrlType.Camera_Follow;
    public CameraCtrlType m_Camera_type
    {
        get
        {
            return mCamType;
        }
        set
        {
            // Assigning the current value again is ignored, so onCameraChange fires only on a real
            // change; Follow to Shake, for example, passes (Camera_Follow, Camera_Shake).
            if (mCamType != value)
            {
                CameraCtrlType before = mCamType;
                mCamType = value;
                if (onCameraChange != null)
                {
                    onCameraChange(before, mCamType);
                }
            }
        }
    }

    public Transform m_TransFollow_Start;
    public GameObject m_ObjectFollow;
    CameraLimit cmLmt;
    Vector3 m_tmpV3;
    Quaternion m_tmpQuater;
    public Transform m_TransToMove;
    public Transform m_TransToLook;
    bool m_MoveGoal;
    /// <summary>
    /// Passed to SmoothDamp as the smooth time, so a larger value makes the move slower, not
    /// faster.
    /// </summary>
    float m_Movespeed;

    public float cameraSmoothing = 0.1f;
    private Vector3 cameraVelocity = Vector3.zero;

    public bool m_FadeInOrOut;
    public GameObject m_BlackPlane;
    Material m_mtBlack;
    /// <summary>
    /// Working copy of the black material's color; its alpha is stepped during fades and written
    /// back to the material each frame.
    /// </summary>
    Color m_cc;
    bool m_Fading;
    public float m_FadeSpeed = 1f;

    /// <summary>
    /// Object and method name that get a SendMessage when a move or fade finishes;
    /// DontRequireReceiver means a missing method raises no error.
    /// </summary>
    GameObject m_MsgAccepter;
    string m_FuncInvoke;

    Transform m_mainTransForm;

    public void EnableMotionBlur(bool enable)
    {
    }
    public void EnableGrayScale(bool enable)
    {
    }
    public static GameObject s_MaskGo;
    public static Camera  m_Can;
    public static CameraController s_CamController;
    public Transform m_transChange;

    public Transform m_testPositionAdd;

    private MotionBlur m_MotionBlur;
    private CameraShake cShake;
    private GrayscaleEffect m_GrayScale;
	void Start()
	{
		s_CamController = this;
        m_Can = camera;
        s_MaskGo = NGUITools.FindInChildren(transform, "Plane");
        if (null != s_MaskGo)
        {
            s_MaskGo.SetActive(false);
        }
        name = "Main Camera";

        gameObject.AddComponent<SKCameraController>();

		if(null == m_TransFollow_Start)
		{
			m_TransFollow_Start = GameObject.Find("CameraStart").transform;
		}

        m_mainTransForm = GetComponent<Transform>();
        // When starting in follow mode, the camera is first snapped to the start transform and
        // faced along its forward axis, with world up.
        if (m_Camera_type == CameraCtrlType.Camera_Follow)
		{
            m_mainTransForm.position = m_TransFollow_Start.position;
            m_mainTransForm.rotation = Quaternion.LookRotation(m_TransFollow_Start.forward, Vector3.up);
		}

		if(m_BlackPlane)
		{
            m_mtBlack = m_BlackPlane.renderer.material;
            m_cc = m_mtBlack.color;
		}

        cShake = gameObject.GetComponent<CameraShake>();

        // int.MaxValue sets bits 0 to 30, and XOR with bits 2 and 10 clears just those two, so the
        // camera renders layers 0 to 30 except 2 and 10.
        int data = int.MaxValue;
        int data2 = 1 << 2 | 1 << 10;
        camera.cullingMask = data ^ data2;

        if (onCameraPosChange != null)
        {
            onCameraPosChange();
        }
	}
    private void OnBloodTipLoaded(UnityEngine.Object assert, object arg)
    {
        // The pooled instance is parented to the camera with an identity local transform, so it
        // moves and turns with the camera.
        GameObject Go = ObjectPool.poolHandle.CreateObject((GameObject)assert, Vector3.zero, Quaternion.identity);
        Go.transform.parent = transform;
        Go.transform.localPosition = Vector3.zero;
        Go.transform.localScale = Vector3.one;
        Go.transform.localRotation = Quaternion.identity;
    }
    void Awake()
    {
        // Runs before Start; cmLmt is assigned only when an object tagged cameralmt exists, and
        // the follow placement reads its bounds.
        GameObject camGo = GameObject.FindWithTag("cameralmt");
        if (camGo)
        {
            cmLmt = camGo.GetComponent<CameraLimit>();
        }
        // Paired with the removal in OnDestroy, so a destroyed camera is no longer called on scene
        // entry.
        GameSceneManager.onEnterScene += OnEnterScene;
    }
    public void OnShake()
    {
        // A shake can start only from follow mode and only while timeScale is at least 1.
        // Switching to Camera_Shake stops the follow branch of LateUpdate from moving the camera
        // while CameraShake acts.
        if (m_Camera_type != CameraCtrlType.Camera_Follow)
            return;
        if(Time.timeScale<1)
            return;
        m_Camera_type = CameraCtrlType.Camera_Shake;       
        if(cShake!=null)
        cShake.OnShake(1);    
    }
    public void OnStopShake()
    {
        // Returns to follow unconditionally, even if no shake was running.
        m_Camera_type = CameraCtrlType.Camera_Follow;
        if(cShake!=null)
        cShake.StopShake(1);       
    }
    private void OnEnterScene()
    {
        ResourceManager.MyResMgr.AddRequest("bloodTip", "Other", OnBloodTipLoaded, null, true, true);
    }

    Vector3 lastCamPos;
    Quaternion lastCamQua = Quaternion.identity;
    void LateUpdate()
    {
        // Compares against the pose seen in the previous LateUpdate, so onCameraPosChange fires
        // once for each frame in which the position or rotation changed, whatever moved the
        // camera.
        if (lastCamPos != m_mainTransForm.position || lastCamQua != m_mainTransForm.rotation)
        {
            lastCamPos = m_mainTransForm.position;
            lastCamQua = m_mainTransForm.rotation;

            if (onCameraPosChange != null)
            {
                onCameraPosChange();
            }
        }
        // When the type's underlying value is 0, only the pose notification above runs.
        if ((int)m_Camera_type == 0)
			return;
		if (m_Camera_type == CameraCtrlType.Camera_Follow)
		{
            if (null != m_ObjectFollow)
            {
                // Recomputes only when the target has moved since the last placement or when the
                // static ForceUpdate flag is set. ForceUpdate is cleared on use, so one request
                // forces one update.
                if (m_ObjectFollow.transform.position != lastPos || ForceUpdate)
                {
                    ForceUpdate = false;
                    // The transform is cached on first use and is refreshed here when
                    // m_ObjectFollow is reassigned.
                    if (null == m_FollowTr || m_FollowTr.gameObject != m_ObjectFollow)
                    {
                        m_FollowTr = m_ObjectFollow.transform;
                    }
                    lastPos = m_FollowTr.position;
                    // When m_transChange is set, its world position serves as the offset;
                    // otherwise SysSetFrame.FollowPos does.
                    if (m_transChange != null)
                    {
                        m_tmpV3 = m_FollowTr.position + m_transChange.position;
                    }
                    else
                    {
                        m_tmpV3 = m_FollowTr.position + SysSetFrame.FollowPos;
                    }


                    // Clamps x and z only. For example, target (5,0,5) plus offset (0,10,-8) gives
                    // (5,10,-3); with cameraLeft 0 and cameraRight 4, x becomes 4 while y stays
                    // 10.
                    m_tmpV3.x = Mathf.Clamp(m_tmpV3.x, cmLmt.cameraLeft, cmLmt.cameraRight);
                    m_tmpV3.z = Mathf.Clamp(m_tmpV3.z, cmLmt.cameraTop, cmLmt.cameraButtom);

                    if (m_mainTransForm.position != m_tmpV3)
                    {
                        m_mainTransForm.position = m_tmpV3;
                    }
                }
			}
		}
		else if(m_Camera_type == CameraCtrlType.Camera_Move)
		{
			// Once the goal is reached, nothing here runs until SetType or SetMove clears
			// m_MoveGoal.
			if(!m_MoveGoal)
			{
                // SmoothDamp carries cameraVelocity between frames so the move eases in and out.
                // SetMove does not reset it, so a new move starts with the last velocity.
                m_tmpV3 = Vector3.SmoothDamp(m_mainTransForm.position, m_TransToMove.position, ref cameraVelocity, m_Movespeed);

                if (m_mainTransForm.position != m_tmpV3)
                {
                    m_mainTransForm.position = m_tmpV3;
                }

				if(m_TransToLook)
				{
                    // With a look target, the camera faces it directly each frame.
                    m_tmpV3 = m_TransToLook.position - m_mainTransForm.position;

					Quaternion tmpQua = Quaternion.LookRotation(m_tmpV3);

                    if (m_mainTransForm.rotation != tmpQua)
                    {
                        m_mainTransForm.rotation = tmpQua;
                    }
				}
				else
				{
                    // Without a look target, rotation covers 1% of the remaining angle toward the
                    // target's rotation each frame, so the turn depends on frame rate and may be
                    // unfinished when the position arrives.
                    m_tmpQuater = Quaternion.Lerp(m_mainTransForm.rotation, m_TransToMove.rotation, 0.01f);
                    if (m_mainTransForm.rotation != m_tmpQuater)
                    {
                        m_mainTransForm.rotation = m_tmpQuater;
                    }
				}

                // Arrival uses the per-axis 0.1 test. The message is sent once, because m_MoveGoal
                // then skips this block.
                if (PosEqual(m_mainTransForm.position, m_TransToMove.position, 0.1f))
				{
					m_MoveGoal = true;
					if(m_MsgAccepter)
					m_MsgAccepter.SendMessage(m_FuncInvoke,SendMessageOptions.DontRequireReceiver);
				}
			}
			
		}
		else if(m_Camera_type == CameraCtrlType.Camera_Fade)
		{
			if(m_Fading)
			{
				// Alpha changes by m_FadeSpeed per second, so at the default of 1 a full fade
				// takes about one second.
				if(m_FadeInOrOut)
					m_cc.a += Time.deltaTime*m_FadeSpeed;
				else
					m_cc.a -= Time.deltaTime*m_FadeSpeed;
				m_mtBlack.color = m_cc;
				// Fading in ends at alpha 1 or above and leaves the plane shown; fading out ends
				// at 0 or below and hides the plane. Alpha is not clamped, so it can overshoot
				// slightly on the last frame.
				if(m_FadeInOrOut && m_cc.a >= 1)
				{
					m_Fading = false;
					if(m_MsgAccepter)
					m_MsgAccepter.SendMessage(m_FuncInvoke,SendMessageOptions.DontRequireReceiver);
				}
				else if(!m_FadeInOrOut && m_cc.a <= 0)
				{
					m_Fading = false;
					m_BlackPlane.SetActive(false);
					if(m_MsgAccepter)
					m_MsgAccepter.SendMessage(m_FuncInvoke,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Entering follow also restores the start rotation, and entering move clears the arrival flag.
	/// Requesting the current type again does neither.
	/// </summary>
	public void SetType(CameraCtrlType newType)
	{
		if(newType != m_Camera_type)
		{
			m_Camera_type = newType;
			if(m_Camera_type == CameraCtrlType.Camera_Follow)
			{
                m_mainTransForm.rotation = Quaternion.LookRotation(m_TransFollow_Start.forward, Vector3.up);
			}
			else if(m_Camera_type == CameraCtrlType.Camera_Move)
			{
				m_MoveGoal = false;
			}
		}
	}

	
	/// <summary>
	/// Starts a smooth move to ToMove, with speed used as the SmoothDamp smooth time. The type
	/// changes through the property, so onCameraChange fires if the camera was not already in move
	/// mode.
	/// </summary>
	public void SetMove(Transform ToMove,GameObject MsgAccepter,string funInvoke,float speed = 1)
	{
		m_TransToMove = ToMove;
		m_Camera_type = CameraCtrlType.Camera_Move;
		m_MoveGoal = false;
		m_Movespeed = speed;
		m_MsgAccepter = MsgAccepter;
		m_FuncInvoke = funInvoke;
	}
	
	/// <summary>
	/// Starts a fade to black (true) or from black (false) and shows m_BlackPlane first. The fade
	/// continues from the alpha captured in Start or left by the previous fade.
	/// </summary>
	public void SetFade(bool fadeInOrOut,GameObject MsgAccepter,string funInvoke)
	{
		m_Fading = true;
		m_FadeInOrOut = fadeInOrOut;
		m_Camera_type = CameraCtrlType.Camera_Fade;
		m_MsgAccepter = MsgAccepter;
		m_FuncInvoke = funInvoke;
		m_BlackPlane.SetActive(true);
	}

	/// <summary>
	/// True once the current move has come within 0.1 of its target on every axis.
	/// </summary>
	public bool MoveGoaled()
	{
		return m_MoveGoal;
	}


    void OnDestroy()
    {
        GameSceneManager.onEnterScene -= OnEnterScene;
    }

    /// <summary>
    /// 判断两个点坐标之间是否在指定距离
    /// </summary>
    /// <param name="p1">点1</param>
    /// <param name="p2">点2</param>
    /// <param name="Val">距离</param>
    /// <returns>各坐标分量之差都小于指定距离时返回为真</returns>
    public bool PosEqual(Vector3 p1, Vector3 p2, float Val)
    {
        // A box test, not a distance test. At Val 0.1, (0,0,0) and (0.09,0.09,0.09) count as equal
        // though they are about 0.156 apart, while a difference of exactly Val fails.
        if (Mathf.Abs(p1.x - p2.x) < Val
            && Mathf.Abs(p1.y - p2.y) < Val
            && Mathf.Abs(p1.z - p2.z) < Val)
        {
            return true; ;
        }
        return false;
    }

    Vector3 lastPos = Vector3.zero;

	Transform m_FollowTr;
    /// <summary>
    /// Static, so setting it from anywhere forces the next follow update on every CameraController.
    /// </summary>
    public static bool ForceUpdate;
    /// <summary>
    /// 调用后再SetType(CameraCtrlType.Camera_Follow)相机跳转到当前跟随的玩家，但不改变相机类型
    /// </summary>
    public void ResetPosToFollow()
    {
        // Performs the same placement as the follow branch of LateUpdate, but at once and
        // regardless of camera type. Updating lastPos keeps LateUpdate from recomputing until the
        // target moves again.
        if (null != m_ObjectFollow)
        {
            if (null == m_FollowTr || m_FollowTr.gameObject != m_ObjectFollow)
            {
                m_FollowTr = m_ObjectFollow.transform;
            }
            lastPos = m_FollowTr.position;
            if (m_transChange != null)
            {
                m_tmpV3 = m_FollowTr.position + m_transChange.position;
            }
            else
            {
                m_tmpV3 = m_FollowTr.position + SysSetFrame.FollowPos;
            }


            m_tmpV3.x = Mathf.Clamp(m_tmpV3.x, cmLmt.cameraLeft, cmLmt.cameraRight);
            m_tmpV3.z = Mathf.Clamp(m_tmpV3.z, cmLmt.cameraTop, cmLmt.cameraButtom);

            if (m_mainTransForm.position != m_tmpV3)
            {
                m_mainTransForm.position =m_tmpV3;
            }
        }
    }

    public void ResetTestAdd(Vector3 p)
    {
    }

    public void ResetTestRotaAdd(Quaternion r)
    {
    }
}
