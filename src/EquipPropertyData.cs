/// <summary>
/// Indexes 0 to 8 for property fields; E_PROPERTY_END is 9, the count of those before it.
/// </summary>
public enum EquipPropertyData
{
    E_PROPERTY_ID = 0,
    E_PROPERTY_MIN_VALUE,
    E_PROPERTY_MAX_VALUE,
    E_PROPERTY_IS_DEPEND_LEVEL,
    E_PROPERTY_ETYPE,
    E_PROPERTY_MIN_LEVEL,
    E_PROPERTY_MAX_LEVEL,
    E_PROPERTY_EQUIP_SLOT,
    E_PROPERTY_PROPERTY_TYPE,
    E_PROPERTY_END,
}
