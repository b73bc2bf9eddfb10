/*
 * Builds a display-only model of a character or pet under mDummyPosition. Character prefabs are
 * loaded once into a static array shared by all instances. SetRoleData picks one by role type and
 * sex, dresses it, and parents it under the anchor when PlayerDress reports it has finished
 * loading. SetPet requests a pet resource and, in the callback, strips its gameplay components so
 * only the visuals remain. ClearData and each new request destroy the previous model.
 */
using UnityEngine;

public class InGameDummy : MonoBehaviour
{
    /// <summary>
    /// 场景中的模型预设
    /// </summary>
    public static Object[] prefabOfCharacter;
    /// <summary>
    /// 实例化的模型
    /// </summary>
    private GameObject mChild;
    /// <summary>
    /// 场景中模型位置
    /// </summary>
    public Transform mDummyPosition;
    /// <summary>
    /// 当前实例化出的模型
    /// </summary>
    private PlayerDress mCurrentDress;
    /// <summary>
    /// 实例化模型的索引.职业+性别
    /// </summary>
    private int mCurIndex = -1;
    /// <summary>
    /// 当前模型
    /// </summary>
    public PlayerDress CurrentDress
    {
        get
        {
            return mCurrentDress;
        }
    }

    //设置模型的数据
    void Awake()
    {
        // Loads Dummy/Dummy1001 through Dummy/Dummy5001 into slots 0 to 4 the first time any
        // instance wakes.
        if (prefabOfCharacter == null)
        {
            prefabOfCharacter = new Object[5];
            for (int i = 1; i <= 5; i++)
            {
                prefabOfCharacter[i - 1] = UnityEngine.Resources.Load("Dummy/Dummy" + i.ToString() + "001");
            }
        }
    }
    /// <summary>
    /// 设置宠物的模型
    /// </summary>
    /// <param name="modeId">宠物ID</param>
    public void SetPet(int modeId)
    {
        // The old model is destroyed right away, but the pet appears only when OnPetLoad runs.
        if (null != mChild)
        {
            Destroy(mChild);
        }
        string resName = PetPrefabConfig.dic[modeId].m_Name;
        ResourceManager.MyResMgr.AddRequest(resName, "Pet",
            new ResourceManager.RequestDelegate(OnPetLoad), null, false, true);
    }
    void OnPetLoad(Object go, object arg)
    {
        // The pet comes from the object pool and is placed at the anchor's origin with no
        // rotation.
        mChild = ObjectPool.poolHandle.CreateObject((GameObject)go, Vector3.zero, Quaternion.identity);
        mChild.transform.parent = mDummyPosition;
        mChild.transform.localPosition = Vector3.zero;
        mChild.transform.localRotation = Quaternion.identity;

        // Removes AI, health, role data, self-destruction, buffs, skill AI and navigation, so the
        // pet does not act while shown.
        MonsterAI temp = (MonsterAI)mChild.GetComponent<MonsterAI>();
        if (null != temp)
        {
            Destroy(temp);
        }
        Health temp1 = (Health)mChild.GetComponent<Health>();
        if (null != temp1)
        {
            Destroy(temp1);
        }
        RoleData temp2 = (RoleData)mChild.GetComponent<RoleData>();
        if (null != temp2)
        {
            Destroy(temp2);
        }
        DestroyObject temp3 = (DestroyObject)mChild.GetComponent<DestroyObject>();
        if (null != temp3)
        {
            Destroy(temp3);
        }
        BuffManager temp4 = (BuffManager)mChild.GetComponent<BuffManager>();
        if (null != temp4)
        {
            Destroy(temp4);
        }
        MonsterSkillAI temp5 = (MonsterSkillAI)mChild.GetComponent<MonsterSkillAI>();
        if (null != temp5)
        {
            Destroy(temp5);
        }
        NavMeshAgent temp6 = (NavMeshAgent)mChild.GetComponent<NavMeshAgent>();
        if (null != temp6)
        {
            Destroy(temp6);
        }

        Transform[] trans = mChild.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            // Every transform in the pet, children included, is moved to layer 10.
            t.gameObject.layer = 10;
        }
        PlayerAnimation playerAni = (PlayerAnimation)mChild.GetComponent<PlayerAnimation>();
        foreach (AnimationSet ss in playerAni.AniSets)
        {
            // Loops each animation set so the idle pose keeps playing on the display.
            ss.bLoop = true;
        }

