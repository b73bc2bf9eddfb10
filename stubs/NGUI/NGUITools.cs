// Replaces NGUI: NGUITools, NGUI's helper functions, with the helpers this project added to it (grey-out, effects, colours).
using UnityEngine;

/// <summary>
/// Helper functions for the UI.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// There is no audio device here, so nothing is played.
	/// </summary>
	public static void PlaySound(AudioClip clip) { PlaySound(clip, 1f, null); }

	public static void PlaySound(AudioClip clip, float volume) { PlaySound(clip, volume, null); }

	/// <summary>
	/// Plays the clip at the volume at the object (at the listener when null). There is no audio
	/// device here, so nothing is played.
	/// </summary>
	public static void PlaySound(AudioClip clip, float volume, GameObject go)
	{
	}

	/// <summary>
	/// Destroys the object; a GameObject is first taken off its parent, so it no longer counts as
	/// a child in the rest of this frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// Nearest component of type T on the object or one of its parents.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// First object named name at or below root, depth first.
	/// </summary>
	public static GameObject FindInChildren(Transform root, string name)
	{
		if (root == null) return null;
		if (root.name == name) return root.gameObject;
		for (int i = 0; i < root.childCount; ++i)
		{
			GameObject go = FindInChildren(root.GetChild(i), name);
			if (go != null) return go;
		}
		return null;
	}

	/// <summary>
	/// A copy of the prefab as a child of parent, at the parent's origin with no rotation and
	/// unit scale, on the parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// A copy of the template under parent, active, keeping the template's local position,
	/// rotation and scale.
	/// </summary>
	public static GameObject CreateGameObject(GameObject template, Transform parent)
	{
		GameObject go = (GameObject)Object.Instantiate(template);
		Transform t = go.transform;
		Transform src = template.transform;
		t.parent = parent;
		t.localPosition = src.localPosition;
		t.localRotation = src.localRotation;
		t.localScale = src.localScale;
		if (parent != null) go.layer = parent.gameObject.layer;
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Shows every widget at and below the object grey (gray true) or in its own colour again
	/// (gray false).
	/// </summary>
	public static void GrayGameObject(GameObject go, bool gray)
	{
		if (go == null) return;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (gray)
			{
				if (w.mGrayed) continue;
				w.mGrayed = true;
				w.mColorBeforeGray = w.color;
				w.color = ToGray(w.color);
			}
			else if (w.mGrayed)
			{
				w.mGrayed = false;
				w.color = w.mColorBeforeGray;
			}
		}
	}

	/// <summary>
	/// The colour's brightness, halved, as a grey: white becomes mid-grey.
	/// </summary>
	static Color ToGray(Color c)
	{
		float l = (c.r * 0.299f + c.g * 0.587f + c.b * 0.114f) * 0.5f;
		return new Color(l, l, l, c.a);
	}

	/// <summary>
	/// Text colours by index. The callers use 7 for a choice that is not available (grey, as
	/// GrayGameObject draws) and 8 for one that is (the normal white); no other index is used.
	/// </summary>
	public static Color ChooseColor(int index)
	{
		if (index == 7) return ToGray(Color.white);
		return Color.white;
	}

	/// <summary>
	/// Colour from six hex digits (RRGGBB) at offset in text, opaque.
	/// </summary>
	public static Color ParseColor(string text, int offset)
	{
		int r = (HexValue(text[offset]) << 4) | HexValue(text[offset + 1]);
		int g = (HexValue(text[offset + 2]) << 4) | HexValue(text[offset + 3]);
		int b = (HexValue(text[offset + 4]) << 4) | HexValue(text[offset + 5]);
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}

	static int HexValue(char c)
	{
		if (c >= '0' && c <= '9') return c - '0';
		if (c >= 'a' && c <= 'f') return c - 'a' + 10;
		if (c >= 'A' && c <= 'F') return c - 'A' + 10;
		return 0xF;
	}

	/// <summary>
	/// Restarts the effect from its first frame: the object is switched off and on again, and its
	/// particle systems play anew.
	/// </summary>
	public static void ResetGameObject(GameObject go)
	{
		if (go == null) return;
		go.SetActive(false);
		go.SetActive(true);
		ReSetGo(go);
	}

	/// <summary>
	/// Replays the particle systems and animations at and below the object from the start.
	/// </summary>
	public static void ReSetGo(GameObject go)
	{
		if (go == null) return;
		StopParticleSystem(go);
		PlayParticleSystem(go);
		Animation[] anims = go.GetComponentsInChildren<Animation>(true);
		for (int i = 0; i < anims.Length; ++i)
		{
			anims[i].Rewind();
			anims[i].Play();
		}
	}

	public static void PlayParticleSystem(GameObject go)
	{
		if (go == null) return;
		ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < ps.Length; ++i) ps[i].Play(false);
	}

	public static void StopParticleSystem(GameObject go)
	{
		if (go == null) return;
		ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0; i < ps.Length; ++i) ps[i].Stop(false);
	}

	/// <summary>
	/// Puts the children of the transform back at its origin (they are laid out again when shown).
	/// </summary>
	public static void ZeroTsPos(Transform t)
	{
		if (t == null) return;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).localPosition = Vector3.zero;
	}
}
