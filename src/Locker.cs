using UnityEngine;

/// <summary>
/// Holds no state or behaviour.
/// </summary>
public class Locker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
