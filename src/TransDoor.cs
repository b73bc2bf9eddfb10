/*
 * On player entry in multiplayer, only the master loads m_NextScene. In single-player, entry sets
 * a flag, and the next Update switches the HUD to the scene-select status.
 */
using UnityEngine;

public class TransDoor : MonoBehaviour
{
	public string m_NextScene = string.Empty;

    void OnTriggerEnter(Collider other)
    {
		if(other.CompareTag("Player"))
		{
			if (Game.Instance.IsMultiPlayer())
			{
				RoleData data = other.gameObject.GetComponent<RoleData>();
				if (data && data.IsMaster)
				{              
					GameSceneManager.LoadScene(m_NextScene,true);
				}
				return;
			} 
			needShowScene = true;
		}
    }
	
    /// <summary>
    /// Defers the HUD change from the trigger callback to the next Update.
    /// </summary>
    private bool needShowScene = false;
    void Update() 
    {
		if (needShowScene)
        {    
            GameUIHUD.Instance.SetCurStatue(GameUIHUD.E_UISTATUS.E_SELECTSCENE);
			needShowScene = false;
		} 
    }
}
