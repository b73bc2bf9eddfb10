/*
 * Exposes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class SceneEffectRoot : MonoBehaviour
{
    public static SceneEffectRoot Instance = null;
	void Start ()
	{
	}					
    void Awake()
    {
        Instance = this;
    }
}
