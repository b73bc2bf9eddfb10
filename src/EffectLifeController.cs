/*
 * Destroys its GameObject showtime seconds after Start; the delay is read once, when Start runs.
 */
using UnityEngine;
using System.Collections;

public class EffectLifeController : MonoBehaviour {


	public float showtime=1f;//程序动态添加组件的时候，修改这个数值

	void Start ()
	{
		StartCoroutine(OnController());
	}

	IEnumerator OnController()
	{
		yield return new WaitForSeconds(showtime);
        Destroy(gameObject);
		yield break;
	}

}
