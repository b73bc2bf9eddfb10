using UnityEngine;

/// <summary>
/// The marker of the point the hero walks to: TouchController moves it to the tapped ground and
/// shows it; it is hidden when the hero stops or attacks.
/// </summary>
public class PathControllerManager : MonoBehaviour
{
    public static PathControllerManager Me;

    void Awake()
    {
        Me = this;
    }

    void OnDestroy()
    {
        if (Me == this)
        {
            Me = null;
        }
    }

    public void ShowPoint(bool bShow)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            r.enabled = bShow;
        }
    }
}
