/*
 * Runs the role-selection scene. Start prepares shared managers and UI, shows the select-role
 * frame and resets each role model, and Update turns a tap or mouse release into a selection. A
 * point that hits a role collider is ignored when it also hits a UI collider; otherwise the hit
 * object's RoleSelectScript is selected.
 */
using UnityEngine;

public class SelectRoleController : MonoBehaviour 
{
	/// <summary>
	/// Holds the first instance to wake.
	/// </summary>
	public static SelectRoleController	instance;

	public 	GameObject[] 		selectRoleGos;

	private Camera 				m_UICamera;
	
	public Transform 			myRoleGo;
	public float 				myRoleCamTime	= 1f;
	
	void Start()
    {
		Localization.instance.Init();
		PrefabManager.Init();
		UIManager.Instance.LoadAllUI();
        GameConfig.Instance.Start();
		MessageBox.ClearAll();
		ToolTipManager.instance.HideTooltip();
		RoleSelectScript.s_Select = null;
		UIManager.Instance.Enable = true;

		// Depth clearing lets the 3D role scene show behind the UI camera; the guide scene uses
		// SolidColor instead.
		UICamera.FindCameraForLayer(GameDefine.GUI_LAYER).camera.clearFlags = CameraClearFlags.Depth;

		CommonUIManager.Instance.resetMusic = true;
		CommonUIManager.Instance.HideAll( true );
		CommonUIManager.Instance.HideTop();
		CommonUIManager.Instance.SwitchStatus = false;
		
		Camera.main.name = "Main Camera";
		Camera.main.gameObject.AddComponent<SKCameraController>();

		Init();
	}
	
	void Awake ()
	{
		if (null == instance)
            instance = this;
	}
	
	public void Init()
    {
		CommonUIManager.Instance.ShowUI( ID_FRAME.ID_SELECT_ROLE_FRAME , null , false );
		InitSelectRole();
	}
	
	
	private void InitSelectRole()
    {
		if ( null == selectRoleGos )
			return;
		foreach( GameObject go in selectRoleGos)
		{
			// Each element needs a RoleSelectScript on itself or a child, or this line throws a
			// NullReferenceException.
			go.GetComponentInChildren<RoleSelectScript>().ReStart();
			RoleSelectScript.s_Select = null;
		}
	}
	

	private bool IsTouchOnUI( Vector2 pos )
	{
		// Cached on first use. Mask 1024 has only bit 10 set, so only colliders on that layer
		// count as UI.
		if ( null == m_UICamera )
			m_UICamera = UICamera.FindCameraForLayer(GameDefine.GUI_LAYER).camera;
	    Ray ray = m_UICamera.ScreenPointToRay(pos);
        RaycastHit h;
		if( Physics.Raycast(ray, out h, Mathf.Infinity, 1024) )
        {
			return true;
		}
		return false;
	}
	
	private void UpdateSelectRole ()
	{
		if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) 
        {
				
				// Acts on any frame with a touch down, not only on release, and uses the first
				// touch.
				if (Input.touchCount > 0)
				{
						Touch touch = Input.GetTouch(0);
	            Ray ray = Camera.main.ScreenPointToRay(touch.position);
	            RaycastHit h;
				if(Physics.Raycast(ray, out h, Mathf.Infinity, 256))
	            {
						if ( IsTouchOnUI( touch.position ) )
							return;

						RoleSelectScript rss = h.collider.gameObject.GetComponent<RoleSelectScript>();
						if (rss != null)
						{
							rss.Select();
						}
					}
				}
		}
		else
        {
			if ( Input.GetMouseButtonUp(0) )
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		        RaycastHit h;
				if(Physics.Raycast(ray, out h, Mathf.Infinity, 256))
		        {
					if ( IsTouchOnUI( Input.mousePosition ) )
						return;
					RoleSelectScript rss = h.collider.gameObject.GetComponent<RoleSelectScript>();
					if (rss != null)
					{
						rss.Select();
					}
				}
			}
				
		}
	}
	
	void Update ()
	{
		UpdateSelectRole();
	}

}
