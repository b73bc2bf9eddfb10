using System.Collections;
using UnityEngine;
using System.Linq.Expressions;
using System.Collections.Generic;


public class Projectile : MonoBehaviour
{
	public float Distance = 0.3f;
	//if the projectile does not hit an enemy for some reason, such as, it is way off course or trying to hit a dead mob, destroy it after several seconds so that it won't stay in the world for ever
	public float LifeTime = 3f;
	public float Speed, curveAngle;

	Transform attTarget, thiTransfor;

	int dmageValue;

	Vector3 lastTargetPosition;

	float initialTargetDist;

	bool hitTarget;

	float lastDestoryTime;
	
	float pi = Mathf.PI;

	void Start ()
	{
		
	}

	void OnEnable ()
	{
		thiTransfor = transform;
		gameObject.tag = "Projectile";
		//some bullets need to curve or project to form a curved trajectory. 
		//angle about each bullet turn your own
		curveAngle = Mathf.Clamp (curveAngle, 0f, 65f);
		// The lifetime timer and hit flag reset on enable, because pooled projectiles are reused.
		lastDestoryTime = Time.time;
		hitTarget = false;
	}

	public void Initiate (int dmg)
	{
		dmageValue = dmg;
	}

	public void InitShootTarget (Transform t)
	{
		if (t != null) {
			attTarget = t;
			lastTargetPosition = attTarget.position;
			
			initialTargetDist = Vector3.Distance (thiTransfor.position, lastTargetPosition);
		} else {
			// With a null target, the object goes back to the pool, yet the coroutine below still
			// starts.
			ObjectPool.poolHandle.DestroyObject (gameObject);
		}

		StartCoroutine (DelayedUpdate ());
	}

	IEnumerator DelayedUpdate ()
	{
		while (true) {
			//when a projectile is very close to its target (less than Distance) and has not hit its target, run the hit function (see below)
			if (Vector3.Distance (thiTransfor.position, lastTargetPosition) < Distance && !hitTarget) {
				Hit ();
			}
		
			float targetDist = 0f;
		
			//update projectiles target that handles whether the projectile should be pointed at a moving enemy or pointed to the last known position of the enemy
			if (attTarget != null) {
				targetDist = Vector3.Distance (thiTransfor.position, attTarget.position);
				//as long as the target is not null, it will always point towards the current position
				Quaternion dir = Quaternion.LookRotation (attTarget.position - thiTransfor.position);
				thiTransfor.rotation = dir;
			
				//store position in case the target dies
				lastTargetPosition = attTarget.position;
		
			} else {
				//if the enemy is dead, the follow the last known enemy position
				targetDist = Vector3.Distance (thiTransfor.position, lastTargetPosition);
				Quaternion dir = Quaternion.LookRotation (lastTargetPosition - thiTransfor.position);
				thiTransfor.rotation = dir;
			}
		
			//point the projectile slightly upward if needed so it curves			
			float xt = -90f + curveAngle * Mathf.Sin (0.6f * pi * ((initialTargetDist - targetDist) / initialTargetDist + 0.3f * pi));	
		
			//lets adjust the curve of the projectile itself if needed
			Vector3 newEuler = thiTransfor.rotation.eulerAngles;	
			newEuler.x -= xt;
			Quaternion aimRotation = Quaternion.Euler (newEuler.x, newEuler.y, newEuler.z);
			thiTransfor.rotation = aimRotation;

			// The projectile moves along its local up axis, not forward, because of the -90 pitch
			// offset.
			thiTransfor.Translate (Vector3.up * Speed * Time.deltaTime);
		
			if (Time.time > lastDestoryTime + LifeTime) {
				ObjectPool.poolHandle.DestroyObject (gameObject);
				// The timer is reset so a projectile still running its coroutine is not returned
				// to the pool again every frame.
				lastDestoryTime = Time.time;
			}
		
			yield return null;
		}
	}

	//hit function
	void Hit ()
	{
		//hitTarget is a boolean variable to make sure that multiple projectiles don't hit the same target repeatedly, use for AOE
		hitTarget = true;
	
		if (attTarget != null) {
			Health targetHealthPoint = (Health)attTarget.gameObject.GetComponent (typeof(Health));
		
			//apply the damage set through Initiate to the target's health
			if (targetHealthPoint) {
				// The knockback direction is the opposite of the projectile's forward.
				targetHealthPoint.OnDamage (dmageValue, -thiTransfor.forward);
			}
		
		}
	
		ObjectPool.poolHandle.DestroyObject (gameObject);
	}
}
