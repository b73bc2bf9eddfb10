 /*
  * Shows one box of the rain splash effect: it takes the parent RainsplashManager's pre-generated
  * mesh on Start, then stays disabled except while visible.
  */
 using UnityEngine;

public class RainsplashBox : MonoBehaviour 
{
	private MeshFilter mf;
	private RainsplashManager manager;
	
	public void Start () 
	{
		transform.localRotation = Quaternion.identity;
		manager = transform.parent.GetComponent<RainsplashManager>();
		mf = GetComponent<MeshFilter>();
		mf.sharedMesh = manager.GetPreGennedMesh();
		this.enabled = false;
	}
	
	public void OnBecameVisible () 
	{
		this.enabled = true;
	}
	
	public void OnBecameInvisible () 
	{
		this.enabled = false;
	}

	public void OnDrawGizmos()
	{
		if (transform.parent) 
		{
			manager = transform.parent.GetComponent<RainsplashManager>();
			
			Gizmos.color = new Color (0.5f, 0.5f, 0.65f, 0.5f);
			
			if (manager) 
			{
				// The box is raised by half of areaHeight along up so its base sits at the
				// transform; areaHeight 4 puts the centre 2 units up.
				Gizmos.DrawWireCube(transform.position + transform.up * manager.areaHeight * 0.5f, new Vector3 (manager.areaSize, manager.areaHeight, manager.areaSize));
			}
		}	
	}
	
}
