/*
 * Moves a character each frame through its CharacterController and carries its movement between
 * networked players. Update runs DoPlayerPosCache first, then either advances an active jump along
 * a parabola or line curve, or calls NewUpdateMove. NewUpdateMove walks along movementDirection or
 * toward m_endPos at the speed from GetCurMoveSpeed. The send methods queue Photon events with
 * position, facing and direction; they are gated on m_NetGame plus m_master or m_bHero. Received
 * data comes in through SetPosition, SetRotation, SetMoveDirection, NetGetInfo and AddPosCache,
 * and m_HoldRot carries the facing that walking and jumping reapply. Start must run first, because
 * it caches the transform, controller and sibling components that the other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterMovementMotor : MovementMotor {
    public float m_rotateSpeed = 500.0f;
    public float m_speedSmoothing = 10.0f;
	public float m_timePosSyc=0.0f;
	public float m_step=0;
	private float m_nextMoveTime=0;
    private bool m_NetGame = false;
    private Transform m_localTrans;
    /// <summary>
    /// Snapshots queued by AddPosCache and drained by DoPlayerPosCache; both take a lock on this
    /// queue while they use it.
    /// </summary>
    public Queue<playerPosCache> m_PosList = new Queue<playerPosCache>();
    public ArrayList m_PosListTmp = new ArrayList();
    private Vector3 tmp_PosComp = Vector3.zero;
    private Vector3 tmp_RotComp = Vector3.zero;
    private CharacterController m_controller;
    private Vector3 m_moveDirection = Vector3.zero;
    private float m_moveSpeed = 0;
    private bool m_master = false;
    private bool m_bSendImmd = false;
    private float[] m_MoveData;
	private Vector3 m_v3;
    private PlayerController m_plc;
    private Vector3 m_PosMovement=Vector3.zero;
    /// <summary>
    /// Facing written by SetFaceDir, SetRotation and both SetMoveDirection methods. Jumps apply it
    /// before reading transform.forward, so a jump travels along this facing.
    /// </summary>
    public Quaternion m_HoldRot;
    private Vector3 m_preMoveDirection = Vector3.zero;
    /// <summary>
    /// Its y is the height that NewUpdateMove pins the character to before each move. Start seeds
    /// it from the spawn height, and SetNetPosY or SetPosition replace it.
    /// </summary>
    private Vector3 m_NetPos = Vector3.zero;
    private Vector2 m_getPos = Vector2.zero;
    private Vector2 m_selfPos = Vector2.zero;
    private Vector3 m_newpos = Vector3.zero;
    /// <summary>
    /// Walk target; Vector3.zero means no target, which SetEndPos treats as a stop.
    /// </summary>
    private Vector3 m_endPos = Vector3.zero;
    public float Gravity = 0.05f;
    public float m_MaxJumY = 10;
    private float jumpDistance;
    private float jumpSpeed;
    private bool isJump = false;
    private float currentAgnle;
    private BuffManager m_buffList=null;
    private bool jumpDrop = false;
    private string m_action=string.Empty;
    private PlayerAnimation m_ani;
    private int aniState = -1;
   [HideInInspector]
    public bool m_bHero = false;
    JumpArg.JumpType m_jumpType;
    Vector3 jumpInitPos = Vector3.zero;
    public AdjustDir AdDir = AdjustDir.Dir_None;

    public bool m_bSkillTurnFace{get;set;}
    public Vector3 EndPos
    {
        get
        {
            return m_endPos;
        }
    }

    public bool IsJump
    {
        get { return isJump; }
        set { isJump = value; }
    }

    Vector3 realpos;
    /// <summary>
    /// Starts a jump that Update advances each frame. currentAgnle starts at 0 and grows by speed
    /// per second, so with speed equal to PI the arc reaches its end after one second. The arc is
    /// measured from the current position, and action names the message sent to this GameObject on
    /// landing.
    /// </summary>
    public void Jump(float distance, float speed, string action,int State, JumpArg.JumpType type = JumpArg.JumpType.PARABOLA)
    {
        m_jumpType = type;
        isJump = true;
        jumpDistance = distance;
        jumpSpeed = speed;
        currentAgnle = 0;
        jumpInitPos =m_localTrans.position;
        m_action = action;
        jumpDrop = false;
        aniState = State;
    }

    private class PlatForm
    {
        public Vector3 normal = Vector3.up;
    }

    PlatForm plat = new PlatForm();

    public Vector3 plateFormNormal { get { return plat.normal; } }

    /// <summary>
    /// Records the contact normal only for hits on layer 16. The normal starts as straight up and
    /// keeps its last value after the character leaves such a surface.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if(hit.gameObject.layer == 16)
        {
            plat.normal = hit.normal;
        }
    }

    public void Start() {
        m_ani = GetComponent<PlayerAnimation>();
        m_controller = GetComponent(typeof(CharacterController)) as CharacterController;
        m_localTrans = this.transform;
        m_NetPos.y = m_localTrans.position.y;
        realpos.y = m_NetPos.y;
        facingDirection = m_localTrans.forward;
		m_MoveData = new float[9];
		m_nextMoveTime = 0.0f;
        // m_NetGame gates every network send and the snapshot drain; m_master gates SendMoveInfo
        // and SendMoveDirection. Both are read only once, here.
        m_NetGame = Game.Instance.IsMultiCopy();
        RoleData rd = GetComponent(typeof(RoleData)) as RoleData;
        m_master = rd.IsMaster;
        m_buffList = gameObject.GetComponent<BuffManager>();
        m_plc = gameObject.GetComponent<PlayerController>();
        m_timePosSyc = 10.0f;
    }
    float lastPosDis = 0;
    float lastSameDisTime = 0;
    /// <summary>
    /// Passing Vector3.zero clears the target: movementDirection is zeroed so NewUpdateMove stops,
    /// and the stand animation plays if the run animation is current. Any other value only sets the
    /// target, which NewUpdateMove steers toward while movementDirection is non-zero.
    /// </summary>
    public void SetEndPos(Vector3 pos)
    {
        m_endPos = pos;
        if (m_endPos == Vector3.zero)
        {
            movementDirection = Vector3.zero;
            if (m_plc.m_PlayerAni.m_newState == m_plc.m_nRunAniId)
            {
                m_plc.PlayStand();
            }
        }
    }

    /// <summary>
    /// Moves the character for one frame and keeps the nav agent's speed equal to the move speed.
    /// With no direction and no impulse it does nothing.
    /// </summary>
    void NewUpdateMove()
    {
        // Each call to GetCurMoveSpeed also advances the m_SpeedAddjuest decay, and this method
        // calls it more than once per frame.
        float tmp_fDefault = GetCurMoveSpeed();
        if (m_plc != null && m_plc.m_autoPath != null && m_plc.m_autoPath.m_agent!=null)
        {
            m_plc.m_autoPath.m_agent.speed = tmp_fDefault;
        }

        if (movementDirection != Vector3.zero)
        {
            m_localTrans.rotation = m_HoldRot;
            // Without an impulse, a set end point replaces the given direction with the flat
            // offset to it, so the character re-aims at the target every frame.
            if (m_SpeedAddjuest == 0)
            {
                if (m_endPos != Vector3.zero)
                {
                    m_endPos.y = m_localTrans.position.y;
                    movementDirection = m_endPos - m_localTrans.position;
                }
            }
            m_moveDirection = movementDirection.normalized;

            // Smooth the speed based on the current target direction
            float curSmooth = m_speedSmoothing * Time.deltaTime;

            // Choose target speed
            //* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
            float targetSpeed = Mathf.Min(movementDirection.magnitude, 1.0f);
            // The raw offset to the target limits speed near the end: a target 0.4 units away
            // gives 0.4 times the full speed, so the character slows over its last unit.
            targetSpeed = targetSpeed * GetCurMoveSpeed();
            m_moveSpeed = targetSpeed;

            if (m_plc != null && m_plc.m_autoPath != null && m_plc.m_autoPath.m_agent != null)
            {
                m_plc.m_autoPath.m_agent.speed = targetSpeed;
            }
            Vector3 v3 = m_moveDirection;
            Vector3 velocity = v3 * m_moveSpeed;
            // Snaps the height to m_NetPos.y before moving, so walking keeps the height set by
            // Start, SetNetPosY or SetPosition.
            if (m_NetPos.y != m_localTrans.position.y)
            {
                m_v3 = m_localTrans.position;
                m_v3.y = m_NetPos.y;
                m_localTrans.position = m_v3;
            }
            velocity *= Time.deltaTime;

            if (m_controller.enabled)
            {
                m_controller.Move(velocity);
            }

            if (m_bHero && Hero.onOpStateChanged != null)
            {
                Hero.onOpStateChanged(Hero.OPERATER_STATES.MOVE);
            }

            // After moving, the character turns to face its move direction, replacing the
            // m_HoldRot set above.
            m_localTrans.rotation = Quaternion.LookRotation(m_moveDirection);
            //需要调整速度
        }
        else if (m_SpeedAddjuest != 0)
        {
            //rotate
            Vector3 tmp_vec = facingDirection.normalized;
            // No direction but an impulse remains: the character moves along the unit facing at
            // walkingSpeed times the impulse. A negative impulse gives a negative speed, so it
            // slides backward while still facing forward.
            m_localTrans.rotation = m_HoldRot;
            if (m_SpeedAddjuest == 0)
            {
                if (m_endPos != Vector3.zero)
                {
                    m_endPos.y = m_localTrans.position.y;
                    tmp_vec = m_endPos - m_localTrans.position;
                }
            }
            // Smooth the speed based on the current target direction
            float curSmooth = m_speedSmoothing * Time.deltaTime;

            // Choose target speed
            //* We want to support analog input but make sure you cant walk faster diagonally than just forward or sideways
            float targetSpeed = Mathf.Min(tmp_vec.magnitude, 1.0f);
            targetSpeed = targetSpeed * GetCurMoveSpeed();
            m_moveSpeed = targetSpeed;

            if (m_plc != null && m_plc.m_autoPath != null && m_plc.m_autoPath.m_agent != null)
            {
                m_plc.m_autoPath.m_agent.speed = targetSpeed;
            }
            Vector3 v3 = tmp_vec;
            Vector3 velocity = v3 * m_moveSpeed;
            if (m_NetPos.y != m_localTrans.position.y)
            {
                m_v3 = m_localTrans.position;
                m_v3.y = m_NetPos.y;
                m_localTrans.position = m_v3;
            }

            velocity *= Time.deltaTime;


            if (m_controller.enabled)
            {
                m_controller.Move(velocity);
            }

            if (m_bHero && Hero.onOpStateChanged != null)
            {
                Hero.onOpStateChanged(Hero.OPERATER_STATES.MOVE);
            }

            m_localTrans.rotation = Quaternion.LookRotation(tmp_vec);

        }
    }

    void UpdateMove()
    {
    }

    /// <summary>
    /// A pending immediate turn is applied after the walk so it overrides the facing NewUpdateMove
    /// just set; m_bSendImmd records whether that happened this frame.
    /// </summary>
    void Update()
    {
        DoPlayerPosCache();
        if (IsJump)
        {
            if (jumpDrop)
            {
                // Once the arc has ended, the character only sinks by Gravity units per second
                // until the controller reports it grounded.
                m_controller.Move(Vector3.down * Gravity * Time.deltaTime);
            }

            Vector2 pos1 = new Vector2();
            Vector2 pos2 = new Vector2();

            //水平面
            pos1.x = jumpInitPos.x;
            pos1.y = jumpInitPos.y;
            pos2.x = m_localTrans.position.x;
            pos2.y = m_localTrans.position.y;
            m_localTrans.rotation = m_HoldRot;

            bool dropBefore = jumpDrop;
            // dropBefore was taken before this clamp, so the frame that passes PI still makes the
            // final arc move at exactly PI; later frames only sink.
            if (currentAgnle > Mathf.PI)
            {
                currentAgnle = Mathf.PI;
                jumpDrop = true;
            }

            float UpDisY = 0;
            float UpDisX = 0;
            if (m_jumpType == JumpArg.JumpType.PARABOLA)
            {
                // Height follows sin(angle) times m_MaxJumY, and forward distance grows linearly.
                // At angle PI/2, with m_MaxJumY 10 and distance 8, the offset is 10 up and 4
                // forward.
                UpDisY = Mathf.Sin(currentAgnle) * m_MaxJumY;
                UpDisX = currentAgnle / Mathf.PI * jumpDistance;
            }
            else if (m_jumpType == JumpArg.JumpType.LINE)
            {                
                // Rises straight up for the first 60 percent of the angle range and reaches
                // m_MaxJumY at 0.6 PI. Then height falls from 2.5 × m_MaxJumY × 0.4 = m_MaxJumY to
                // 0 at PI while forward travel covers the full jumpDistance.
                if (currentAgnle < Mathf.PI * 0.6f)
                {
                    UpDisY =  currentAgnle / (Mathf.PI * 0.6f) * m_MaxJumY;
                    m_LastJumpUp = true;
                }
                else {
                    // On the first descent frame the angle snaps back to exactly 0.6 PI, so a
                    // large frame step starts the descent at its top and the height stays
                    // continuous.
                    if (m_LastJumpUp)
                    {
                        m_LastJumpUp = false;
                        currentAgnle = Mathf.PI * 0.6f;
                    }
                    UpDisY = (m_MaxJumY*2.5f) * (1-currentAgnle / Mathf.PI);
                    UpDisX = (currentAgnle - Mathf.PI * 0.6f) / (Mathf.PI * 0.4f) * jumpDistance;
                }
            }

            // The target is computed from the start position and moved to by difference, so the
            // controller's collisions can still stop the jump.
            Vector3 pos3 = jumpInitPos +
                m_localTrans.forward.normalized * UpDisX +
                m_localTrans.up.normalized * UpDisY;

            if (!dropBefore)
            {
                UTools.__LogInfo(" jump.. ing + " + (pos3 - m_localTrans.position).ToString());
                m_controller.Move(pos3 - m_localTrans.position);
            }
            // Animation progress is angle over PI, for example 0.5 at the top of a parabola.
            m_ani.SetLastAniTime(aniState, currentAgnle / Mathf.PI);
            // Landing is read from the controller's ground flag after this frame's Move. The
            // message is sent with no error if no component handles it.
            if (m_controller.isGrounded)
            {
               jumpDistance = 0;
               IsJump = false;
               m_ani.SetLastAniTime(aniState, 1);
               gameObject.SendMessage(m_action,SendMessageOptions.DontRequireReceiver);
            }
            currentAgnle += jumpSpeed * Time.deltaTime;
            if (m_bHero && Hero.onOpStateChanged != null)
            {
                Hero.onOpStateChanged(Hero.OPERATER_STATES.MOVE);
            }
        }
        else
        {
            NewUpdateMove();
            m_bSendImmd = m_bTurnFaceImm;
            if (m_bTurnFaceImm)
            {
                m_localTrans.rotation = Quaternion.LookRotation(facingDirection);
                m_bTurnFaceImm = false;
            }
        }
    }

    /// <summary>
    /// Sends only from the master copy in a multiplayer game, and skips the send when the end
    /// position is within 0.5 of tmp_PosComp; a 0.3 nudge of the target sends nothing.
    /// SendPositionData also writes tmp_PosComp, so the check compares against whichever wrote
    /// last. The nine floats are position x/z, facing x/z, movement x/z, speed and end x/z. They go
    /// unreliably to the other clients, with a flag that is true only when run is set and
    /// CanDoAction allows BUFF_LIMIT_CANT_MOVE.
    /// </summary>
    public void SendMoveInfo(bool run)
    {
		if(m_NetGame && m_master)
		{	
			float fDis = Vector3.Distance(tmp_PosComp,m_endPos);
			if(fDis<0.5f)
			{
				return;
			} 
			m_nextMoveTime = Time.time;

			tmp_PosComp = m_endPos;
			// 更新移动消息
			RaiseEventData raiseData = new RaiseEventData(101, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
			raiseData.bReliable = false;
			
			m_MoveData[0] = m_localTrans.position.x;
			m_MoveData[1] = m_localTrans.position.z;
			m_MoveData[2] = facingDirection.x;
			m_MoveData[3] = facingDirection.z;
			m_MoveData[4] = movementDirection.x;
			m_MoveData[5] = movementDirection.z;
			m_MoveData[6] = GetCurMoveSpeed();
            m_MoveData[7] = m_endPos.x;
            m_MoveData[8] = m_endPos.z;
			raiseData.HashData.Add((byte)46, m_MoveData);
            raiseData.HashData.Add((byte)127, run && m_plc.CanDoAction(BUFF_LIMIT.BUFF_LIMIT_CANT_MOVE));
			EventDataQueue.Instance.EnRaiseData(raiseData);
		}
    }

    bool CheckSendMoveOk()
    {
        Vector3 posComp = m_localTrans.position;
        Vector3 dirFacerComp = facingDirection;
        Vector3 moveDisComp = movementDirection;
        Vector3 endPosComp = m_endPos;
        return false;
    }

    /// <summary>
    /// The four slots put the direction first, then the position, unlike SendMoveInfo's layout.
    /// m_preMoveDirection is updated even when CheckNeedToSend refuses, so a suppressed change is
    /// not sent later.
    /// </summary>
    private void SendMoveDirection(bool run)
    {
        if (!m_NetGame)
            return;
        if (!m_master)
            return;

       bool bSend =  GlobalTools.Instance.CheckNeedToSend((SCENETYPE)CopyManager.MyCopyManager.m_nCurrentCopyType, 102, true);
        if (movementDirection != m_preMoveDirection)
        {
            m_preMoveDirection = movementDirection;
            if (bSend)
            {
                m_MoveData[0] = m_preMoveDirection.x;
                m_MoveData[1] = m_preMoveDirection.z;
                m_MoveData[2] = m_localTrans.position.x;
                m_MoveData[3] = m_localTrans.position.z;
                RaiseEventData raiseData = new RaiseEventData(102, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
                raiseData.HashData.Add((byte)46, m_MoveData);
                raiseData.HashData.Add((byte)127, run);
                EventDataQueue.Instance.EnRaiseData(raiseData);
            }
        }
    }

    void SyncPosAndDir()
    {
    }

    /// <summary>
    /// Records the sent position and facing in tmp_PosComp and tmp_RotComp, which resets
    /// SendMoveInfo's 0.5 comparison to this position.
    /// </summary>
    public void SendPositionData()
    {
        if (m_NetGame && m_bHero && m_localTrans !=null)
        {
            RaiseEventData raiseData = new RaiseEventData(103, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
            float[] posBuf = new float[2];
            float[] rotBuf = new float[2];
            posBuf[0] = m_localTrans.position.x;
            posBuf[1] = m_localTrans.position.z;
            tmp_PosComp = m_localTrans.position;
            raiseData.HashData.Add((byte)43, posBuf);
            rotBuf[0] = facingDirection.x;
            rotBuf[1] = facingDirection.z;
            tmp_RotComp = facingDirection;
            raiseData.HashData.Add((byte)44, rotBuf);
            EventDataQueue.Instance.EnRaiseData(raiseData);
        }
    }

    public void SendRotationData()
    {
        if (m_NetGame && m_bHero)
        {
            float[] faceBuf = new float[2];
            faceBuf[0] = facingDirection.x;
            faceBuf[1] = facingDirection.z;
            tmp_RotComp = facingDirection;
            RaiseEventData raiseData = new RaiseEventData(104, ExitGames.Client.Photon.Lite.ReceiverGroup.Others);
            raiseData.HashData.Add((byte)44, faceBuf);
            EventDataQueue.Instance.EnRaiseData(raiseData);
        }
    }

    /// <summary>
    /// Places the character at the received x/z at once and keeps its current height, which also
    /// becomes m_NetPos.y.
    /// </summary>
    public void SetPosition(float[] evData)
    {
        m_NetPos.x = evData[0];
        m_NetPos.y = m_localTrans.position.y;
        m_NetPos.z = evData[1];
        m_localTrans.position = m_NetPos;
    }

    /// <summary>
    /// Only x and z of facingDirection are replaced; y keeps its previous value.
    /// </summary>
    public void SetRotation(float[] evData)
    {
        facingDirection.x = evData[0];
        facingDirection.z = evData[1];
        m_HoldRot = Quaternion.LookRotation(facingDirection);
    }

    /// <summary>
    /// Reads SendMoveDirection's layout. Position is corrected only when the reported x/z is more
    /// than 1 unit away, so a 0.8 gap is left for movement to close. A non-zero direction also
    /// becomes the facing.
    /// </summary>
    public void SetMoveDirection(float[] evData)
    {
        movementDirection.x = evData[0];
        movementDirection.z = evData[1];
        m_getPos.x = evData[2];
        m_getPos.y = evData[3];
        m_selfPos.x = m_localTrans.position.x;
        m_selfPos.y = m_localTrans.position.z;
        if(Vector2.Distance(m_getPos,m_selfPos)>1.0f)
        {
            m_newpos.x = m_getPos.x;
            m_newpos.z = m_getPos.y;
            m_newpos.y = m_NetPos.y;
            m_localTrans.position = m_newpos;
        }
        if (movementDirection != Vector3.zero)
        {
            facingDirection = movementDirection;
            m_HoldRot = Quaternion.LookRotation(facingDirection);
        }
    }

    /// <summary>
    /// Same as SetMoveDirection without the position correction.
    /// </summary>
    public void SetMoveDirectionSimulation(float[] evData)
    {
        movementDirection.x = evData[0];
        movementDirection.z = evData[1];
        if (movementDirection != Vector3.zero)
        {
            facingDirection = movementDirection;
            m_HoldRot = Quaternion.LookRotation(facingDirection);
        }
    }

    public void SetNetPosY(float fy)
    {
        m_NetPos.y = fy;
    }
    public void ClearSpeed()
    {
        m_moveSpeed = 0;
    }
    /// <summary>
    /// A zero direction is stored without sending; non-zero directions pass through SendMoveInfo's
    /// 0.5 end-position filter.
    /// </summary>
    public void SetMoveDir(Vector3 vec3, bool run=true)
    {
        movementDirection = vec3;
        if (vec3 != Vector3.zero)
        {
            SendMoveInfo(run);
        }
    }
    /// <summary>
    /// With bTurnImm, m_bTurnFaceImm makes Update reapply this facing after the next walk;
    /// otherwise the walk would turn the character to its move direction.
    /// </summary>
    public void SetFaceDir(Vector3 dirFace, bool bTurnImm = false)
    {
        facingDirection = dirFace;
        m_bTurnFaceImm = bTurnImm;
        m_HoldRot = Quaternion.LookRotation(facingDirection);
        if (bTurnImm)
        {
            m_localTrans.rotation = m_HoldRot;
        }
    }

    public void SetOnlyRot()
    {
    }

    public void SetOnlyMove()
    {

    }

    public void SetWork(bool bWork)
    {
    }

    public float OriSpeed()
    {
        return 0;
    }

    public void ResetSpeed()
    {
    }

    public void SetSpeed(float fspeed)
    {
    }
    /// <summary>
    /// Without an impulse, returns walkingSpeed plus the buff adjustment. With one, returns
    /// walkingSpeed times the impulse, ignores buffs, and decays the impulse toward zero by
    /// m_friction per second on every call. AdDir latches the starting sign, and once the impulse
    /// crosses zero the impulse and movementDirection are cleared. With impulse 1, friction 4.8 and
    /// 60 fps, each call removes 0.08, so the impulse goes negative after 13 calls and is zeroed on
    /// the next.
    /// </summary>
    public float GetCurMoveSpeed()
    {
        float tmp_fDefault = walkingSpeed;
        if (m_buffList != null)
        {
            tmp_fDefault += m_buffList.BuffFixValue(1, walkingSpeed, 0);
        }

        if (Mathf.Abs(m_SpeedAddjuest) > 1e-8f)
        {
            if (AdDir == AdjustDir.Dir_None)
            {
                if (m_SpeedAddjuest > 0)
                {
                    AdDir = AdjustDir.Dir_Forward;
                }
                else
                {
                    AdDir = AdjustDir.Dir_Backward;
                }
            }

            if (AdDir == AdjustDir.Dir_Forward)
            {
                if (m_SpeedAddjuest > 0)
                {
                    m_SpeedAddjuest -= m_friction * Time.deltaTime;
                }
                else
                {
                    m_SpeedAddjuest = 0;
                    movementDirection = Vector3.zero;
                }
            }
            else if (AdDir == AdjustDir.Dir_Backward)
            {
                if (m_SpeedAddjuest < 0)
                {
                    m_SpeedAddjuest += m_friction * Time.deltaTime;
                }
                else
                {
                    m_SpeedAddjuest = 0;
                    movementDirection = Vector3.zero;
                }
            }

            // Clearing AdDir lets the next impulse take its direction from its own sign.
            if (m_SpeedAddjuest == 0)
                AdDir = AdjustDir.Dir_None;

            return walkingSpeed*m_SpeedAddjuest;
        }
        else
        {
            AdDir = AdjustDir.Dir_None;
        }
        return tmp_fDefault;
    }


    /// <summary>
    /// Reads SendMoveInfo's first six slots. Position snaps only when the received point is more
    /// than 3 units away; any movement direction asks the controller to follow the new move.
    /// </summary>
    public void NetGetInfo(float[] dt)
    {
        if (m_localTrans != null)
        {
            m_v3.x = dt[0];
            m_v3.z = dt[1];
            realpos = m_v3;
            if (Vector3.Distance(realpos, m_localTrans.position) > 3.0f)
            {
                m_localTrans.position = realpos;
            }

            facingDirection.x = dt[2];
            facingDirection.z = dt[3];
            movementDirection.x = dt[4];
            movementDirection.z = dt[5];
            if (movementDirection.x != 0 || movementDirection.z != 0)
            {
                if (m_plc != null)
                {
                    m_plc.NetGetMovePos();
                }
            }
        }
    }

    /// <summary>
    /// The controller's end point is cleared before queuing. m_plc is fetched here when still null,
    /// so queuing does not depend on Start having run.
    /// </summary>
    public void AddPosCache(playerPosCache ca)
    {
        if (m_plc == null)
        {
            m_plc = gameObject.GetComponent<PlayerController>();
        }
        m_plc.SetEndPoint(Vector3.zero);
        lock (m_PosList)
        {
            try
            {
                m_PosList.Enqueue(ca);
            }
            catch (System.Exception)
            {
            }
        }
    }

    bool m_LastJumpUp;
    /// <summary>
    /// Applies queued snapshots to a remote character. It does nothing for the hero, outside
    /// multiplayer, or while ArenaManager's pkEnd is false, and returns true only when a snapshot
    /// was applied or the position snapped.
    /// </summary>
    public bool DoPlayerPosCache()
    {
        if (!m_NetGame)
        {
            return false;
        }
        if (m_bHero)
        {
            return false;
        }

        if (!ArenaManager.MyArenaManager.pkEnd)
        {
            return false;
        }

        lock (m_PosList)
        {
            try
            {
                // Timing starts at the first frame whose distance to the end point equals the
                // previous frame's. When another equal frame comes 5 or more seconds later, the
                // character jumps to the end point unless a 1-unit raycast ahead hits something,
                // and the end point is cleared either way.
                if (movementDirection != Vector3.zero)
                {
                    float dis = Vector3.Distance(m_localTrans.position, m_endPos);

                    if (lastPosDis != dis)
                    {
                        lastPosDis = dis;
                    }
                    else
                    {
                        if (lastSameDisTime == 0)
                        {
                            lastSameDisTime = Time.time;
                        }
                        else if (Time.time - lastSameDisTime >= 5.0f)
                        {
                            if (!Physics.Raycast(m_localTrans.position, movementDirection, 1.0f))
                            {
                                m_localTrans.position = m_endPos;
                            }
                            m_plc.SetEndPoint(Vector3.zero);
                            lastSameDisTime = 0;
                        }
                    }
                }
                // Snapshots are only consumed while the character is stopped.
                if (movementDirection == Vector3.zero)
                {
                    int count = m_PosList.Count;
                    // More than 100 waiting: all of them are dequeued, the last one sets the
                    // position directly, and the end point is cleared; its facing, direction and
                    // speed are not used.
                    if (count > 100)
                    {
                        playerPosCache posCa = m_PosList.Dequeue();
                        playerPosCache poscaa = posCa;
                        for (int i = 0; i < count - 1; i++)
                        {
                            posCa = m_PosList.Dequeue();
                            poscaa = posCa;
                        }

                        if (poscaa != null)
                        {

                            m_v3.x = poscaa.x;
                            m_v3.y = m_localTrans.position.y;
                            m_v3.z = poscaa.z;
                            realpos = m_v3;
                            m_localTrans.position = realpos;

                            m_plc.SetEndPoint(Vector3.zero);
                            return true;
                        }
                    }
                    // Only the newest waiting snapshot is used: with 3 queued, three dequeues
                    // leave posCa as the third, and the older two are dropped.
                    count = m_PosList.Count;
                    if (count > 0)
                    {
                        playerPosCache posCa = null;

                        playerPosCache poscaa = null;
                        if (count > 1)
                        {
                            poscaa = m_PosList.Dequeue();
                            posCa = poscaa;
                            for (byte i = 0; i < count - 1; i++)
                            {
                                poscaa = m_PosList.Dequeue();
                                posCa = poscaa;
                            }
                        }
                        else
                        {
                            posCa = m_PosList.Dequeue();
                        }
                        if (posCa != null)
                        {
                            m_v3.x = posCa.x;
                            m_v3.y = m_localTrans.position.y;
                            m_v3.z = posCa.z;
                            realpos = m_v3;

                            //不走
                            if (Vector3.Distance(realpos, m_localTrans.position) > 5.0f)
                            {
                                // Gaps above 5 units teleport and clear the end point. Smaller
                                // gaps adopt the snapshot's facing, direction, speed and end point
                                // and walk there.
                                m_localTrans.position = realpos;
                                m_plc.SetEndPoint(Vector3.zero);
                                return true;
                            }

                            facingDirection.x = posCa.fx;
                            facingDirection.z = posCa.fz;
                            movementDirection.x = posCa.dx;
                            movementDirection.z = posCa.dz;
                            // The snapshot's speed replaces walkingSpeed, and GetCurMoveSpeed
                            // still adds this copy's buffs on top of it.
                            walkingSpeed = posCa.speed;
                            m_endPos.x = posCa.endx;
                            m_endPos.z = posCa.endz;
                            m_plc.SetEndPoint(m_endPos);
                            if (posCa.run)
                            {
                                m_plc.PlayRunAni();
                            }
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        return false;
    }
};
