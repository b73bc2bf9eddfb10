/*
 * Displays one multiplayer room from server data and joins it when clicked. SetRoomInfo fills the
 * labels and background and keeps the data. ClearData resets the labels to a placeholder and drops
 * the data, which turns OnClick into a no-op.
 */
using UnityEngine;
/// <summary>
/// 多人游戏的关卡节点
/// </summary>
public class MPRoomItem : MonoBehaviour {
	/// <summary>
	/// 关卡名称
	/// </summary>
	public TextMesh mRoomName;
	/// <summary>
	/// 区域名称
	/// </summary>
	public TextMesh mAreaName;
	/// <summary>
	/// 人物名称
	/// </summary>
	public TextMesh mMemberName;
	/// <summary>
	/// 难度显示
	/// </summary>
	public TextMesh mDifficult;
	/// <summary>
	/// 关卡背景图
	/// </summary>
	public UISprite mBackgound;
	/// <summary>
	/// 房间信息
	/// </summary>
	private MPRoomData mRoomData;
	
	/// <summary>
	/// 通过服务器传回的房间数据显示房间信息
	/// </summary>
	/// <param name='roomData'>
	/// 房间信息
	/// </param>
	public void SetRoomInfo (MPRoomData roomData)
	{
		mRoomData = roomData;
		
		mRoomName.text = roomData.RoomName;
		// Difficulty levels 1, 2 and 3 show Easy, Normal and Hard, and any other value shows
		// "TESTING".
		switch (roomData.HardLevel)
		{
			case 1:
			mDifficult.text = "Easy";
			break;
			case 2:
			mDifficult.text = "Normal";
			break;
			case 3:
			mDifficult.text = "Hard";
			break;
			default:
            mDifficult.text = "TESTING";
			break;
		}
		
		// Scene ids 1 to 3 map to their area names, and an unknown id falls back to "forest".
		switch (roomData.SceneID)
		{
			case 1:
			mAreaName.text = "forest";
			break;
			case 2:
			mAreaName.text = "ghost_ship";
			break;
			case 3:
			mAreaName.text = "monastery";
			break;
			default:
			mAreaName.text = "forest";
			break;
		}
		
		// The area string is also the background sprite name, so scene 2 shows the "ghost_ship"
		// sprite, resized to its pixel size.
		mBackgound.spriteName = mAreaName.text;
		mBackgound.MakePixelPerfect();
		
	}
	
	/// <summary>
	/// 否边显示的节点信息时使用
	/// </summary>
	public void ClearData()
	{
		// The member label is only set here; SetRoomInfo never writes it.
		mDifficult.text = mMemberName.text = mAreaName.text = mRoomName.text = "NO ROOM";
		mRoomData = null;
	}
	
	void OnClick()
	{
		if (mRoomData == null){
			return;
		}
		
		// Logs the join, then hands the room's id, name and scene to MultiplayManager as a
		// single-copy scene.
		UTools.__LogInfo("Join Room Clicked!!! ID = "+mRoomData.RoomID);
		//点击节点，则进入关卡
		MultiplayManager.Instance.SetRoomInfo(mRoomData.RoomID, mRoomData.RoomName, mRoomData.SceneID,SCENETYPE.SCENETYPE_SINGLE_COPY);
	}
}
