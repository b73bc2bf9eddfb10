/*
 * A bag content slot that only adds name and sprite references.
 */
using UnityEngine;

public class UIWingSlot : UIBagContentSlot
{

    public UILabel lb_Name;
    public UILocalize loc_Name;
    public UISprite sp;
}
