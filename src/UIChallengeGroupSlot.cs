/*
 * Challenge group icon whose sprite follows Index through CopyManager's picture lookup.
 */
using UnityEngine;

public class UIChallengeGroupSlot : MonoBehaviour {
    public UISprite icon;
    int index = 0;
    public int Index
    {
        get { return index; }
        set { 
            // Because index starts at 0, assigning 0 first loads no icon; the atlas is fetched
            // only when the sprite name differs.
            if(index != value)
            {
                index = value;
                string sp = CopyManager.MyCopyManager.GetChallengeCopyPic(index);
                if (icon.spriteName != sp)
                {
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(sp, OnIconLoaded);
                }
            }
        }
    }

    void OnIconLoaded(UIAtlas atlas, string spName)
    {
        icon.atlas = atlas;
        icon.spriteName = spName;
    }
}
