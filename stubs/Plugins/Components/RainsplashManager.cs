// Stand-in for the Unity AngryBots sample's RainsplashManager: holds the splash area and hands its boxes one shared mesh; nothing is rendered, so the mesh stays empty.
using UnityEngine;

public class RainsplashManager : MonoBehaviour
{
    public float areaSize;
    public float areaHeight;

    private Mesh m_Mesh;

    public Mesh GetPreGennedMesh()
    {
        if (m_Mesh == null)
            m_Mesh = new Mesh();
        return m_Mesh;
    }
}
