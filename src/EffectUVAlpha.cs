/*
 * Animates this renderer's material every frame. When the flags are set, it scrolls the main
 * texture offset in one of four directions and pulses the tint color's brightness between two
 * limits. Start clamps the limits once, and both effects then read those fixed values.
 */
using UnityEngine;

public class EffectUVAlpha : MonoBehaviour
{

    #region uv属性
    public bool m_GradeUV = false;
    public eUVMoveDir m_MoveDir = 0;
    public float m_UVSpeed = 0.1f;
    private Vector2 m_UVPix = Vector2.zero;
    #endregion

    #region alpha属性
    public bool m_GradeAlpha = false;
    public float m_MinAlpha = 0.0f;
    public float m_MaxAlpha = 1.0f;
    private float m_DistAlpha = 1.0f;//alpah的差值
    public float m_AlphaSpeed = 1.0f;
    private Color m_ShowColor = Color.white;

    #endregion

    void Start()
    {
        m_MinAlpha = Mathf.Clamp(m_MinAlpha, 0.0f, 1.0f);
        m_MaxAlpha = Mathf.Clamp(m_MaxAlpha, 0.0f, 1.0f);
        // The range is computed only here, so changing the limits later does not change the pulse.
        m_DistAlpha = m_MaxAlpha - m_MinAlpha;
    }

    void Update()
    {
        if (m_GradeUV)
        {
            UpdateGradeUV();
        }

        if (m_GradeAlpha)
        {
            UpdateGradeAlpha();
        }
    }

    private void UpdateGradeUV()
    {
        // The offset is the fractional part of time × speed, e.g. speed 0.1 at 12 s gives 0.2.
        // Left and Up negate it, and any unlisted direction moves like Right.
        switch (m_MoveDir)
        {
            case eUVMoveDir.MoveRight:
                float xPosRight = (Time.time * m_UVSpeed) % 1;
                m_UVPix.x = xPosRight;
                m_UVPix.y = 0;
                break;
            case eUVMoveDir.MoveLeft:
                float xPosLeft = (Time.time * m_UVSpeed) % 1;
                m_UVPix.x = -xPosLeft;
                m_UVPix.y = 0;
                break;
            case eUVMoveDir.MoveUp:
                float yPosUp = (Time.time * m_UVSpeed) % 1;
                m_UVPix.x = 0;
                m_UVPix.y = -yPosUp;
                break;
            case eUVMoveDir.MoveDown:
                float yPosDown = (Time.time * m_UVSpeed) % 1;
                m_UVPix.x = 0;
                m_UVPix.y = yPosDown;
                break;
            default:
                float xPos = (Time.time * m_UVSpeed) % 1;
                m_UVPix.x = xPos;
                m_UVPix.y = 0;
                break;
        }

        // Reading renderer.material gives this renderer its own material copy, so other objects
        // that share the material do not scroll.
        gameObject.renderer.material.SetTextureOffset("_MainTex", m_UVPix);
    }

    private void UpdateGradeAlpha()
    {
         //_TintColor
        float alpha = Mathf.PingPong(m_AlphaSpeed * Time.time, m_DistAlpha);
        // PingPong runs from 0 to the range and is then shifted by the minimum. With limits 0.2
        // and 0.8 and speed 1, time 1.5 s gives 0.3 + 0.2 = 0.5.
        alpha = alpha + m_MinAlpha;
        // Only red, green and blue carry the value; the alpha channel keeps its initial 1.
        m_ShowColor.r = alpha;
        m_ShowColor.g = alpha;
        m_ShowColor.b = alpha;

        gameObject.renderer.material.SetColor("_TintColor", m_ShowColor);

    }
}
