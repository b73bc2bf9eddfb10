using UnityEngine;

public class BoxContent : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	

}
