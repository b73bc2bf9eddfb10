/// <summary>
/// A void callback that receives a single int named count.
/// </summary>
public delegate void onReceiveCustomerServiceMessageComplete(int count);
