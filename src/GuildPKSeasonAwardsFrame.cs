/*
 * Guild PK season reward panel in which m_IsGetGuildPKSeasonReward decides three things: whether
 * the Get button is grayed, whether the icon opens a preview, and whether claiming sends a
 * request. The preview opens the bag content frame with OnShowGift as its callback. OnShowGift
 * picks the gift by the guild's season rank and scales its item counts by the member's rank.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Lite.Guild;

public class GuildPKSeasonAwardsFrame : IFrame
{
    public static GuildPKSeasonAwardsFrame My;

    public UIEventListener btn_Close;
    public UIEventListener btn_Get;
    public UIEventListener Icon;

    void Awake()
    {
        My = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            SetGuildPKSeasonGiftState();
        }
    }

    // Use this for initialization
    void Start()
    {
        btn_Close.onClick += (go) =>
        {
            CommonUIManager.Instance.HideTop();
        };
        Icon.onClick += OnClickIcon;
        btn_Get.onClick += OnClickBtnGet;
    }

    public void SetGuildPKSeasonGiftState()
    {
        if (GuildManager.Instance.m_IsGetGuildPKSeasonReward)
        {
            NGUITools.GrayGameObject(btn_Get.gameObject, false);
        }
        else
        {
            NGUITools.GrayGameObject(btn_Get.gameObject, true);
        }
    }

    void OnClickIcon(GameObject go)
    {
        if (GuildManager.Instance.m_IsGetGuildPKSeasonReward)
            CommonUIManager.Instance.ShowUI(ID_FRAME.ID_BAG_CONTENT_FRAME, OnShowGift);
        else
            UIFontEffectManager.AddFontEffect("NoSeeGuildPKSeasonGift");
    }

    void OnClickBtnGet(GameObject go)
    {
        if (GuildManager.Instance.m_IsGetGuildPKSeasonReward)
        {
            NetLogic.Instance.CostMoneyAndOther(14, 0, 14);
        }
        else
        {
            UIFontEffectManager.AddFontEffect("NoGuildPKSeasonGiftGet");
        }
    }

    void OnShowGift()
    {
        // A rank of 0 shows nothing. Otherwise the gift used is the first Type 2 entry, in
        // GuildGiftConfig.dic enumeration order, whose Rank is at least the season rank; giftID 0
        // means no entry matched.
        if (GuildManager.Instance.m_GuildPKSeasonRank != 0)
        {
            int giftID = 0;
            foreach (GuildGiftConfig item in GuildGiftConfig.dic.Values)
            {
                if (item.Type == 2 && item.Rank >= GuildManager.Instance.m_GuildPKSeasonRank)
                {
                    giftID = item.GiftID;
                    break;
                }
            }
            if (giftID == 0)
                return;
            float[] arrayLevel = SceneDefine.instance.f_DefineCoefficients(GameDefineNum.GameDefine_GuildCombatWeekGiftLevel);
            float[] arrayScale = SceneDefine.instance.f_DefineCoefficients(GameDefineNum.GameDefine_GuildCombatWeekGiftScale);
            int Level = GuildManager.Instance.m_GuildPKSeasonMemberRank;
            int index = 0;
            // index counts how many of the thresholds from arrayLevel[1] onward the member rank
            // reaches. With arrayLevel 0, 10, 30 and a rank of 15, index is 1, so arrayScale[0] is
            // used.
            for (int i = 1; i < arrayScale.Length; i++)
            {
                int level = (int)arrayLevel[i];
                if (Level >= level)
                {
                    index++;
                }
            }
            float scale = (int)arrayScale[index - 1];
            List<InvGameItem> items = GiftManager.MyGiftManager.GetItems(giftID);
            BagContentFrame form = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_BAG_CONTENT_FRAME) as BagContentFrame;
            for (int i = 0; i < items.Count; i++)
            {
                // scale is a percentage and the product is truncated: with a scale of 50, an item
                // count of 7 becomes 3.
                items[i].m_ItemNum = (int)(items[i].m_ItemNum * (scale / 100));
            }
            form.Set(items, null);
        }
    }
}
