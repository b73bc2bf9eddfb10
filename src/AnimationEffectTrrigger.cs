/// <summary>
/// Keeps a set of effect objects, switches them all off at Start, and resets one by index when
/// PlayEffect is called; an index past the end is ignored.
/// </summary>
public class AnimationEffectTrrigger : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject[] effects;

    void Start()
    {
        CloseEffect();
    }

    public void CloseEffect()
    {
        if (effects != null)
        {
            foreach (UnityEngine.GameObject go in effects)
                go.SetActive(false);

        }
    }

    public void PlayEffect(int i)
    {
        if (effects != null && i < effects.Length)
        {
            NGUITools.ResetGameObject(effects[i]);
        }
    }
}
