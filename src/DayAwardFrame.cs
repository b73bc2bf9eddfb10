/*
 * Award frame whose close button hides all frames; Start shows one of the two social objects only
 * for a single publish version, and shows the platform gift object only when GiftManager reports
 * one.
 */
using UnityEngine;

public class DayAwardFrame : IFrame
{
	public UIEventListener btn_Close;
	public GameObject go_FaceBook;
	public GameObject go_Sina;
	public GameObject go_PlatformGift;


	public override void OnLoad()
	{
		base.OnLoad();

		btn_Close.onClick += (GameObject go)  =>  { CommonUIManager.Instance.HideAll(false);  };
	}

	protected override void Start()
	{
		base.Start();

		PUBLISH_VERSION version = Game.Instance.m_Publish;
		switch (version)
		{
			case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
				{
					go_Sina.SetActive(false);
					go_FaceBook.SetActive(true);
					break;
				}
			// Every other publish version hides both social objects.
			default:
				{
					go_FaceBook.SetActive(false);
					go_Sina.SetActive(false);
					break;
				}
		}


		if (GiftManager.IsHavePlatFormGift)
		{
			go_PlatformGift.SetActive(true);
		}
		else
		{
			go_PlatformGift.SetActive(false);
		}
	}
}
