/*
 * Displays one mail entry: assigning Mail fills the text, the localized send time, an icon loaded
 * through IconSet and a claim button shown only for mails with a system gift. Clicking that button
 * requests the reward, removes the mail from MailBoxManager's two lists and saves the game.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defines the behaviors of the message grid item
/// </summary>
public class UIMessageSlot : MonoBehaviour
{
    public UISprite icon;
    public UILabel lb_Des;
    public UILocalize loc_time;
    public UIEventListener btn;

    public UILocalize loc_btn_text;

    private SingleMail m_mail;

    // Use this for initialization
    void Start()
    {
        // Uses the mail assigned at click time; the mail and its id are removed locally right
        // after the request is sent.
        btn.onClick += (GameObject go) =>
        {
            NetLogic.Instance.GetMessageWard(m_mail.mailID);

            MailBoxManager.MyMailBoxManager.m_MailList.Remove(m_mail);
            MailBoxManager.MyMailBoxManager.m_mailIdList.Remove(m_mail.mailID);
            Game.Instance.Save();
        };
    }

    private void Awake()
    {
        // Clearing the sprite makes the first Mail assignment load any non-empty icon.
        icon.spriteName = string.Empty;
    }

    public SingleMail Mail
    {
        set
        {
            m_mail = value;

            if (null != m_mail)
            {
                lb_Des.text = value.value;

                // Minute is zero-padded, e.g. 5 becomes "05"; the other parts are plain numbers.
                loc_time.RepacleText = new string[] { value.time.Year.ToString(), value.time.Month.ToString(), value.time.Day.ToString(), value.time.Hour.ToString(), string.Format("{0:D2}", value.time.Minute) };
                loc_time.Key = "MailTime"; ;

                if (value.SystemGift > 0)
                {
                    btn.gameObject.SetActive(true);
                    loc_btn_text.Key = "Obtain";
                }
                else
                {
                    btn.gameObject.SetActive(false);
                }

                // The atlas lookup is skipped when the icon is unchanged.
                if (icon.spriteName != value.Icon)
                {
                    GameConfig.Instance.IconSet.FindAtlasBySpriteName(value.Icon, OnIconLoaded);
                }
            }
            else
            {
                lb_Des.text = string.Empty;
                loc_time.Key = string.Empty;

                btn.gameObject.SetActive(false);

                icon.atlas = null;
                icon.spriteName = string.Empty;
            }
        }
    }

    private void OnIconLoaded(UIAtlas atlas, string szName)
    {
        icon.atlas = atlas;
        icon.spriteName = szName;
    }
}
