/*
 * Tip button that registers itself with GameTipManager on Awake and forwards clicks to it; setting
 * SpName changes its icon.
 */
using UnityEngine;

public class UIBtnTipFrame : MonoBehaviour {

	public UISprite sp_Icon;
	public UILocalize loc_Des;

    public void OnClick()
    {
        GameTipManager.instance.OnClickTip();
    }
    void Awake()
    {
        GameTipManager.instance.TipFrame = this;
    }
    public string SpName
    {
        set {
            // Skips the atlas lookup when the name is unchanged. The name is set first; the atlas
            // and pixel-perfect size are applied when the lookup calls OnIconLoaded.
            if(sp_Icon.spriteName != value)
            {
                sp_Icon.spriteName = value;
                GameConfig.Instance.IconSet.FindAtlasBySpriteName(value, OnIconLoaded);
            }
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        sp_Icon.atlas = atlas;
        sp_Icon.spriteName = spName;
        sp_Icon.MakePixelPerfect();
    }
}
