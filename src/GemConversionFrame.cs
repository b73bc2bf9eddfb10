using UnityEngine;

/// <summary>
/// Frame for ID_GEM_CONVERSION_FRAME: converts a number of the gem picked in the bag into a gem of
/// another attribute of the same quality (activity 42). Add and sub change the number, between
/// one and the gems in the bag.
/// </summary>
public class GemConversionFrame : IFrame
{
    public static GemConversionFrame MyGemConversionFrame;

    public UIEventListener btn_Add;
    public UIEventListener btn_sub;
    public UIEventListener btn_convert;
    public UIEventListener btn_Close;
    public UISprite sp_btnadd;
    public UISprite sp_btnsub;
    public UISprite sp_btnconvert;
    public UILabel lb_Num;

    int m_ItemNum = 1;

    public int ItemNum
    {
        get { return m_ItemNum; }
        set
        {
            m_ItemNum = value;
            lb_Num.text = value.ToString();
        }
    }

    public static void Gray(UISprite sp, bool gray)
    {
        sp.color = gray ? Color.gray : Color.white;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        MyGemConversionFrame = this;
        btn_Add.onClick += delegate(GameObject go)
        {
            InvGameItem gem = SocketGemManager.MySocketGemManager.needConvertGem;
            if (null != gem.baseItem && ItemNum < Hero.MyHero.ItemNumInPack((int)gem.baseItem.uid))
            {
                ItemNum = ItemNum + 1;
            }
        };
        btn_sub.onClick += delegate(GameObject go)
        {
            if (ItemNum > 1)
            {
                ItemNum = ItemNum - 1;
            }
        };
        btn_convert.onClick += delegate(GameObject go)
        {
            InvGameItem gem = SocketGemManager.MySocketGemManager.needConvertGem;
            InvGameItem target = SocketGemManager.MySocketGemManager.selectedItem;
            if (null == gem.baseItem || null == target.baseItem)
            {
                return;
            }
            NetLogic.Instance.BaoshiZhuanhuan(42, gem.ItemUID, ItemNum, SocketGemManager.MySocketGemManager.selectedType);
        };
        btn_Close.onClick += delegate(GameObject go)
        {
            CommonUIManager.Instance.HideTop();
        };
    }
}
