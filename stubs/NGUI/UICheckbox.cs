// Replaces NGUI: UICheckbox (2.x), a toggle that can be one of a radio group, with this project's "always" message.
using UnityEngine;

/// <summary>
/// Keeps isChecked. A change sends functionName(bool) to
/// eventReceiver, with current set to this checkbox. With a radioButtonRoot, checking it unchecks
/// the other checkboxes of that root, and a click does not uncheck it unless optionCanBeNone.
/// Every click also sends alwysFunctionName(alwyasParam) to eventReceiver, whether the state
/// changed or not.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	/// <summary>
	/// The checkbox whose message is being sent.
	/// </summary>
	public static UICheckbox current;

	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	/// <summary>
	/// False locks the checkbox: clicks on it are ignored.
	/// </summary>
	public bool CheckEanble = true;
	public string alwysFunctionName;
	public int[] alwyasParam;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	/// <summary>
	/// Applies startsChecked and sends it to the receiver. Runs once; callers may run it early by
	/// hand so the receiver hears the state at once.
	/// </summary>
	public void Start()
	{
		if (mStarted) return;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (!CheckEanble) return;
		if (enabled) isChecked = !mChecked;
		if (eventReceiver != null && !string.IsNullOrEmpty(alwysFunctionName))
		{
			UICheckbox prev = current;
			current = this;
			eventReceiver.SendMessage(alwysFunctionName, alwyasParam, SendMessageOptions.DontRequireReceiver);
			current = prev;
		}
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			// Before Start only the starting state is recorded.
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state) return;

		if (radioButtonRoot != null && state)
		{
			UICheckbox[] cbs = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < cbs.Length; ++i)
			{
				UICheckbox cb = cbs[i];
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}
		mChecked = state;

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			UICheckbox prev = current;
			current = this;
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
			current = prev;
		}
	}
}
