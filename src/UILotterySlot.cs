using UnityEngine;

/// <summary>
/// A slot of the lottery wheel: its icon, a description shown on click, and the highlight that
/// flashes and fades as the wheel passes (Transparent = false keeps it lit where the wheel stops).
/// </summary>
public class UILotterySlot : MonoBehaviour
{
    public UISprite icon;
    public UISprite sp_h;
    public float m_FadeTime = 0.5f;

    [System.NonSerialized]
    public string des;

    float m_Alpha;
    bool m_Fading;

    public string SpName
    {
        set
        {
            icon.spriteName = value;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(value, OnAtlasLoaded);
        }
    }

    public bool Transparent
    {
        set
        {
            m_Fading = value;
            SetAlpha(value ? 0f : 1f);
        }
    }

    void OnAtlasLoaded(UIAtlas atlas, string spriteName)
    {
        icon.atlas = atlas;
        icon.spriteName = spriteName;
    }

    public void BeginDisapear()
    {
        SetAlpha(1f);
        m_Fading = true;
    }

    void SetAlpha(float a)
    {
        m_Alpha = a;
        Color c = sp_h.color;
        c.a = a;
        sp_h.color = c;
        sp_h.enabled = a > 0f;
    }

    void Update()
    {
        if (m_Fading && m_Alpha > 0f)
        {
            SetAlpha(Mathf.Max(0f, m_Alpha - Time.deltaTime / m_FadeTime));
        }
    }

    void OnClick()
    {
        if (!string.IsNullOrEmpty(des) && null != UICamera.currentTouch)
        {
            ToolTipManager.instance.ShowToolTip(UICamera.currentTouch.pos, des);
        }
    }
}
