/*
 * Registers itself with PrefabInstance when started and looks up AudioSet entries by id, returning
 * the first match or null.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSet[] m_Audios = null;

    void Start()
    {
        PrefabInstance.Instance.InitAudioMgr(gameObject.name, this);
    }
    public AudioSet FindAudio(int nid)
    {
        foreach(AudioSet set in m_Audios)
        {
            if(set.m_id == nid)
            {
                return set;
            }
        }
        return null;
    }

}
