// Stand-in for the publisher SDK's SelvaNexBillingItem data class: a purchase request; filled and read by the SelvaNex wrappers in src.
public class SelvaNexBillingItem
{
    public string OrderSerial;
    public string ProductId;
    public string ProductName;
    public double UnitPrice;
    public int ProductQuantity;
    public string PayDescription;
}
