/// <summary>
/// What NetLogic.ChangeEquip asks of the server: take off, put on, or switch the fashion view.
/// UnEquip is 0 and Equip 1, as the equip flag they stand for.
/// </summary>
public enum ChangeEquipWay
{
    UnEquip = 0,
    Equip = 1,
    ShowFashion = 2,
}
