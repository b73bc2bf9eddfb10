/*
 * Holds effect references and a faint duration; PerformShake emits particles from shakeEffect.
 */
using UnityEngine;

public class PlayerSkills : MonoBehaviour
{
    public ParticleEmitter shakeEffect;
    public Transform       EffectPos;
	public Transform	   perfarmTr;
	public float FaintTime = 3f;
	
	void Start ()
	{
	}
	
	public void PerformShake ()
	{
		shakeEffect.Emit();
	}
}
