/// <summary>
/// A void callback whose only argument is an int count.
/// </summary>
public delegate void onReceiveSystemMessageComplete(int count);
