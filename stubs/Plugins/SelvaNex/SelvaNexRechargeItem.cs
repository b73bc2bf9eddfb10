// Stand-in for the publisher SDK's SelvaNexRechargeItem data class: a direct recharge request; filled and read by the SelvaNex wrappers in src.
public class SelvaNexRechargeItem
{
    public string OrderSerial;
    public string IabProductId;
}
