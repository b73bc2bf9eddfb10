// Stands in for the Unity engine: Camera (state holder; Camera.main is the enabled camera tagged MainCamera).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		internal float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// depth, cullingMask and clearFlags are only stored, since nothing here renders, sorts
		/// cameras or culls.
		/// </summary>
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		internal float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
		internal Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.LiveObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if ((object)c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// Viewport (0..1) <-> screen pixels <-> world, with a pinhole (or orthographic) projection.
		internal Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			if (halfH == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * halfW), 0.5f + local.y / (2f * halfH), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float z = position.z;
			float halfH = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		internal Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		internal Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
		}

		internal Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			// The perspective ray starts at the camera position, while Unity's starts on the near
			// clip plane.
			return new Ray(transform.position, far - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
