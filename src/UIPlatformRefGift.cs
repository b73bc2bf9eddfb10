/*
 * Platform gift entry showing the platform's localized title, icon and highlight effect. The
 * icon's atlas loads asynchronously and is assigned in OnIconLoaded. The static m_IsOpenUCPlatForm
 * flag is consumed once in Update to call onShaLou(false).
 */
using UnityEngine;

public class UIPlatformRefGift : MonoBehaviour
{
    public static bool m_IsOpenUCPlatForm = false;
    public UISprite platformIcon;
    public UILocalize loc_PlatformTitle;

    public bool ShowEffect;

    public GameObject go_Fx;
    void Start()
    {
        if (ShowEffect)
        {
            go_Fx.SetActive(true) ;
        }
        else
            go_Fx.SetActive(false) ;
        loc_PlatformTitle.Key = GiftManager.PlatFormName;
        string platFormIconName = GiftManager.PlatFormIcon;
        // The sprite name is set at once, but the atlas only arrives with the callback; a matching
        // name skips the lookup.
        if (platFormIconName != platformIcon.spriteName)
        {
            platformIcon.spriteName = platFormIconName;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(platFormIconName, OnIconLoaded);
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spriteName)
    {
        platformIcon.atlas = atlas;
    }

    void OnClick()
    {
    }

    void Update()
    {
        if (m_IsOpenUCPlatForm)
        {
            m_IsOpenUCPlatForm = false;
            if (GlobalTools.Instance.onShaLou != null)
            {
                GlobalTools.Instance.onShaLou(false);
            }
        }
    }

    void FixedUpdate()
    {
        // Runs every physics step, so GiftManager's PlatFormGiftEffect overrides the ShowEffect
        // choice made in Start.
        if (GiftManager.MyGiftManager.PlatFormGiftEffect)
        {
            go_Fx.SetActive(true);
        }
        else
            go_Fx.SetActive(false);

    }

}
