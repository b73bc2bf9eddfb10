/*
 * Wires the guild-creation dialog's buttons in Start. Close and Cancel both hide the top UI. OK
 * creates the guild only for a trimmed name of at least two characters.
 */
using System;
using Lite;
using Lite.Guild;
using UnityEngine;

public class CreateGuildFrame : IFrame {
    public UIEventListener btn_OK;
    public UIEventListener btn_Cancel;
    public UIEventListener btn_Close;
    public UIInput in_UnionName;

	// Use this for initialization
	void Start () {
        btn_Close.onClick += (p) => { CommonUIManager.Instance.HideTop(); };

        btn_Cancel.onClick += (p) => { CommonUIManager.Instance.HideTop(); };

        btn_OK.onClick += 
            (p) =>
            {
                if(in_UnionName.text.Trim()!=string.Empty)
                {
                    // A one-character name such as "A" passes the empty check above but fails here
                    // and shows the UnionName2Font hint. An all-space name is caught earlier and
                    // shows InputUnionName.
                    if (in_UnionName.text.Trim().Length >= 2)
                    {
                        // The dialog is hidden before the create request is sent, so it closes
                        // whatever that request later does.
                        CommonUIManager.Instance.HideTop();
                        GuildManager.Instance.CreateGuild(in_UnionName.text.Trim());
                    }
                    else
                    {
                        UIFontEffectManager.AddFontEffect("UnionName2Font", null, true, 3, .2f, proportionY: .3f);
                    }
                }
                else
                {
                    UIFontEffectManager.AddFontEffect("InputUnionName", null, true, 3, 0.2f, proportionY:0.3f);
                }
                
            };
	}


	
	// Update is called once per frame
	void Update () {
	
	}
}
