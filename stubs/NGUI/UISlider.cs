// Replaces NGUI: UISlider (2.x), a progress bar / slider with a 0..1 value.
using UnityEngine;

/// <summary>
/// Keeps sliderValue, from 0 (empty) to 1 (full).
/// </summary>
public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp01(value); }
	}
}
