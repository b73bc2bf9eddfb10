using UnityEngine;

/// <summary>
/// The skill buttons' flash when a gesture casts a skill: OnCmdSkill(n) replays button n's effect.
/// </summary>
public class UISkillSprite : MonoBehaviour
{
    public static UISkillSprite Instance;

    public GameObject[] go_Fx;

    void Awake()
    {
        Instance = this;
    }

    public void OnCmdSkill(int index)
    {
        if (index >= 1 && index <= go_Fx.Length)
        {
            NGUITools.ResetGameObject(go_Fx[index - 1]);
        }
    }
}
