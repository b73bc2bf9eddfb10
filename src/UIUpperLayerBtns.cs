using UnityEngine;

/// <summary>
/// The guild member actions over the member list; Show opens them, with the officer actions only
/// for an officer's post (not -1 or 0).
/// </summary>
public class UIUpperLayerBtns : MonoBehaviour
{
    static UIUpperLayerBtns s_Instance;

    public GameObject[] go_OfficerBtns;

    void Awake()
    {
        s_Instance = this;
    }

    public static void Show(int post)
    {
        if (null == s_Instance)
        {
            return;
        }
        s_Instance.gameObject.SetActive(true);
        bool officer = post != -1 && post != 0;
        foreach (GameObject go in s_Instance.go_OfficerBtns)
        {
            go.SetActive(officer);
        }
    }
}
