/*
 * Draws a full-screen quad just in front of the main camera whose vertex color pulses as a
 * warning. A blood color fades in and out repeatedly while HP is at or below 20%, and a magic
 * color pulses once when the hero lacks MP. Hero events set the effect type and reset the pulse;
 * Update rebuilds the quad each frame while an effect runs, and OnWillRenderObject advances the
 * alpha. Blood replaces a running magic pulse, but a magic request is ignored while any effect is
 * active.
 */
using UnityEngine;

public class HeroStatusLight : MonoBehaviour
{
    private enum SHADOW_TYPE
    {
        NONE,
        BLOOD,
        MAGIC
    }

    /// <summary>
    /// Null until the first Fill finds or adds the renderer, so enable calls made before then are
    /// skipped.
    /// </summary>
    MeshRenderer meshRender = null;
    public Material m_Mat = null;
    /// <summary>
    /// Alpha per second while fading in; at 2 the fade from 0 to 1 takes half a second.
    /// </summary>
    public float m_addAlphaSpeed = 2f;
    public float m_reduceAlpahSpeed = 1f;
    public Color bloodTipColor = Color.red;
    public Color magicTipColor = Color.blue;

    private Color m_Color = Color.red;
    private SHADOW_TYPE m_ShadowType = SHADOW_TYPE.NONE;
    /// <summary>
    /// Pulse phase: 0 fading in, 1 fading out, 2 (magic only) finished.
    /// </summary>
    private int curMagicFrame = 0;

    /// <summary>
    /// Distance beyond the near clip plane at which the quad's corners are placed.
    /// </summary>
    private float offset = 10f;

    MeshFilter mf = null;
    Mesh mesh = null;

    // Update is called once per frame
    void Update()
    {
        if (m_ShadowType == SHADOW_TYPE.NONE)
            return;

        Fill();
    }

    void CheckHeroBlood()
    {
        // Example: 200 of 1000 HP gives 0.2 and starts the warning. Entering BLOOD resets alpha
        // and phase, while staying in it leaves the running pulse alone.
        if ((float)Hero.MyHero.HP / (float)Hero.MyHero.MaxHP <= 0.2f)
        {
            if (m_ShadowType != SHADOW_TYPE.BLOOD)
            {
                m_ShadowType = SHADOW_TYPE.BLOOD;
                if (meshRender != null)
                {
                    meshRender.enabled = true;
                }
                m_Color.r = bloodTipColor.r;
                m_Color.g = bloodTipColor.g;
                m_Color.b = bloodTipColor.b;
                m_Color.a = 0;
                curMagicFrame = 0;
            }
        }
        else
        {
            // Recovering HP only clears the blood warning and leaves a magic pulse untouched.
            if (m_ShadowType == SHADOW_TYPE.BLOOD)
            {
                if (meshRender != null)
                {
                    meshRender.enabled = false;
                }
                m_ShadowType = SHADOW_TYPE.NONE;
            }
        }
    }

    void Start()
    {
        // These are static events, so OnDestroy removes the same handlers.
        Hero.onMpNotEnough += OnMpNotEnough;
        Hero.OnDamageBlood += CheckHeroBlood;
        Hero.onAttrDataChanged += OnAttrUpdate;
    }

    void OnAttrUpdate(Hero.E_ATTR_DATA type)
    {
        if (type == Hero.E_ATTR_DATA.HP)
        {
            CheckHeroBlood();
        }
    }

    void OnDestroy()
    {
        Hero.onMpNotEnough -= OnMpNotEnough;
        Hero.OnDamageBlood -= CheckHeroBlood;
        Hero.onAttrDataChanged -= OnAttrUpdate;
    }

    void OnMpNotEnough()
    {
		//红蓝药提示声音
		Hero.PlaySound (221);

		// The sound still plays when the overlay is busy.
		if (m_ShadowType != SHADOW_TYPE.NONE)
            return;
        m_ShadowType = SHADOW_TYPE.MAGIC;
        curMagicFrame = 0;
        m_Color = magicTipColor;
        m_Color.a = 0;

        if (null != meshRender)
        {
            meshRender.enabled = true;
        }
    }

