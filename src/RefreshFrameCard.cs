using UnityEngine;

/// <summary>
/// Card holding a localised title and a grid of entries.
/// </summary>
public class RefreshFrameCard : MonoBehaviour {
    public UILocalize title;
    public UIGrid root;
	// Use this for initialization
	void Start () {
	    
	}
	

}
