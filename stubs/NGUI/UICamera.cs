// Replaces NGUI: UICamera, which turns touches on UI objects into events (OnPress, OnClick, OnSelect) sent to them.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// There is no screen to hit-test here: the host taps an object by calling Tap, which delivers
/// the press, release and click to that object the way a touch on it does. Each frame, while
/// touches are allowed and no UI drag is running, the world touch handler (s_Touch) gets its
/// UpdateTouch, after the UI.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// One touch (or the mouse): where it is, what it went down on and what it is over.
	/// </summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject pressed;
		public GameObject current;
	}

	static List<UICamera> mList = new List<UICamera>();
	static GameObject mSel;
	static GameObject mHover;

	/// <summary>
	/// The touch whose event is being delivered (null outside event delivery).
	/// </summary>
	public static MouseOrTouch currentTouch = null;

	/// <summary>
	/// Id of that touch: -1 for the left mouse button, otherwise the finger id.
	/// </summary>
	public static int currentTouchID = -1;

	/// <summary>
	/// Camera that delivered the current event.
	/// </summary>
	public static Camera currentCamera = null;

	/// <summary>
	/// False while the scene is switching: taps are then ignored.
	/// </summary>
	public static bool CanTouch = true;

	/// <summary>
	/// True while a UI drag is running; the world touch handler is then not updated.
	/// </summary>
	public static bool s_Draging = false;

	/// <summary>
	/// World touch handler, updated (UpdateTouch) after the UI each frame.
	/// </summary>
	public static MonoBehaviour s_Touch = null;

	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = camera;
			return mCam;
		}
	}

	/// <summary>
	/// The selected object (the last one pressed); changing it sends OnSelect(false) to the old one
	/// and OnSelect(true) to the new one.
	/// </summary>
	public static GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			if (mSel != null) Notify(mSel, "OnSelect", false);
			mSel = value;
			if (mSel != null) Notify(mSel, "OnSelect", true);
		}
	}

	/// <summary>
	/// Whether the pointer is over this object (the last object tapped).
	/// </summary>
	public static bool IsHighlighted(GameObject go)
	{
		return go != null && mHover == go;
	}

	/// <summary>
	/// The UI camera whose camera draws the layer.
	/// </summary>
	public static UICamera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		for (int i = 0; i < mList.Count; ++i)
		{
			UICamera cam = mList[i];
			Camera uc = cam.cachedCamera;
			if (uc != null && (uc.cullingMask & mask) != 0) return cam;
		}
		return null;
	}

	/// <summary>
	/// Sends the event to the object's scripts (UIEventListener and any script with that method).
	/// </summary>
	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// What a tap on the object does: it goes down on it (OnPress(true), and it becomes the
	/// selected object), comes up on it (OnPress(false)) and so is clicked (OnClick). An object
	/// whose collider is switched off is not hit, as on a device.
	/// </summary>
	public static void Tap(GameObject go)
	{
		if (go == null || !CanTouch) return;
		Collider col = go.GetComponent<Collider>();
		Collider2D col2 = go.GetComponent<Collider2D>();
		if ((col != null && !col.enabled) || (col2 != null && !col2.enabled)) return;
		UICamera cam = FindCameraForLayer(go.layer);
		currentCamera = cam != null ? cam.cachedCamera : null;
		MouseOrTouch touch = new MouseOrTouch();
		if (currentCamera != null) touch.pos = currentCamera.WorldToScreenPoint(go.transform.position);
		touch.pressed = go;
		touch.current = go;
		currentTouch = touch;
		currentTouchID = -1;
		mHover = go;

		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);

		currentTouch = null;
	}

	void Awake()
	{
		mList.Add(this);
	}

	void OnDestroy()
	{
		mList.Remove(this);
	}

	void Update()
	{
		// Only the first UI camera drives the world touch handler, once a frame.
		if (mList.Count == 0 || mList[0] != this) return;
		if (CanTouch && !s_Draging && s_Touch != null && s_Touch.enabled && s_Touch.gameObject.activeInHierarchy)
			s_Touch.SendMessage("UpdateTouch", SendMessageOptions.DontRequireReceiver);
	}
}
