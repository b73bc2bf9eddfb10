using UnityEngine;

/// <summary>
/// The tip icon that flies to a main frame button. On Awake it registers itself as
/// GameTipManager's IconMove; ToOrign puts it back where it started.
/// </summary>
public class UIBtnIconMove : MonoBehaviour
{
    public UISprite sp_Icon;
    public UILocalize loc_Des;
    public float m_MoveTime = 0.5f;

    Vector3 m_Orign;

    void Awake()
    {
        m_Orign = transform.localPosition;
        GameTipManager.instance.IconMove = this;
    }

    public string SpName
    {
        set
        {
            if (sp_Icon.spriteName != value)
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
    }

    public void ToOrign()
    {
        transform.localPosition = m_Orign;
    }

    /// <summary>
    /// Flies to the target (straight to the end when there is none) and tells GameTipManager.
    /// </summary>
    public void MoveTo(Transform target)
    {
        if (null == target)
        {
            OnMoveEnd(null);
            return;
        }
        Vector3 pos = transform.parent.InverseTransformPoint(target.position);
        TweenPosition tp = TweenPosition.Begin(gameObject, m_MoveTime, pos);
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "OnMoveEnd";
    }

    void OnMoveEnd(UITweener tween)
    {
        gameObject.SetActive(false);
        GameTipManager.instance.OnMoveEnd();
    }
}
