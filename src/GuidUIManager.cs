/// <summary>
/// 引导界面管理者
/// </summary>
public class GuidUIManager
{
    public delegate void VoidDelegate();

    /// <summary>
    /// Subscribers of OnRefreshGuidUI receive the guide type as a byte.
    /// </summary>
    public delegate void ByteDelegate(byte guidType);
	
	/// <summary>
	/// 刷新引导界面的委托
	/// </summary>
    public ByteDelegate OnRefreshGuidUI;
	/// <summary>
	/// 打开引导界面的委托
	/// </summary>
    public VoidDelegate OnOpenGuidUI;

    private static GuidUIManager mInstance;
	
	/// <summary>
	/// 引导界面管理者
	/// </summary>
    public static GuidUIManager MyGuidUIManager
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    /// <summary>
    /// Creates the instance only on the first call; later calls keep it, so MyGuidUIManager returns
    /// the same object each time.
    /// </summary>
    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GuidUIManager();
        }
    }
}
