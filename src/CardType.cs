/*
 * Declares one enum in its own namespace, whose only member is zero.
 */
namespace com.ellerix.emp.enums
{
    public enum CardType
    {
        DAY_MONTH = 0
    }
}
