/*
 * Teleports the player to m_DestPos behind a camera fade. Entry disables PlayerInput, stops
 * movement and starts a fade that calls back CameraFadeInOk by name. That method moves the player,
 * optionally applies new camera limits and fades back, calling CameraFadeOutOk, which restores
 * follow mode and input. The callbacks are found by their names as strings, and m_Player carries
 * the player between the steps.
 */
using UnityEngine;

public class TransPlace : MonoBehaviour {
	
	public Transform m_DestPos;
	/// <summary>
	/// When set, one exit from m_VisibleCtrl's trigger leaves its objects visible, because
	/// VisibleController clears m_KeepVisible instead of hiding.
	/// </summary>
	public bool m_LeaveKeepVis = false;
	public VisibleController m_VisibleCtrl;
	
	private CameraController m_ccl;
	private Transform m_Player;
	
	public bool m_NewCameraLimit = false;
	/// <summary>
	/// x sets the left limit and y the right limit. In m_CameraLimitZ, x sets the bottom and y the
	/// top.
	/// </summary>
	public Vector2 m_CameraLimitX;
	public Vector2 m_CameraLimitZ;
	private CameraLimit m_cmLmt;
	
	// Use this for initialization
	void Start () {
		Camera cam = Camera.main;
		if(cam)
		{
			m_ccl = cam.GetComponent<CameraController>();
		}
		// The CameraLimit is looked up once, by the tag "cameralmt", at Start.
		GameObject tp = GameObject.FindWithTag("cameralmt");
		if(tp)
		{
			m_cmLmt = tp.GetComponent<CameraLimit>();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			bool tFlag = true;
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data != null && data.IsMaster == true)
					{          
						tFlag = true;
					}
				else
					{
						tFlag = false;
					}
			}
			if (tFlag)
			{
				if(m_ccl) m_ccl.SetFade(true,gameObject,"CameraFadeInOk");
				
				m_Player = other.gameObject.transform;
				PlayerInput tInput = m_Player.gameObject.GetComponent<PlayerInput>();
				if(tInput)
				{
					tInput.enabled = false;
				}
				MovementMotor tMotor = m_Player.gameObject.GetComponent<MovementMotor>();
				if(tMotor)
				{
					// Zeroing the direction stops any movement in progress while input is off.
					tMotor.movementDirection = Vector3.zero;
				}
				
				if(m_LeaveKeepVis && m_VisibleCtrl != null)
				{
					m_VisibleCtrl.m_KeepVisible = true;
				}
			}
		}
	}
	
	public void CameraFadeInOk()
	{
		if(m_Player)
		{
			PlayerController tCtrl = m_Player.gameObject.GetComponent<PlayerController>();
			if(tCtrl)
			{
				tCtrl.PlayStand();
			}
			
			m_Player.position = m_DestPos.position;
			CharacterMovementMotor tMotor = m_Player.gameObject.GetComponent<CharacterMovementMotor>();
			if(tMotor)
			{
				// Passes the destination height to the movement motor along with the position
				// change.
				tMotor.SetNetPosY(m_DestPos.position.y);
			}
		}
		m_ccl.ResetPosToFollow();
		m_ccl.SetFade(false,gameObject,"CameraFadeOutOk");
		
		if(m_NewCameraLimit && m_cmLmt)
		{
			m_cmLmt.cameraLeft = m_CameraLimitX.x;
			m_cmLmt.cameraRight = m_CameraLimitX.y;
			m_cmLmt.cameraButtom = m_CameraLimitZ.x;
			m_cmLmt.cameraTop = m_CameraLimitZ.y;
		}
	}
	
	public void CameraFadeOutOk()
	{
		m_ccl.SetType(CameraCtrlType.Camera_Follow);
		
		if(m_Player)
		{
			PlayerInput tInput = m_Player.gameObject.GetComponent<PlayerInput>();
			if(tInput)
			{
				tInput.enabled = true;
			}
		}
	}
}
