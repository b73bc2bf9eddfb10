/*
 * Fades the walls in m_WallsToHide out while a qualifying player is inside the trigger, and back
 * in after the player leaves. Entering swaps every wall material to a transparent shader and
 * starts lowering alpha; Update deactivates the walls once alpha hits 0. Leaving reactivates the
 * walls, raises alpha to 0.7 and then restores the Diffuse shader. m_tmpa carries over between
 * fades, so a reversed fade starts from the current alpha.
 */
using UnityEngine;

public class HideWall : MonoBehaviour {

	public GameObject[] m_WallsToHide;
	public float m_Speed = 1.0f;
	private bool m_Fading;
	private bool m_FadeInOut = true;

	/// <summary>
	/// Current wall alpha. It starts at 1, and after any fade it stays between 0 and 0.7.
	/// </summary>
	private float m_tmpa;

	private Color m_tmpColor;
	
	private int i;
	private int j;

    private Shader shader1;
    private Shader shader2;
	
	// Use this for initialization
	void Start () {
		m_tmpa = 1.0f;

        shader1 = Shader.Find("Diffuse");
        shader2 = Shader.Find("Transparent/Diffuse");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_Fading) 
		{
			if ( m_FadeInOut ) 
			{
				// For example, with m_Speed 1 a full fade from 1 to 0 takes about one second.
				m_tmpa -= Time.deltaTime * m_Speed;
				if( m_tmpa < 0 ) 
				{
					m_tmpa = 0;
				}
			}
			else 
			{
				m_tmpa += Time.deltaTime * m_Speed;
				if( m_tmpa > 0.7f ) 
				{
					m_tmpa = 0.7f;
				}
			}
			
			// renderer.materials returns this renderer's own material instances, so the alpha
			// change does not reach other objects sharing the material.
			for( i=0; i < m_WallsToHide.Length; i++)
			{
				for( j = 0; j < m_WallsToHide[i].renderer.materials.Length; j++ )
				{
					m_tmpColor = m_WallsToHide[i].renderer.materials[j].color;
					m_tmpColor.a = m_tmpa;
					m_WallsToHide[i].renderer.materials[j].color = m_tmpColor;
				}
			}
			if(m_FadeInOut && m_tmpa <= 0)
			{
				m_Fading = false;
				for( i=0; i < m_WallsToHide.Length; i++)
				{
					m_WallsToHide[i].SetActive(false);
				}
			}
			else if(!m_FadeInOut && m_tmpa >= 0.7f)
			{
				m_Fading = false;
				for( i=0; i < m_WallsToHide.Length; i++)
				{
					for( j = 0; j < m_WallsToHide[i].renderer.materials.Length; j++ )
					{
						// Swapping back to the opaque Diffuse shader happens only after alpha
						// reaches 0.7.
						m_WallsToHide[i].renderer.materials[j].shader = shader1;
					}
				}
			}
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if( other.CompareTag("Player") ) 
		{
			bool tFlag = true;
			// In multiplayer, only a collider whose RoleData has IsMaster set counts; one without
			// RoleData is ignored.
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data != null && data.IsMaster == true)
					{          
						tFlag = true;
					}
				else
					{
						tFlag = false;
					}
			}
			if (tFlag)
			{
				m_FadeInOut = true;
				m_Fading = true;
				for( i=0; i < m_WallsToHide.Length; i++)
				{
					for( j = 0; j < m_WallsToHide[i].renderer.materials.Length; j++ )
					{
						m_WallsToHide[i].renderer.materials[j].shader = shader2;
					}
				}
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player")) 
		{
			bool tFlag = true;
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data != null && data.IsMaster == true)
					{          
						tFlag = true;
					}
				else
					{
						tFlag = false;
					}
			}
			if(tFlag)
			{
				m_FadeInOut = false;
				m_Fading = true;
				for( i=0; i < m_WallsToHide.Length; i++)
				{
					// The walls are reactivated at once so the fade-in is seen, and they keep the
					// transparent shader until Update finishes.
					m_WallsToHide[i].SetActive(true);
				}
			}
		}
	}
}
