/*
 * Shows the hero's combo count as a grow-then-shrink pulse and hides it after a pause. Counts
 * arriving mid-pulse are kept only as the latest value in newNum. When the shrink ends,
 * OnFinished1 either replays ShowNum with that value or re-enables showing and schedules Disapear.
 * Tweens call back by method name through eventReceiver and callWhenFinished, so the OnFinished0
 * and OnFinished1 names must stay matched.
 */
using UnityEngine;

// 连击数
public class UICombo : MonoBehaviour {

    public UILabel lb_Txt; // 显示连击数
    public UIWidget[] bk; // 背景

    public float m_ChangeTime0 = 0.35f; // 放大持续时间
    public float m_ChangeTime1 = 0.35f; // 缩小持续时间
    public Vector3 Size = new Vector3(1.5f, 1.5f, 1.0f); // 放大比例
    public float WaitTime = 1.0f; // 显示停留时间
    private bool CanShow = true; // 是否显示动画了
    private int newNum = -1; // 最新的连击数

	// Use this for initialization
	void Start () 
    {
        Hero.MyHero.onCountAttack += OnCountAttack;
        gameObject.SetActive(false);
	}

    void OnDestroy()
    {
        Hero.MyHero.onCountAttack -= OnCountAttack;
    }

    void OnCountAttack(int num, bool bFlash)
    {
        newNum = num;
        if (CanShow == false)
        {
            return;
        }

        ShowNum(num);
    }

    void ShowNum(int num)
    {
        CanShow = false;
        newNum = -1;
        gameObject.SetActive(true);
        // Cancels a pending hide, so a count that arrives during the wait keeps the label up.
        CancelInvoke("Disapear");
        CanShow = false;
        lb_Txt.text = num.ToString();
        transform.localScale = Vector3.one;

        TweenScale m_Tween = TweenScale.Begin(gameObject, m_ChangeTime0, Size);
        m_Tween.eventReceiver = gameObject;
        m_Tween.callWhenFinished = "OnFinished0";
    }

    void OnFinished0(UITweener t)
    {
        if (m_ChangeTime1 > 0.0f)
        {
            TweenScale m_Tween = TweenScale.Begin(gameObject, m_ChangeTime1, new Vector3(1.0f, 1.0f, 1.0f));
            m_Tween.eventReceiver = gameObject;
            m_Tween.callWhenFinished = "OnFinished1";
        }
        else
        {
            OnFinished1(null);
        }
    }

    void Disapear()
    {
        gameObject.SetActive(false);
    }

    void OnFinished1(UITweener t)
    {
        // ShowNum resets newNum to -1, so this is positive only if a count came in during the
        // pulse; a count of 0 counts as none.
        if (newNum > 0)
        {
            ShowNum(newNum);
        }
        else
        {
            CanShow = true;
            Invoke("Disapear", WaitTime);
        }
    }
}
