/*
 * Pops up a notice when an activity level rises. Start subscribes and hides the object. Each
 * onActiveLvUp shows the name and up to three stars, slides the notice to outPos, and 60 seconds
 * later slides it back to inPos and hides it. A click opens the action frame and snaps the notice
 * back to inPos.
 */
using UnityEngine;

public class UIActiveComplete : MonoBehaviour {

    public UISprite[] star;
    public UILocalize loc_Name;

    public Vector3 outPos = new Vector3(110, 60, -2);
    public Vector3 inPos = new Vector3(-100, 60, -2);

	// Use this for initialization
	void Start () {
        AssistantManager.MyAssistantManager.onActiveLvUp += onActiveLvUp;
        gameObject.SetActive(false);
    }
	
    void OnClick()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_ACTION_FRAME);
        this.gameObject.transform.localPosition = inPos;
    }

    void OnDestroy()
    {
        AssistantManager.MyAssistantManager.onActiveLvUp -= onActiveLvUp;
    }

    void onActiveLvUp(int id)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        loc_Name.Key = AssistantManager.MyAssistantManager.GetActiveName(id);
        int starCount = AssistantManager.MyAssistantManager.GetActiveStar(id);
        // Stars are counted from 1 against starCount. For example, starCount 2 enables star[0] and
        // star[1] and disables star[2], so star needs at least three entries.
        for (int i = 1; i <= 3;i++)
        {
            if(i <= starCount)
            {
                star[i - 1].enabled = true;
            }
            else
            {
                star[i - 1].enabled = false;
            }
        }

        TweenPosition pos = TweenPosition.Begin(gameObject, 1, outPos);
        // TweenPosition.Begin reuses the object's tweener, so the finish callback set by
        // HideComplete is cleared here to keep this slide-out from hiding the object.
        pos.eventReceiver = null;
        pos.callWhenFinished = string.Empty;
        Invoke("HideComplete", 60);

    }

    void HideComplete()
    {
        // OnFinnish runs when the slide-in ends and deactivates the notice.
        TweenPosition pos = TweenPosition.Begin(gameObject, 1, inPos);
        pos.eventReceiver = gameObject;
        pos.callWhenFinished = "OnFinnish";
    }

    void OnFinnish(UITweener t)
    {
        gameObject.SetActive(false);
    }
}
