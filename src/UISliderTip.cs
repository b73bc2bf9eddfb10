using UnityEngine;

public class UISliderTip : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
        // Start runs only once, so later reactivation keeps the tip shown.
        this.gameObject.SetActive(false);
	}
	
}
