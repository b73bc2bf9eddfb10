/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class WingInfo : MonoBehaviour {
    
    void Start () {
	
	}
	
	void Update () {
	    
	}
}
