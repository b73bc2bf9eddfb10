/*
 * Keeps skill-frame selection state and two delegate hooks in one lazily created instance, which
 * callers reach through Instance to read or set the indices and invoke or subscribe to the
 * handlers.
 */
using UnityEngine;

public class SkillFrameManager
{

    #region Singleton
    private static SkillFrameManager instance;
    public static SkillFrameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SkillFrameManager();
            }
            return instance;
        }
    }
    public bool isselected = false;



    #endregion

    #region Interface
    public delegate void SpecialEffectHandle(bool isacitve);
    public SpecialEffectHandle OnActivedSpecialEffect;

    public delegate void CustomSkillHandle();
    public CustomSkillHandle OnCustomSkill;



    /// <summary>
    /// Both indices start at -1, before any item index is assigned.
    /// </summary>
    public int selected_skllitem = -1;
    public int selected_customskillitem = -1;

    #endregion
}
