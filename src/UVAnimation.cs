/*
 * Plays a sprite-sheet animation on _MainTex and keeps the object turned toward the camera. Start
 * sets the tiling to one cell; every m_Speed seconds, Update moves the offset to the next cell,
 * wrapping after m_Col * m_Row cells.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {
    public float m_Speed = 0.1f;
    public int m_Col;
    public int m_Row;
    Vector2 m_Offset;
    Vector2 m_Tiling;
    int m_CurCount;
    int m_MaxCount;
    private float m_CalTime;
    Camera m_CameraToLook;
	
	// Use this for initialization
	void Start () 
    {
        // m_Col and m_Row must be above zero: 1f / 0 gives infinity, and m_CurCount % 0 throws in
        // Update.
        m_Tiling.x = 1f / m_Col;
        m_Tiling.y = 1f / m_Row;
        gameObject.renderer.material.SetTextureScale("_MainTex", m_Tiling);
        m_CurCount = 0;
        m_MaxCount = m_Col * m_Row;
        m_Offset.x = 0;
        m_Offset.y = 0;

        m_CameraToLook = Camera.main;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.time >= m_CalTime)
        {
            // The cell index maps to column index % m_Col and row index / m_Col. For example, with
            // 4 columns and 2 rows the tiling is (0.25, 0.5), and cell 5 gives the offset (0.25,
            // 0.5).
            m_Offset.x = (m_CurCount % m_Col) * m_Tiling.x;
            m_Offset.y = (m_CurCount / m_Col) * m_Tiling.y;
            m_CurCount++;
            if (m_CurCount >= m_MaxCount) m_CurCount = 0;
            gameObject.renderer.material.SetTextureOffset("_MainTex", m_Offset);
            m_CalTime = Time.time + m_Speed;
        }

        v3 = m_CameraToLook.transform.forward;
        v3 = -v3;
        // Points the object's forward opposite the camera's view direction, so it stays parallel
        // to the screen.
        transform.rotation = Quaternion.LookRotation(v3);
	}
    Vector3 v3;
}
