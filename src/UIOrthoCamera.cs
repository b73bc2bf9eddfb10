using UnityEngine;

/// <summary>
/// Attaching this script to a camera will force it to use orthographic mode, adjusting its size based on the specified resolution.
/// </summary>

[AddComponentMenu("NGUI/UI/Orthographic Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIOrthoCamera : MonoBehaviour
{
	Camera mCam;
	Transform mTrans;

	/// <summary>
	/// Forces orthographic mode once, when the component starts.
	/// </summary>
	void Start ()
	{
		mCam = camera;
		mTrans = transform;
		mCam.orthographic = true;
	}

	void Update ()
	{
		float adjustedBottom = mCam.rect.yMin * Screen.height;
		float adjustedTop = mCam.rect.yMax * Screen.height;
		// Half the viewport's pixel height times the vertical scale, e.g. a full-screen 720px
		// camera at scale 0.5 gives 180.
		float size = (adjustedTop - adjustedBottom) * 0.5f * mTrans.lossyScale.y;
		if (!Mathf.Approximately(mCam.orthographicSize, size))
		{
			mCam.orthographicSize = size;
		}
	}
}