        BoxCollider box = (BoxCollider)mChild.GetComponent<BoxCollider>();
        // The pet is scaled by 160 on each axis to fit the anchor.
        mChild.transform.localScale = new Vector3(160f, 160f, 160f);

        BloodBar bar = (BloodBar)mChild.GetComponentInChildren<BloodBar>();
        if (null != bar)
        {
            Destroy(bar);
        }
        // The anchor itself, not the pet, is turned 180 degrees about Y, so later models under it
        // share that rotation.
        mDummyPosition.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
    }

    public void SetRoleData(int nRoleType, int nSex, int[] ModelIDs, int WeaponID, int wingId = -1)
    {
        // Repeats the lazy load from Awake so a call that comes before this object's Awake still
        // finds the prefabs.
        if (prefabOfCharacter == null)
        {
            prefabOfCharacter = new Object[5];
            for (int i = 1; i <= 5; i++)
            {
                prefabOfCharacter[i - 1] = UnityEngine.Resources.Load("Dummy/Dummy" + i.ToString() + "001");
            }
        }
        if (null != mChild)
        {
            Destroy(mChild);
            mChild = null;
            mCurrentDress = null;
        }

        // While a scene is loading the old model is still removed, but no new one is made.
        if (GameSceneManager.s_LoadScene)
            return;

        UTools.__LogInfo("Dummy type " + nRoleType + " sex " + nSex);
        // Two prefabs per role type, ordered by sex: role 2 with sex 1 gives index 3, which is the
        // Dummy4001 prefab.
        int index = (nRoleType - 1) * 2 + nSex;



        if (mChild != null)
        {
            if (mCurIndex == index)
            {
                CurrentDress.UpdateModels(ModelIDs, WeaponID, wingId);
                return;
            }
        }

        mCurIndex = index;
        // The new model is not parented or scaled yet; OnFinishLoad does that once PlayerDress
        // finishes loading its parts.
        mChild = Instantiate(prefabOfCharacter[mCurIndex]) as GameObject;
        mCurrentDress = mChild.GetComponent(typeof(PlayerDress)) as PlayerDress;
        CurrentDress.UpdateModels(ModelIDs, WeaponID, wingId);
        mCurrentDress.onFinishLoad += OnFinishLoad;
    }

    private void OnFinishLoad(object sender)
    {
        if (null == gameObject)
        {
            return;
        }
        mCurrentDress.onFinishLoad -= OnFinishLoad;
        // Parents the model and sets its scale, rotation and position relative to the anchor.
        mChild.transform.parent = mDummyPosition;
        mChild.transform.localScale = new Vector3(160f, 160f, 160f);
        mChild.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
        mChild.transform.localPosition = Vector3.zero;
        // Searches this object's hierarchy, which now holds the model, and loops the first
        // Animation found.
        Animation animation = GetComponentInChildren<Animation>();
        if (null != animation)
        {
            animation.wrapMode = WrapMode.Loop;
        }
        mChild.transform.localPosition = Vector3.zero;
        mCurrentDress.onFinishLoad -= OnFinishLoad;
    }

    /// <summary>
    /// Destroys the current model and drops the references, so a later SetRoleData builds a new
    /// one.
    /// </summary>
    public void ClearData()
    {
        if (mChild != null)
        {
            Destroy(mChild);
            mChild = null;
            mCurrentDress = null;
        }
    }
}
