/*
 * Applies mTextColor to the TextMesh's material once at Start, then removes itself, so later
 * changes to the color field have no effect.
 */
using UnityEngine;

public class Text3DStyle : MonoBehaviour {
	public Color mTextColor = Color.white;
	
	// Use this for initialization
	void Start () {
		TextMesh t = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		if (t != null)
		{
			t.renderer.material.color = mTextColor;	
		}
		
		Destroy(this);
		
	}
}
