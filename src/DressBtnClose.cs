/*
 * When clicked, copies the body, weapon and wing ids worn by showdummy onto the local player's
 * PlayerDress, then switches the HUD back to its main status.
 */
using UnityEngine;

/// <summary>
/// 关闭装备界面时，将试穿的装备同步到场景中的角色上，并回到主界面
/// </summary>
public class DressBtnClose : MonoBehaviour {
	public InvEquipment showdummy;
	
	public void OnClick()
	{
		// With no local player the method returns before switching the HUD, so the current screen
		// stays up.
		if (RoleTransformDict.Instance.m_LocalPlayerTrans == null)
		{
			return;
		}
		
		if (showdummy && RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject)
		{
			PlayerDress dress = RoleTransformDict.Instance.m_LocalPlayerTrans.gameObject.GetComponent<PlayerDress>();
			if (dress)
			{
				dress.UpdateModels(showdummy.currentDress.m_CurentDress, showdummy.currentDress.m_WeaponId, showdummy.currentDress.m_WingId);
			}
		}
		
		GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_MAINHUD);
	}
}
