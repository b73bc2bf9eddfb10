/*
 * Turns touch and mouse input into hero movement, attacks, target selection and skill casts.
 * UpdateTouch is public and is not called by this component's Update, which only redraws the
 * finger trail. UpdateTouch first checks the camera and the boss intro, then picks the
 * single-touch path, or the multi-touch path while the UIButtonShift button is pressed. Both paths
 * record one finger's screen positions in touchPosList. By touch phase, and by how long the touch
 * has lasted against DeltaTime2, they dispatch to click, drag-move, path-end or swipe-skill
 * handlers. Those handlers read the first and last recorded points to get a swipe direction or a
 * midpoint that is raycast into the scene, so the list is cleared only after they run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TouchController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so Instance is null until this component has started; a later instance
    /// overwrites it.
    /// </summary>
    private static TouchController instance = null;

    public static TouchController Instance
    {
        get
        {
            return instance;
        }
    }

    enum TOUCH_FLOW
    {
        TF_SINGLE_TOUCH = 0,
        TF_MUTI_TOUCH = 1,
    }
    public delegate void VoidDelegate();
    /// <summary>
    /// Raised after each swipe skill from Skill_Left(RaycastHit) and Skill_Right(RaycastHit).
    /// </summary>
    public VoidDelegate OnSkillSlider;
    private float StartTime;
    /// <summary>
    /// True only while the first touch is moving and more than DeltaTime2 seconds have passed since
    /// StartTime. StartTime is reset when a touch begins and when the flow changes.
    /// </summary>
    public bool m_bIsContinueMoving
    {
        get
        {
            return (Input.touchCount > 0) &&
                (Input.GetTouch(0).phase == TouchPhase.Moved) &&
                (Time.time - StartTime > DeltaTime2);
        }
    }
    /// <summary>
    /// Screen positions of the tracked finger, starting at TouchPhase.Began. Emptied on end, cancel
    /// and UI hits, and in the single-touch path when no finger is down. The drag path also empties
    /// it after every OnTouchMove, so during a long drag it holds at most the latest point.
    /// </summary>
    List<Vector2> touchPosList = new List<Vector2>();
    public float touchConst = 0.1f;
    /// <summary>
    /// Per-axis pixel threshold: a swipe whose x and y changes are both at most this is treated as
    /// a tap.
    /// </summary>
    public float erapse = 0.01f;
    public Color touchColor = Color.red;
    /// <summary>
    /// Pixel distance between first and last point at or below which a gesture counts as a tap and
    /// no trail is drawn.
    /// </summary>
    public float minDistance = 2.0f;
    /// <summary>
    /// Seconds dividing a quick tap from a hold or drag in both touch paths.
    /// </summary>
    public float DeltaTime2 = 0.2f;
    public int MoveCount
    {
        get
        {
            return touchPosList.Count;
        }
    }
    /// <summary>
    /// Upper bound on how many of the newest points RenderLine draws.
    /// </summary>
    public int vetexCount = 8;
    /// <summary>
    /// World distance along each point's view ray at which RenderLine places the trail vertex.
    /// </summary>
    public float disCtolL = 2.0f;
    public Camera m_UICamera;
    /// <summary>
    /// Raised by TouchClick whenever its raycast hits a collider tagged Terrain, before the hero is
    /// moved or a skill position is chosen.
    /// </summary>
    public static VoidDelegate OnTerrianClick;
    private LineRenderer lineRender;
    //touch flow
    private TOUCH_FLOW currentFlow;
    private Camera mainCamera;
    /// <summary>
    /// Ground-level segments built by Do_No_Shift_Skill_left and drawn by OnDrawGizmos; cleared at
    /// the start of each trace.
    /// </summary>
    private List<Ray> m_rayList = new List<Ray>();

    void Start()
    {
        instance = this;
        // RenderLine skips drawing when the object has no LineRenderer.
        lineRender = GetComponent<LineRenderer>();
    }


    /// <summary>
    /// Drives one finger through its phases. Began resets the list and StartTime. Moved appends the
    /// point, and once the touch is older than DeltaTime2 every moved frame calls OnTouchMove and
    /// empties the list, so the hero keeps following the finger. Stationary past DeltaTime2 calls
    /// TouchClick each frame. Ended within DeltaTime2 goes to OnTouchEnd (tap or swipe); a later
    /// release goes to OnPathEnd. With the default 0.2 s, a touch released after 0.5 s runs
    /// OnPathEnd.
    /// </summary>
    void ProcessSingleTouch()
    {
        // Input is ignored unless pkEnd or IsControlPK is true on the arena manager.
        if (!ArenaManager.MyArenaManager.pkEnd && !ArenaManager.MyArenaManager.IsControlPK)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            // While UICursor.ContainItem() is true the gesture is discarded rather than paused, so
            // a later Moved or Ended sees an empty list.
            if (UICursor.ContainItem())
            {
                touchPosList.Clear();
                return;
            }

            if (IsTouchOnUI(0))
            {
                touchPosList.Clear();
                return;
            }
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                touchPosList.Clear();
                StartTime = Time.time;
                touchPosList.Add(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                touchPosList.Add(touch.position);
                if (Time.time - StartTime > DeltaTime2)
                {
                    OnTouchMove();
                    touchPosList.Clear();
                }
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                if (Time.time - StartTime > DeltaTime2)
                {
                    TouchClick();
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // StartTime is set on Began, so this measures how long the finger was down: 0.15 s
                // against the default 0.2 counts as a tap.
                if (Time.time - StartTime < DeltaTime2)
                {
                    OnTouchEnd();
                }
                else
                {
                    OnPathEnd();
                }
                // Cleared only after the handler, since OnTouchEnd reads the first and last
                // recorded points.
                touchPosList.Clear();
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                touchPosList.Clear();
            }
        }
        else
        {
            touchPosList.Clear();
        }
    }
    //multi touch
    void ProcessMutiTouch()
    {
        // Handles the finger that is not holding the shift button while at least two touches are
        // down. Began and Moved record points as in the single path, but Moved does not move the
        // hero. On Ended, a touch shorter than DeltaTime2 drops the current target, sends the
        // cancel event and fires the default skill; a longer one is classified as a swipe in
        // OnUseSkill. With fewer than two touches nothing happens and the list is kept.
        if (!ArenaManager.MyArenaManager.pkEnd && !ArenaManager.MyArenaManager.IsControlPK)
        {
            return;
        }
        if (Input.touchCount > 1)
        {
            if (UICursor.ContainItem())
            {
                return;
            }
            // If the shift button's fingerId is positive touch 0 is tracked, otherwise touch 1;
            // OnUseDeaultSkill and OnUseSkill repeat this choice so they check the same touch.
            int index = UIButtonShift.Instacne.fingerId > 0 ? 0 : 1;
            if (IsTouchOnUI(index))
            {
                touchPosList.Clear();
                return;
            }
            Touch touch = Input.GetTouch(index);
            if (touch.phase == TouchPhase.Began)
            {
                touchPosList.Clear();
                StartTime = Time.time;
                touchPosList.Add(touch.position);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                touchPosList.Add(touch.position);
            }
            if (touch.phase == TouchPhase.Ended)
            {
                if (Time.time - StartTime < DeltaTime2)
                {
                    // A quick tap in this flow drops the current target and sends the cancel event
                    // before the default attack is fired at the touched point.
                    Hero.MyHero.m_Controller.Target = null;
                    Hero.MyHero.m_Controller.SendTargetCancelEvent();
                    OnUseDeaultSkill();
                }
                else
                {
                    OnUseSkill();
                }
                touchPosList.Clear();
            }
            if (touch.phase == TouchPhase.Canceled)
            {
                touchPosList.Clear();
            }
        }
    }
    /// <summary>
    /// Must be called once per frame from outside this class. The camera is taken lazily from
    /// CameraController.m_Can. A missing camera, or one with an empty culling mask, clears the
    /// gesture and hides the trail.
    /// </summary>
    public void UpdateTouch()
    {
        if (null == mainCamera)
        {
            mainCamera = CameraController.m_Can;
        }
        if (null == mainCamera || mainCamera.cullingMask == 0)
        {
            touchPosList.Clear();
            lineRender.SetVertexCount(0);
            return;
        }
        // if the camera is moving to Boss
        //  don't procee the touch
        if (BossAppearControl.BossAppearing)
        {
            // Returns without clearing the list, so points recorded before the boss intro are
            // kept.
            return;
        }
        //choose a touch flow
        if (null != UIButtonShift.Instacne)
        {
            // Each branch resets StartTime and the list when currentFlow changes, so a
            // half-finished gesture from another flow is not dispatched.
            if (!UIButtonShift.Instacne.Pressed)
            {
                //slgle touch
                if (currentFlow != TOUCH_FLOW.TF_SINGLE_TOUCH)
                {
                    currentFlow = TOUCH_FLOW.TF_SINGLE_TOUCH;
                    StartTime = Time.time;
                    touchPosList.Clear();
                }
                ProcessSingleTouch();
            }
            else//Shift Skill 
            {
                //reset single touch data
                if (currentFlow != TOUCH_FLOW.TF_SINGLE_TOUCH)
                {
                    currentFlow = TOUCH_FLOW.TF_SINGLE_TOUCH;
                    StartTime = Time.time;
                    touchPosList.Clear();
                }
                ProcessMutiTouch();
            }
        }
        else
        {
            if (currentFlow != TOUCH_FLOW.TF_SINGLE_TOUCH)
            {
                currentFlow = TOUCH_FLOW.TF_SINGLE_TOUCH;
                StartTime = Time.time;
                touchPosList.Clear();
            }
            ProcessSingleTouch();
        }
    }
    //for ngui first,the touch ctrl is the last one of all the touch handlers
    void Awake()
    {
        // Registered in Awake, which runs before Start, so UICamera.s_Touch refers to this
        // component as soon as the object is created.
        UICamera.s_Touch = this;
    }

    void Update()
    {
        RenderLine();
    }

    /// <summary>
    /// Runs when a single touch ends after DeltaTime2. It raycasts from the touch on Android and
    /// iOS, or from the mouse elsewhere, and runs the hero to the ground point with the path marker
    /// shown. It stops early when the hero or its PlayerController is missing, when the shift
    /// button is held, or when the hero cannot move.
    /// </summary>
    void OnPathEnd()
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        if (UIButtonShift.Instacne && UIButtonShift.Instacne.Pressed)
        {
            return;
        }
        if (IsTouchOnUI(0))
        {
            return;
        }

        if (null == CameraController.m_Can)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }

        if (!pController.CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE))
        {
            return;
        }

        Ray ray;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.GetTouch(0).position);
        }
        else
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.mousePosition);
        }
        RaycastHit hit;
        // Mask 67584 sets the bits for layers 11 and 16. A hit on layer 11 stops the ray and is
        // then rejected below, so only unobstructed hits on layer 16 move the hero.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 67584))
        {
            if (hit.collider.gameObject.layer != 16)
            {
                return;
            }
            // Targets closer than 0.3 units to the hero are ignored, so tapping at the hero's feet
            // does not restart the run.
            if (Vector3.Distance(hit.point, Hero.MyHero.heroObj.transform.position) >= 0.3f)
            {
                PathControllerManager.Me.ShowPoint(true);
                pController.PlayerNoramlRun(hit.point);
                PathControllerManager.Me.transform.position = hit.point;
                PathControllerManager.Me.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            }
        }
    }
    /// <summary>
    /// Fires the default attack toward the ground point under the midpoint of the first and last
    /// recorded positions: (100,200) and (300,400) give (200,300). targetPos keeps the raw hit
    /// point, while the facing direction is flattened to the hero's height so the hero only turns
    /// horizontally.
    /// </summary>
    void OnUseDeaultSkill()
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        int index = UIButtonShift.Instacne.fingerId > 0 ? 0 : 1;
        if (IsTouchOnUI(index))
        {
            return;
        }
        // One point is enough: the midpoint of a point with itself is that point.
        if (touchPosList.Count < 1)
        {
            return;
        }
        if (null == CameraController.m_Can)
        {
            return;
        }
        //calculate the middle
        Vector2 middle = (touchPosList[0] + touchPosList[touchPosList.Count - 1]) * 0.5f;
        Ray ray = CameraController.m_Can.ScreenPointToRay((Vector3)middle);
        RaycastHit hit;
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        // Mask 65536 is layer 16 alone; if nothing on it is hit, no attack happens.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 65536))
        {
            Vector3 attackTarget = hit.point;
           pController.targetPos = attackTarget;
            attackTarget.y = Hero.MyHero.heroObj.transform.position.y;
            Vector3 faceDir =attackTarget- Hero.MyHero.heroObj.transform.position;
            pController.SetFaceDir(faceDir, false);
            pController.MouseDown();
        }
    }
    /// <summary>
    /// Same midpoint raycast as OnUseDeaultSkill, but it casts skill index 0 and tells
    /// UISkillSprite about slot 1. It indexes touchPosList directly, so the list must not be empty;
    /// OnUseSkill only calls it with two or more points.
    /// </summary>
    void Skill_Left()
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.gameObject.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }
        if (null == CameraController.m_Can)
        {
            return;
        }
        //calculate the middle
        Vector2 middle = (touchPosList[0] + touchPosList[touchPosList.Count - 1]) * 0.5f;
        Ray ray = CameraController.m_Can.ScreenPointToRay((Vector3)middle);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 65536))
        {
            pController.targetPos = hit.point;
            Vector3 pos = hit.point;
            pos.y = Hero.MyHero.heroObj.transform.position.y;
            Vector3 faceDir = pos - Hero.MyHero.heroObj.transform.position;
            pController.SetFaceDir(faceDir, false);
            pController.CmdSkillsByIdx(0);
            if (UISkillSprite.Instance)
            {
                UISkillSprite.Instance.OnCmdSkill(1);
            }
        }
    }

    /// <summary>
    /// Mirror of Skill_Left for skill index 1 and UI slot 2, with the same need for a non-empty
    /// list.
    /// </summary>
    void Skill_Right()
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }
        if (null == CameraController.m_Can)
        {
            return;
        }
        //calculate the middle
        Vector2 middle = (touchPosList[0] + touchPosList[touchPosList.Count - 1]) * 0.5f;
        Ray ray = CameraController.m_Can.ScreenPointToRay((Vector3)middle);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 65536))
        {
            pController.targetPos = hit.point;
            Vector3 pos = hit.point;
            pos.y = Hero.MyHero.heroObj.transform.position.y;
            Vector3 faceDir = pos - Hero.MyHero.heroObj.transform.position;
            pController.SetFaceDir(faceDir, false);
            pController.CmdSkillsByIdx(1);
            if (UISkillSprite.Instance)
            {
                UISkillSprite.Instance.OnCmdSkill(2);
            }
        }
    }

    /// <summary>
    /// Classifies the swipe from first to last point. Tiny moves on both axes, or a total distance
    /// at most minDistance, fall back to the default skill. Otherwise the sign of x*y picks the
    /// skill: (50,40) gives 2000 &gt; 0 and Skill_Left, (50,-40) gives Skill_Right, and a swipe
    /// along one axis such as (50,0) casts nothing. Screen y grows upward, so x*y &gt; 0 means
    /// up-right or down-left.
    /// </summary>
    void OnUseSkill()
    {
        int index = UIButtonShift.Instacne.fingerId > 0 ? 0 : 1;
        if (IsTouchOnUI(index))
        {
            return;
        }
        if (touchPosList.Count < 2)
        {
            OnUseDeaultSkill();
        }
        else
        {
            Vector2 dirVector = touchPosList[touchPosList.Count - 1] - touchPosList[0];
            if (Mathf.Abs(dirVector.x) <= erapse && Mathf.Abs(dirVector.y) <= erapse)
            {
                OnUseDeaultSkill();
            }
            else
            {
                //处理滑动
                if (Vector2.Distance(touchPosList[touchPosList.Count - 1], touchPosList[0]) <= minDistance)
                {
                    OnUseDeaultSkill();
                }
                else if (dirVector.x * dirVector.y > 0.0f)
                {
                    Skill_Left();
                }
                else if (dirVector.x * dirVector.y < 0.0f)
                {
                    Skill_Right();
                }
            }
            // Cleared here only for swipes; in the fewer-than-two branch the caller clears it.
            touchPosList.Clear();
        }
    }

    bool IsTouchOnUI(int index)
    {
        return false;
    }


    /// <summary>
    /// Lazily finds the camera that renders layer 10, then casts a 2D ray from the screen point
    /// against mask 1024 (layer 10 only). The result is true when a 2D collider on that layer is
    /// under the point.
    /// </summary>
    public bool touchUI(Vector3 pos)
    {
        if (null == m_UICamera)
        {
            m_UICamera = UICamera.FindCameraForLayer(10).GetComponent<Camera>();
        }
        Ray ray = m_UICamera.ScreenPointToRay(pos);
        if (Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity, 1024))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Drag-move handler, called on every moved frame after DeltaTime2. Unlike OnPathEnd it skips
    /// touches over 2D UI via touchUI, stops any auto path before running, and hides the path
    /// marker. Ray selection, the layer check and the 0.3 unit threshold match OnPathEnd.
    /// </summary>
    void OnTouchMove()
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }
        if (UIButtonShift.Instacne && UIButtonShift.Instacne.Pressed)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (touchUI(Input.GetTouch(0).position))
            {
                return;
            }
        }
        else if (touchUI(Input.mousePosition))
        {
            return;
        }

        if (null == CameraController.m_Can)
        {
            return;
        }

        if (!pController.CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE))
        {
            return;
        }

        Ray ray;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.GetTouch(0).position);
        }
        else
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.mousePosition);
        }
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 67584))
        {
            if (hit.collider.gameObject.layer != 16)
            {
                return;
            }
            if (Vector3.Distance(hit.point, Hero.MyHero.heroObj.transform.position) >= 0.3f)
            {
                pController.StopAutoPath();
                PathControllerManager.Me.ShowPoint(false);
                pController.PlayerNoramlRun(hit.point);
                PathControllerManager.Me.transform.position = hit.point;
                PathControllerManager.Me.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            }
        }
    }

    /// <summary>
    /// Called every frame from Update. The line is cleared first, so it disappears once the list
    /// has fewer than two points or spans no more than minDistance. It then draws the newest
    /// points, newest first, capped at vetexCount. With 12 points and 8 vertices the loop runs i
    /// from 11 down to 4 into vertices 0 to 7.
    /// </summary>
    void RenderLine()
    {
        if (null == CameraController.m_Can)
        {
            return;
        }
        if (null == lineRender)
        {
            return;
        }
        lineRender.SetVertexCount(0);
        if (touchPosList.Count < 2)
        {
            return;
        }
        //为点击就退出,显示一条线
        if (Vector2.Distance(touchPosList[0], touchPosList[touchPosList.Count - 1]) <= minDistance)
        {
            return;
        }
        int verticesIndex = 0;
        if (touchPosList.Count >= vetexCount)
        {
            verticesIndex = vetexCount;
        }
        else
        {
            verticesIndex = touchPosList.Count;
        }
        int index = 0;
        lineRender.SetVertexCount(verticesIndex);
        for (int i = touchPosList.Count - 1; i >= touchPosList.Count - verticesIndex; i--)
        {
            // The cast leaves z at 0, so ScreenToWorldPoint returns a point at zero depth from the
            // camera; stepping disCtolL along the view ray puts the vertex that far in front of
            // it.
            Vector3 pos3d = (Vector3)touchPosList[i];
            Vector3 worldPos3d = CameraController.m_Can.ScreenToWorldPoint(pos3d);
            Ray tempRay = CameraController.m_Can.ScreenPointToRay(pos3d);
            Vector3 pos = worldPos3d + tempRay.direction.normalized * disCtolL;
            lineRender.SetPosition(index, pos);
            index++;
        }
    }
    //点击
    void TouchClick()
    {
        if (null == CameraController.m_Can)
        {
            return;
        }
        if (null != ToolTipManager.instance)
        {
            ToolTipManager.instance.HideTooltip();
        }

        if (Hero.MyHero.heroObj == null)
        {
            return;
        }

        if (UIButtonShift.Instacne && UIButtonShift.Instacne.Pressed)
        {
            return;
        }

        Ray ray;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.GetTouch(0).position);
        }
        else
        {
            ray = CameraController.m_Can.ScreenPointToRay(Input.mousePosition);
        }
        RaycastHit hit;
        int layerMask = 1121024;
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (null == pController)
        {
            return;
        }
        // A click cancels an automatic path even when its raycast then hits nothing.
        pController.StopAutoPath();
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            if (null != PathControllerManager.Me)
            {
                PathControllerManager.Me.ShowPoint(false);
            }
            if (Hero.MyHero.InCity)
            {
                if (hit.collider.gameObject.layer == 8)
                {
                    if (Hero.MyHero.onSelect != null)
                    {
                        Hero.MyHero.onSelect(hit.collider.gameObject);
                    }
                }
                else
                {
                    if (Hero.MyHero.onSelect != null)
                    {
                        Hero.MyHero.onSelect(null);
                    }
                }
            }
            if (hit.collider.tag == "UICode")
            {
                AnimateMsgAccepter[] ams = hit.collider.gameObject.GetComponentsInChildren<AnimateMsgAccepter>();
                if (null != ams)
                {
                    // Acts only when SkillStats() is the enum's default value or ePC_run.
                    if ((pController.SkillStats() == default(PlayerCommond)) || pController.SkillStats() == PlayerCommond.ePC_run)
                    {
                        Vector3 targetPos = hit.collider.transform.position;
                        // Height is zeroed before asking whether the object is far enough to need
                        // an auto-run.
                        targetPos.y = 0;
                        
                        // Auto-run happens only when the controller reports the object needs it
                        // and at least one accepter requests it; otherwise the hero stops and
                        // every accepter speaks.
                        if (pController.NeedToAutoRun(targetPos) && IsNeedAuto(ams))
                        {
                            pController.AutoRunTo(targetPos, hit.collider.gameObject);
                        }
                        else
                        {
                            pController.StopMove();
                            foreach (AnimateMsgAccepter ram in ams)
                            {
                                ram.Speak();
                            }
                        }

                    }
                    
                }

            }

            if (hit.collider.tag == "Terrain")
            {
                if (OnTerrianClick != null)
                {
                    OnTerrianClick();
                }
                // While a skill is waiting for a position, a terrain click is passed to
                // DoSkillPosSelect with the mouse position instead of moving the hero.
                if (pController.m_SkillState == eSkillState.eSS_SelectPos)
                {
                    pController.DoSkillPosSelect(Input.mousePosition,true);
                }
                else
                {
                    if (Vector3.Distance(hit.point, Hero.MyHero.heroObj.transform.position) >= 0.3f)
                    {
                        pController.PlayerNoramlRun(hit.point);
                        if (PathControllerManager.Me != null)
                        {
                            PathControllerManager.Me.ShowPoint(true);
                            PathControllerManager.Me.transform.position = hit.point;
                            PathControllerManager.Me.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                        }
                    }
                }
            }
            else if (hit.collider.tag == "Enemy" || hit.collider.tag == "CanBreak" || hit.collider.tag == "TreasureCase")
            {
                if (pController.m_SkillState == eSkillState.eSS_SelectPos)
                {
                    pController.DoSkillPosSelect(Input.mousePosition,true);
                }
                else
                {
                    Vector3 targetPos = hit.collider.gameObject.transform.position;
                    Vector3 fromPos = Hero.MyHero.heroObj.transform.position;
                    fromPos.y = targetPos.y;
                    Vector3 dir = targetPos - fromPos;
                    // Reach used below is the default skill distance minus 1; treasure cases use a
                    // fixed 1.
                    float distance = pController.GetDefautlSkillDistance() - 1.0f;
                    if (hit.collider.tag == "TreasureCase")
                    {
                        distance = 1.0f;
                    }
                    // The ray is reused from the hero, raised to the target's height, toward the
                    // target. The collider-only Raycast below then tests whether the target's own
                    // collider lies within distance.
                    ray.origin = fromPos;
                    ray.direction = dir;
                    pController.Target = hit.collider.gameObject;
                    if (pController.Target != null)
                    {
                        // Handlers are removed before being added, so repeated clicks keep a
                        // single OnDie and OnHurt subscription.
                        pController.Target.GetComponent<Health>().OnDie -= pController.OnTargetDie;
                        pController.Target.GetComponent<Health>().OnHurt -= pController.OnTargetHurt;
                        pController.Target.GetComponent<Health>().OnDie += pController.OnTargetDie;
                        pController.Target.GetComponent<Health>().OnHurt += pController.OnTargetHurt;
                        // Three outcomes: passing the distance check attacks at once, missing the
                        // target's collider within distance runs the hero toward it, and hitting
                        // it faces the target and attacks.
                        if (dir.sqrMagnitude <= distance)
                        {
                            dir.Normalize();
                            pController.SetFaceDir(dir, false);
                            pController.MouseDown();
                        }
                        else if (!hit.collider.Raycast(ray, out hit, distance))
                        {
                            pController.PlayerAttackRun(targetPos);
                        }
                        else
                        {
                            dir.Normalize();
                            pController.Target = hit.collider.gameObject;
                            pController.Target.GetComponent<Health>().OnDie -= pController.OnTargetDie;
                            pController.Target.GetComponent<Health>().OnHurt -= pController.OnTargetHurt;
                            pController.Target.GetComponent<Health>().OnDie += pController.OnTargetDie;
                            pController.Target.GetComponent<Health>().OnHurt += pController.OnTargetHurt;
                            pController.SetFaceDir(dir, false);
                            pController.MouseDown();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// True if any accepter has AutoRoadReq set; an empty array gives false.
    /// </summary>
    bool IsNeedAuto(AnimateMsgAccepter[] ac)
    {
        foreach (AnimateMsgAccepter am in ac)
        {
            if (am.AutoRoadReq)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Casts skill index 0 at a collider found by a swipe trace. In a city it does nothing unless
    /// Game.Instance.IsGuider is set. A ray from the hero, raised to the target's height, is tested
    /// against the target's collider over the skill range. The hero runs toward the target only
    /// when that ray misses and the target is also farther than the range; otherwise it turns,
    /// casts and notifies UI slot 1. OnSkillSlider fires in both cases.
    /// </summary>
    void Skill_Left(RaycastHit m_raycastHit)
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        if (Hero.MyHero.InCity && !Game.Instance.IsGuider)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (null == pController)
        {
            return;
        }
        Ray ray;
        ray = new Ray();
        pController.targetPos = m_raycastHit.point;
        Vector3 targetPos = m_raycastHit.collider.gameObject.transform.position;
        Vector3 fromPos = Hero.MyHero.heroObj.transform.position;
        fromPos.y = targetPos.y;
        Vector3 dir = targetPos - fromPos;
        float distance = pController.GetSkillDistanceByIdx(0);
        dir.Normalize();

        Vector3 tPos = m_raycastHit.collider.gameObject.transform.position;
        ray.origin = fromPos;
        ray.direction = dir;
        if (!m_raycastHit.collider.Raycast(ray, out m_raycastHit, distance) && Vector3.Distance(tPos, pController.transform.position) > distance)
        {
            pController.PlayerNoramlRun(tPos);
        }
        else
        {
            pController.SetFaceDir(dir, false);
            pController.CmdSkillsByIdx(0);
            if (null != UISkillSprite.Instance)
            {
                UISkillSprite.Instance.OnCmdSkill(1);
            }
        }
        if (OnSkillSlider != null)
        {
            OnSkillSlider();
        }
    }

    /// <summary>
    /// Faces the hit point on the horizontal plane and casts skill index 0 without any range check,
    /// then raises OnSkillSlider.
    /// </summary>
    void Skill_Right(RaycastHit m_raycastHit)
    {
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (null == pController)
        {
            return;
        }

        pController.targetPos = m_raycastHit.point;
        Vector3 pos = m_raycastHit.point;
        pos.y = Hero.MyHero.heroObj.transform.position.y;
        Vector3 faceDir = pos - Hero.MyHero.heroObj.transform.position;
        pController.SetFaceDir(faceDir, false);
        pController.CmdSkillsByIdx(0);
        if (OnSkillSlider != null)
        {
            OnSkillSlider();
        }
    }
    /// <summary>
    /// Single-touch swipe skill. It requires that the hero is not barred from skills, hides the
    /// path marker, raycasts the swipe midpoint on layer 16 and passes the hit to
    /// Skill_Right(RaycastHit). The list must hold at least one point; OnTouchEnd only calls it
    /// with two or more.
    /// </summary>
    void Do_No_Shift_Skill_Right()
    {
        if (null == CameraController.m_Can)
        {
            return;
        }
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        if (IsTouchOnUI(0))
        {
            return;
        }
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }

        if (!pController.CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return;
        }
        //点击目标小箭头显示
        PathControllerManager.Me.ShowPoint(false);
        RaycastHit hit;
        //calculate the middle
        Vector2 middle = (touchPosList[0] + touchPosList[touchPosList.Count - 1]) * 0.5f;
        Ray ray = CameraController.m_Can.ScreenPointToRay((Vector3)middle);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 65536))
        {
            Skill_Right(hit);
        }
    }
    /// <summary>
    /// Traces a swipe across the scene to find something on layers 9 or 12. A direct hit on those
    /// layers by the midpoint ray casts at once. Otherwise each later touch point is projected onto
    /// the scene at the hero's height, and the segment from the previous projected point is tested,
    /// so a swipe passing over a target still finds it. Points whose ray hits nothing are skipped
    /// without moving p1.
    /// </summary>
    void Do_No_Shift_Skill_left()
    {
        if (null == CameraController.m_Can)
        {
            return;
        }
        if (Hero.MyHero.heroObj == null)
        {
            return;
        }
        //点击目标小箭头显示
        PathControllerManager.Me.ShowPoint(false);
        PlayerController pController = Hero.MyHero.heroObj.GetComponent<PlayerController>();
        if (pController == null)
        {
            return;
        }
        if (!pController.CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_USESKILL))
        {
            return;
        }

        if (IsTouchOnUI(0))
        {
            return;
        }

        m_rayList.Clear();
        RaycastHit hit;
        //calculate the middle
        Vector2 middle = (touchPosList[0] + touchPosList[touchPosList.Count - 1]) * 0.5f;
        Ray ray = CameraController.m_Can.ScreenPointToRay((Vector3)middle);
        // Mask 72192 covers layers 9, 11, 12 and 16; the trace stops if the midpoint ray hits none
        // of them.
        if (!Physics.Raycast(ray, out hit, Mathf.Infinity, 72192))
        {
            return;
        }
        if (hit.collider.gameObject.layer == 9
            || hit.collider.gameObject.layer == 12)
        {
            Skill_Left(hit);
            return;
        }
        Vector3 p1 = hit.point;
        float height = pController.transform.position.y;
        p1.y = height;
        for (int i = 1; i < touchPosList.Count; i++)
        {
            ray = CameraController.m_Can.ScreenPointToRay(touchPosList[i]);
            if (!Physics.Raycast(ray, out hit, Mathf.Infinity, 72192))
            {
                continue;
            }
            Vector3 p2 = hit.point;
            p2.y = height;
            Ray rayBlock = new Ray();
            rayBlock.origin = p1;
            // Limiting the cast to Distance(p1, p2) confines it to the segment between the two
            // projected points.
            rayBlock.direction = p2 - p1;

            m_rayList.Add(rayBlock);

            // 4608 is layers 9 and 12. A hit on the segment casts and ends the trace, while a hit
            // on the screen ray below casts but lets the walk continue.
            if (Physics.Raycast(rayBlock, out hit, Vector3.Distance(p1, p2), 4608))
            {
                Skill_Left(hit);
                return;
            }
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 4608))
            {
                Skill_Left(hit);
            }

            p1 = p2;
        }
    }

    /// <summary>
    /// Editor view of the latest trace: each stored segment is drawn from its origin along its
    /// direction.
    /// </summary>
    void OnDrawGizmos()
    {
        foreach (var r in m_rayList)
        {
            Gizmos.DrawLine(r.origin, r.origin + r.direction);
        }
    }

    /// <summary>
    /// Quick single-touch release, skipped when RoleTransformDict.Instance is null. Fewer than two
    /// points, tiny movement, or a distance at most minDistance count as a click and go to
    /// TouchClick. A longer swipe with non-zero x and y changes goes to Do_No_Shift_Skill_Right;
    /// one along a single axis does nothing. Only the swipe branch clears the list here;
    /// ProcessSingleTouch clears it afterwards too.
    /// </summary>
    void OnTouchEnd()
    {
        if (IsTouchOnUI(0))
        {
            return;
        }
        if (RoleTransformDict.Instance == null)
        {
            return;
        }
        if (touchPosList.Count < 2)
        {
            TouchClick();
        }
        else
        {
           //switch skill for single touch
           Vector2 dirVector = touchPosList[touchPosList.Count - 1] - touchPosList[0];
            if (Mathf.Abs(dirVector.x) <= erapse && Mathf.Abs(dirVector.y) <= erapse)
            {
                TouchClick();
            }
            else
            {
                //处理滑动
                if (Vector2.Distance(touchPosList[touchPosList.Count - 1], touchPosList[0]) <= minDistance)
                {
                    TouchClick();
                }
                else if (dirVector.x * dirVector.y > 0.0f)
                {
                    Do_No_Shift_Skill_Right();
                }
                else if (dirVector.x * dirVector.y < 0.0f)
                {
                    Do_No_Shift_Skill_Right();
                }
            }
            touchPosList.Clear();
        }
    }

    /// <summary>
    /// Same classification as OnTouchEnd, but taps fall back to OnUseDeaultSkill instead of
    /// TouchClick.
    /// </summary>
    void OnMultiTouchEnd()
    {
        if (IsTouchOnUI(0))
        {
            return;
        }
        if (RoleTransformDict.Instance == null)
        {
            return;
        }
        if (touchPosList.Count < 2)
        {
            OnUseDeaultSkill();
        }
        else
        {
            Vector2 dirVector = touchPosList[touchPosList.Count - 1] - touchPosList[0];
            if (Mathf.Abs(dirVector.x) <= erapse && Mathf.Abs(dirVector.y) <= erapse)
            {
                OnUseDeaultSkill();
            }
            else
            {
                //处理滑动
                if (Vector2.Distance(touchPosList[touchPosList.Count - 1], touchPosList[0]) <= minDistance)
                {
                    OnUseDeaultSkill();
                }
                else if (dirVector.x * dirVector.y > 0.0f)
                {
                    Do_No_Shift_Skill_Right();
                }
                else if (dirVector.x * dirVector.y < 0.0f)
                {
                    Do_No_Shift_Skill_Right();
                }
            }
            touchPosList.Clear();
        }
    }
}
