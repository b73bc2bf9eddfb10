using UnityEngine; 

/// <summary>
/// 游戏调试专用的系统
/// </summary>
public class GameUIDebugMenu : MonoBehaviour {
	
	public UILabel mItemUID;	//道具编号
	public UILabel mResult;	//结果
	public GameObject mMenuPanel;
	
	//单例
	private static GameUIDebugMenu mInstance;

	public static GameUIDebugMenu Instance
	{
		get { return mInstance; }
	}
	
	// Use this for initialization
	void Start () {
		mInstance = this;
		mMenuPanel.SetActive(false);
	}
	
	/// <summary>
	/// Any failure, including non-numeric text or a missing item, shows the same error text.
	/// </summary>
	public void CreateItem()
	{
		try	{
			// Int32.Parse throws on empty or out-of-range text, which the catch turns into the
			// error message.
			int itemID = System.Int32.Parse(mItemUID.text);
			ItemBase item = GameConfig.Instance.ItemDatabase.FindItemByID(itemID);
			InvGameItem invItem = new InvGameItem(InvGameItem.GetItemUID(), item);
        	Hero.MyHero.HeroBackpack.AddItem(invItem);
			mResult.text = "Create Item "+mItemUID.text+" OK";
		}catch {
			mResult.text = "Error Item UID";
		}
	}
	
	public void ClosePanel()
	{
		mMenuPanel.SetActive(false);
	}
	
	public void OpenPanel()
	{
		mMenuPanel.SetActive(true);
		
		// Opening the debug panel also forces the HUD, when present, back to the main status.
		if (GameUIHUD.Instance != null)
			GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
		
	}
}
