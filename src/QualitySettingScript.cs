using UnityEngine;

public class QualitySettingScript : MonoBehaviour {

    /// <summary>
    /// Only stored here. Nothing in this class reads it.
    /// </summary>
    public int level;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