	void Fill()
	{
		if(CameraController.m_Can == null)
		{
			return;
		}
		if(this.gameObject == null)
		{
			return;
		}
		if(mesh == null)
		{
			mesh = new Mesh();
		}
		mesh.Clear ();
		// Each screen corner is projected at the same depth, so the quad covers the view whatever
		// the camera's position or rotation.
		var leftDown = CameraController.m_Can.ScreenToWorldPoint(new Vector3(0, 0, CameraController.m_Can.nearClipPlane + offset));
		var rightDown = CameraController.m_Can.ScreenToWorldPoint(new Vector3(Screen.width, 0, CameraController.m_Can.nearClipPlane + offset));
		var leftUp = CameraController.m_Can.ScreenToWorldPoint(new Vector3(0, Screen.height, CameraController.m_Can.nearClipPlane + offset));
		var rightUp = CameraController.m_Can.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, CameraController.m_Can.nearClipPlane + offset));
		
		Vector3[] vectices = new Vector3[4] {leftUp, rightUp, rightDown, leftDown};
		int[] triangles = new int[6]{0,1,2,0,2,3};
		Vector2[] uv = new Vector2[4]{new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1)};

		mesh.vertices = vectices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		//只需要计算渐变
		mesh.colors = new Color[4]{m_Color, m_Color, m_Color, m_Color};
		// The filter and renderer are looked up every frame and added if missing; this is where
		// meshRender first gets a value.
		mf = this.gameObject.GetComponent<MeshFilter>();
		if(null == mf)
		{
			mf = this.gameObject.AddComponent<MeshFilter>();
		}
		mf.mesh = mesh;
		meshRender = this.gameObject.GetComponent<MeshRenderer>();
		if(meshRender == null)
		{
			meshRender = this.gameObject.AddComponent<MeshRenderer>();
		}
		meshRender.material = m_Mat;
		// Identity rotation and unit scale let the world-space corners serve as local vertices.
		this.transform.rotation = Quaternion.identity;
		this.transform.localScale = Vector3.one;
		this.transform.position = (1e-5f) * CameraController.m_Can.transform.forward.normalized; 
	}

    /// <summary>
    /// Alpha changed here is written into the mesh colors by the next Fill.
    /// </summary>
    private void OnWillRenderObject()
    {
        switch (m_ShadowType)
        {
            case SHADOW_TYPE.BLOOD:
                ProcessBlood();
                break;
            case SHADOW_TYPE.MAGIC:
                ProcessMagic();
                break;
        }
    }

    /// <summary>
    /// Loops 0 to 1 and back for as long as BLOOD is set, clamping alpha to 0..1; with default
    /// speeds that is 0.5 s up and 1 s down.
    /// </summary>
    void ProcessBlood()
    {
        if (curMagicFrame == 0)    //阶段0
        {
            m_Color.a += Time.deltaTime * m_addAlphaSpeed;
            if (m_Color.a > 1f)
            {
                m_Color.a = 1f;
                curMagicFrame = 1;
            }
            return;
        }

        if (curMagicFrame == 1)    //阶段1
        {
            m_Color.a -= Time.deltaTime * m_reduceAlpahSpeed;
            if (m_Color.a < 0)
            {
                m_Color.a = 0;
                curMagicFrame = 0;
            }
        }
    }

    /// <summary>
    /// Same fade as blood but stops after one cycle: phase 2 hides the renderer and returns to
    /// NONE, and the type is reset only when the renderer exists.
    /// </summary>
    void ProcessMagic()
    {

        if (curMagicFrame == 2)
        {
            if (null != meshRender)
            {
                meshRender.enabled = false;
                m_ShadowType = SHADOW_TYPE.NONE;
            }
            return;
        }

        if (curMagicFrame == 0)    //阶段0
        {
            m_Color.a += Time.deltaTime * m_addAlphaSpeed;
            if (m_Color.a > 1f)
            {
                m_Color.a = 1f;
                curMagicFrame = 1;
            }
            return;
        }

        if (curMagicFrame == 1)    //阶段1
        {
            m_Color.a -= Time.deltaTime * m_reduceAlpahSpeed;
            if (m_Color.a < 0)
            {
                m_Color.a = 0;
                curMagicFrame = 2;
            }
        }
    }
}
