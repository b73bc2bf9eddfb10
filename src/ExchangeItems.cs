/*
 * Describes one exchange offer and checks the hero's backpack against it: material i is needed
 * m_NeedNum[i] times. ApplyExchangeItem sends the reward request only after every count is met and
 * the network check passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeItems
{
    public InvGameItem m_Product;
    public List<InvGameItem> m_Materials;
    public List<int> m_NeedNum;

    public int MaterialNumInPack(int index)
    {
        return Hero.MyHero.HeroBackpack.CountItemNum((int)m_Materials[index].baseItem.uid);
    }

    //material is enough to exchange
    public bool IsCanExchange(bool bneedTip = false)
    {
        // Stops at the first material that falls short, and when bneedTip is set shows a tip
        // naming only that material.
        for (int i = 0; i < m_NeedNum.Count; i++)
        {
            if (MaterialNumInPack(i) < m_NeedNum[i])
            {
                if (bneedTip)
                {
                    InvGameItem item = m_Materials[i];
                    string[] str = { "[" + item.ItemColorHex + "]" + Localization.instance.Get(item.name) + "[-]" };
                    UIFontEffectManager.AddFontEffect("NotEnoughMaterial", str, true, 3.0f);
                }

                return false;
            }
        }
        return true;
    }

    public void ApplyExchangeItem()
    {
        if (!IsCanExchange(true))
            return;

        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.GetDynamicAcitveReward(ExchangeActManager.MyManager.activity.nDActiveID, (int)m_Product.baseItem.uid);
        }
    }
}
