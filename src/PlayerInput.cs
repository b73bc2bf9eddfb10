/*
 * Turns touchpad taps into press and release calls on the PlayerController attached to the same
 * object. CreateInputObject builds the joystick and touchpad from prefabs unless
 * GameSceneManager.s_LoadScene is true, and OnEnable and OnDisable switch them on and off together
 * with this component. Each frame Update polls the touchpad's tapCount, and m_State lets a press
 * fire once until the count drops back to zero. On a press, a ray from the main camera that hits a
 * Terrain-tagged collider turns the hero toward the hit point before the press is forwarded.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    private   bool m_State = false;

    public PlayerController m_PlayerCtrl { get; set; }

    // Use this for initialization
    public void Start()
    {
        // MouseDown and MouseUp call this controller directly, so a PlayerController is expected
        // on the same GameObject.
        m_PlayerCtrl	= this.GetComponent<PlayerController>();
    }

    Vector3 screenMovementForward;				//	New directional vector 3D from screen space.
    Vector3 screenMovementRight;				//	New directional vector 3D from screen space.
	Vector3 m_tempVect3;
	Ray m_ray;
	RaycastHit m_raycastHit;
    public Camera m_UICamera;
    Joystick m_joystickLeft = null;
    bool m_RightState = false;
    RightTouchpad m_touchPad = null;

    private void Update ()
    {
        UpdateMouseInput();
        UpdateKeyInput();
    }


    //
    // Creating Input Control
    //
    public void CreateInputObject ( int nRoleTyoe, GameObject joyGO, GameObject touchGO)
    {
        // When s_LoadScene is true both fields stay null, and UpdateMouseInput then returns at
        // once.
        if (GameSceneManager.s_LoadScene == false)
        {
            GameObject goja = ((GameObject)GameObject.Instantiate(joyGO));
            m_joystickLeft = goja.GetComponent(typeof(Joystick)) as Joystick;
        }

        if (GameSceneManager.s_LoadScene == false)
        {
            GameObject gota = ((GameObject)GameObject.Instantiate(touchGO));
            m_touchPad = gota.GetComponent(typeof(RightTouchpad)) as RightTouchpad;
            m_touchPad.setRoleType(nRoleTyoe);
        }
    }

    public void OnDisable()
    {
        if (m_joystickLeft != null)
        {
            m_joystickLeft.enabled = false;
        }
        if ( m_touchPad != null )
        {
            m_touchPad.enabled = false;
        }
    }

    public void OnEnable()
    {
        if (m_joystickLeft != null)
        {
            m_joystickLeft.enabled = true;
        }
        if (m_touchPad != null)
        {
            m_touchPad.enabled = true;
        }
    }

	private void UpdateMouseInput()
    {
        if( m_touchPad == null )
        {
            return;
        }

		//按下鼠标左键
		if(m_State == false && m_touchPad.tapCount > 0)
		{
            MouseDown();
        }
		//弹起鼠标左键
        else if (m_touchPad.tapCount <=  0)
		{
            MouseUp();
        }
	}
		
	/////////////Key input
	public void UpdateKeyInput ()
	{
	}

	private void MouseDown ()
	{
		this.m_State = true;

		m_ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// The mask 1 << 11 limits the raycast to layer 11 only.
		if (Physics.Raycast (m_ray, out m_raycastHit, Mathf.Infinity, 1 << 11)) 
		{
			if (m_raycastHit.collider.tag == "Terrain") 
			{
				m_tempVect3 = m_raycastHit.point;
				// Setting y to the hero's height keeps the direction horizontal: a hit at (5,2,0)
				// with the hero at (0,1,0) gives (5,0,0), normalized to (1,0,0).
				m_tempVect3.y =  Hero.MyHero.heroObj.transform.position.y;
				m_tempVect3 = (m_tempVect3 - Hero.MyHero.heroObj.transform.position);
				m_tempVect3.Normalize();
				m_PlayerCtrl.SetFaceDir( m_tempVect3, false );
			}
		}

		// The press is forwarded even when the ray misses or hits something other than terrain.
		m_PlayerCtrl.MouseDown ();
        
    }

    private void MouseUp()
    {
        m_State = false;
        m_PlayerCtrl.MouseUp();
    }

    private void RightMouseDown()
    {
        m_PlayerCtrl.RightMouseDown();
    }

    private void RightMouseUp()
    {
        m_PlayerCtrl.RightMouseUp();
    }
}
