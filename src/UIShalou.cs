/*
 * Implements the busy overlay driven by the GlobalTools onShaLou event. Showing it enables the
 * indicator and a blocking collider and starts a 20-second timeout; hiding it cancels the timeout.
 * If the timeout fires while the overlay is still shown, it clears PaymentManager.IsPay, hides the
 * overlay and shows a data message, using a different key while in a server.
 */
using UnityEngine;

public class UIShalou : MonoBehaviour
{
    public GameObject go_Obj;
	public BoxCollider2D  m_Stop;
	private bool m_Reset = false;

    void Awake()
    {
		GlobalTools.Instance.onShaLou += OnShalou;
        go_Obj.SetActive(false);
		m_Stop.enabled=false;
    }

	

	void OnShalou(bool show)
	{	
		m_Reset=show;
        go_Obj.SetActive(show);
		if(show){
			NGUITools.ResetGameObject(go_Obj);
		}
		m_Stop.enabled=show;

		// Cancelling first makes every show restart the 20 s timer instead of stacking a second
		// one.
		CancelInvoke("OnCanNotUpdate");
		if(m_Reset)
		{
		Invoke("OnCanNotUpdate",20.0f);
		}
	
	}

	void OnCanNotUpdate()
	{
	if(m_Reset)
		{	
			PaymentManager.IsPay=false;
			m_Reset=false;
       		go_Obj.SetActive(false);
			m_Stop.enabled=false;
			if(Game.Instance.m_GameCurStatus == GameStatus.GAME_STATUS_IN_SERVER)
			{
				UIFontEffectManager.AddFontEffect("CanNotObtainData_ingame");
			}
			else{
				UIFontEffectManager.AddFontEffect("CanNotObtainData");
			}
		}
	}

	void OnDestroy()
    {
		GlobalTools.Instance.onShaLou -= OnShalou;
    }
}
