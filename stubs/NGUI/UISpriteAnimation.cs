// Replaces NGUI: UISpriteAnimation, which flips a sprite through the atlas sprites whose names start with a prefix, with this project's end-of-animation callback.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the frames (atlas sprites starting with namePrefix, in name order) at framesPerSecond.
/// Each time the last frame has been shown mFrameEnd is called; the animation then starts over
/// when loop, otherwise stays on the last frame. An animation without frames ends at once.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
	public delegate void FrameEnd();

	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	/// <summary>
	/// Called when the animation has shown its last frame.
	/// </summary>
	public FrameEnd mFrameEnd;

	UISprite mSprite;
	List<string> mFrames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	bool mEnded = false;

	void Start()
	{
		RebuildFrames();
	}

	void Update()
	{
		if (mEnded) return;
		if (mSprite == null) RebuildFrames();
		if (mFrames.Count == 0 || framesPerSecond <= 0)
		{
			End();
			return;
		}
		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate && !mEnded)
		{
			mDelta -= rate;
			if (mIndex + 1 < mFrames.Count)
			{
				++mIndex;
				mSprite.spriteName = mFrames[mIndex];
			}
			else
			{
				End();
			}
		}
	}

	void End()
	{
		if (loop)
		{
			mIndex = 0;
			if (mFrames.Count > 0) mSprite.spriteName = mFrames[0];
		}
		else
		{
			mEnded = true;
		}
		if (mFrameEnd != null) mFrameEnd();
	}

	/// <summary>
	/// Starts over from the first frame.
	/// </summary>
	public void Reset()
	{
		RebuildFrames();
		mDelta = 0f;
		mIndex = 0;
		mEnded = false;
		if (mSprite != null && mFrames.Count > 0) mSprite.spriteName = mFrames[0];
	}

	void RebuildFrames()
	{
		mSprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		List<string> names = mSprite.atlas.spriteNames;
		for (int i = 0; i < names.Count; ++i)
		{
			if (string.IsNullOrEmpty(namePrefix) || names[i].StartsWith(namePrefix)) mFrames.Add(names[i]);
		}
		mFrames.Sort(string.CompareOrdinal);
	}
}
