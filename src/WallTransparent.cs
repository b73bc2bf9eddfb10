/*
 * Fades a building's child meshes to partial transparency and back. FadeOut swaps each renderer's
 * shader for Transparent/Diffuse, keeping the originals the first time, and sets the target alpha
 * to 0.3. FadeIn restores the saved shaders and sets the target to 1. Update eases the current
 * alpha toward the target with SmoothDamp and writes it into every renderer that is still using
 * the transparent shader.
 */
using UnityEngine;

public class WallTransparent : MonoBehaviour 
{
	//是否完全遮挡的建筑

	Shader[] shader;
	MeshRenderer[] rs;
	float currentVelocity;
	bool shaderSaved = false;
	public float time = 0.2f;
	float target = 1;
	float current = 1;
	
    void Awake()
    {
		rs = transform.GetComponentsInChildren<MeshRenderer>();
		// One saved shader slot per child MeshRenderer.
		shader = new Shader[rs.Length];
        // Awake already saves and swaps the shaders, so the meshes start on the transparent shader
        // at full alpha.
        SaveShader();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (target != current)
		{
			if (rs != null)
			{
				// time is the smoothing duration and 10 caps the change per second.
				current = Mathf.SmoothDamp(current, target, ref currentVelocity, time, 10);
				ResetAlph(current);
			}
		}
		
	}
	
    void FadeIn()
    {
		ResetShader();
		target = 1;
    }
	
    void FadeOut()
    {
		SaveShader();
		target = 0.3f;
    }
	
	void SaveShader()
	{
		// The guard keeps a repeated FadeOut from overwriting the saved originals with the
		// transparent shader.
		if(!shaderSaved)
		{
			int index = 0;
			foreach (MeshRenderer r in rs) {
				shader[index] = r.material.shader;
				r.material.shader = Shader.Find("Transparent/Diffuse");
				index++;
			}
			shaderSaved = true;
		}
	}

	void ResetShader()
	{
		// Renderers are fetched again here, and the saved shaders are matched to them by position,
		// which relies on the same children appearing in the same order.
		rs = gameObject.GetComponentsInChildren<MeshRenderer>();
		int index = 0;
		foreach (MeshRenderer r in rs) {
			r.material.shader = shader[index];
			index++;
		}
		shaderSaved = false;
	}

	void ResetAlph(float a)
	{
		foreach (MeshRenderer r in rs) {
			if(r.material.shader.name.Equals("Transparent/Diffuse"))
			{
				Color c = r.material.color;
				c.a = a;
				r.material.color = c;
			}
		}
	}
}
