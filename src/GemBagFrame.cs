using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame for ID_GEM_BAG_FRAME: the hero's gem pack, one UIGemBagSlot per place. The pack holds
/// the bag's gems (SocketGemManager.FindGemItemById), laid out anew when the frame opens and when
/// a gem update comes (onConvertSuccess).
/// </summary>
public class GemBagFrame : IFrame
{
    public UIGemBagSlot[] slots;
    public UIEventListener btn_Close;

    public override void OnLoad()
    {
        base.OnLoad();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].slot = i;
        }
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideAll(false);
        };
        SocketGemManager.MySocketGemManager.onConvertSuccess += FillPack;
    }

    void OnDestroy()
    {
        SocketGemManager.MySocketGemManager.onConvertSuccess -= FillPack;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            FillPack();
        }
    }

    void FillPack()
    {
        HeroBasePack pack = SocketGemManager.MySocketGemManager.m_HeroGemPack;
        pack.ClearBag();
        List<InvGameItem> gems = SocketGemManager.MySocketGemManager.FindGemItemById();
        if (gems != null)
        {
            foreach (InvGameItem gem in gems)
            {
                pack.AddItem(gem);
            }
        }
    }
}
