/*
 * Dialog that sends a friend request for the text in its input field, and hides itself on OK,
 * Cancel or close.
 */
using UnityEngine;

public class UIAddFriendBox : MonoBehaviour
{
	public UIEventListener btn_Ok;
	public UIEventListener btn_Cancel;
    public UIEventListener btn_close;
	public UIInput input;
	// Use this for initialization
	void Start () {
        btn_close.onClick += OnHide;
		btn_Cancel.onClick += OnHide;
		btn_Ok.onClick += OnOk;
	}

	void OnOk(GameObject go)
	{
		// Empty text does nothing, so the box stays open.
		if(string.IsNullOrEmpty(input.text)){
			return;
		}
		RelationshipManager.MyRelationshipManager.RequestAddFriend(input.text,RelationType.Relation_Friend);
		// Hides straight after sending, without waiting for the request's result.
		Hide();
	}

	void OnHide(GameObject go)
	{
		Hide();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
