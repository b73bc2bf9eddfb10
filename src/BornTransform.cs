using UnityEngine;

/// <summary>
/// A spawn point of the hero in a scene, for the copy m_nCopyID.
/// </summary>
[System.Serializable]
public class BornTransform
{
    public int m_nCopyID;
    public Transform m_Transform;
}
