/*
 * Trigger at a copy's finish line: when a Player-tagged collider enters and the current copy's
 * config has completion type 3, it finds the GameEndMgr object and asks its GameEnd to end the
 * game.
 */
using UnityEngine;
using ExitGames.Client.Photon;


public class RaceCopyEnd : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// 进入到异界终点后弹出相同传送点兑换提示框
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Checking the key first keeps an unknown copy ID from throwing, and such copies do
            // nothing here.
            if (CopyConfig.dic.ContainsKey(CopyManager.MyCopyManager.m_nCurrentCopyID) &&
                CopyConfig.dic[CopyManager.MyCopyManager.m_nCurrentCopyID].m_nCompleteType == 3)
            {
                 GameObject go = GameObject.Find("GameEndMgr");
                 if (go)
                 {
                     GameEnd gameEnd = go.GetComponent<GameEnd>();
                     if (gameEnd)
                     {
                         gameEnd.OnMsgGameEnd();
                     }
                 }
            }
        }
    }
}
