using UnityEngine;

/// <summary>
/// Builds a character from its body parts (the first five EquipParts) for one gender. ChangeEle
/// sets the model id of a part and asks ResourceManager for its model ("Character/" gender, part
/// and id, e.g. "Character/1_EPartBody_3"); ConfigReady is true once every asked-for model has
/// arrived; Generate puts the models of the current configuration under the root, replacing the
/// ones it put there before. A model that can't be found leaves its part empty.
/// </summary>
public class CharacterGenerator
{
    private const int PART_COUNT = 5;
    private const string FOLDER = "Character";

    private int m_nGender;
    private int[] m_PartIds = new int[PART_COUNT];
    private Object[] m_PartAssets = new Object[PART_COUNT];
    private GameObject[] m_PartObjects = new GameObject[PART_COUNT];
    private int m_nPending;

    class PartRequest
    {
        public int nPart;
        public int nId;
    }

    public static CharacterGenerator CreateWithEquip(int[] equips, int gender)
    {
        CharacterGenerator generator = new CharacterGenerator();
        generator.m_nGender = gender;
        for (int i = 0; i < PART_COUNT; ++i)
        {
            generator.m_PartIds[i] = -1;
            generator.ChangeEle((EquipPart)i, equips[i]);
        }
        return generator;
    }

    public bool ConfigReady
    {
        get { return m_nPending <= 0; }
    }

    public void ChangeEle(EquipPart part, int nId)
    {
        int nPart = (int)part;
        if (nPart < 0 || nPart >= PART_COUNT || m_PartIds[nPart] == nId)
        {
            return;
        }
        m_PartIds[nPart] = nId;
        m_PartAssets[nPart] = null;
        if (nId <= 0)
        {
            return;
        }

        PartRequest req = new PartRequest();
        req.nPart = nPart;
        req.nId = nId;
        ++m_nPending;
        ResourceManager.MyResMgr.AddRequest(m_nGender + "_" + part + "_" + nId, FOLDER, OnPartLoaded, req, false, true);
    }

    void OnPartLoaded(Object asset, object arg)
    {
        PartRequest req = (PartRequest)arg;
        --m_nPending;
        // A model that arrives after its part changed again is dropped.
        if (m_PartIds[req.nPart] == req.nId)
        {
            m_PartAssets[req.nPart] = asset;
        }
    }

    public void Generate(GameObject root)
    {
        if (root == null)
        {
            return;
        }
        for (int i = 0; i < PART_COUNT; ++i)
        {
            if (m_PartObjects[i] != null)
            {
                Object.Destroy(m_PartObjects[i]);
                m_PartObjects[i] = null;
            }
            GameObject prefab = m_PartAssets[i] as GameObject;
            if (prefab == null)
            {
                continue;
            }
            GameObject part = (GameObject)Object.Instantiate(prefab, root.transform.position, root.transform.rotation);
            part.transform.parent = root.transform;
            m_PartObjects[i] = part;
        }
    }
}
