/*
 * Registers with MissionPlane on Awake and unregisters on destroy, exposing its mission number.
 */
using UnityEngine;

public class UIMissionBtn : MonoBehaviour
{
    public int m_nMission;
    public void Awake()
    {
        MissionPlane.Instance.AddMissionBtn(this);
    }
    void OnDestroy()
    {
        MissionPlane.Instance.RmMissionBtn(this);
    }
}
