/*
 * Builds and re-dresses a character model through a CharacterGenerator. Awake creates the
 * generator from the current or the default dress and hides the listed objects until the first
 * model is ready. The change methods record part ids in the dress arrays, pass them to the
 * generator and clear usingLatestConfig. Update then waits for the generator's config, rebuilds
 * the model once, and cross-fades any queued animation. Weapons and wings load asynchronously
 * through ResourceManager, and their callbacks put pooled instances in place of the current
 * transforms.
 */
using UnityEngine;
using System;

public class PlayerDress : MonoBehaviour
{
    public delegate void OnFinishLoad(object sender);
    public event OnFinishLoad onFinishLoad;

    public GameObject m_Root;

    /// <summary>
    /// Cross-fade time in seconds for a queued animation.
    /// </summary>
    private const float fadeLength = 0.6f;
    private CharacterGenerator generator;

    /// <summary>
    /// False while the generator holds changes not yet built into m_Root; Update sets it to true
    /// before calling Generate.
    /// </summary>
    private bool usingLatestConfig;
    /// <summary>
    /// Animation to cross-fade after the next build; an empty string means none.
    /// </summary>
    private string nonLoopingAnimationToPlay;
    
    /// <summary>
    /// When true, Awake builds from m_CurentDress instead of the defaults, and the next build
    /// reapplies dress, weapon and wing.
    /// </summary>
    public bool bModelNeedUpdate;

    public Transform[] WeaponPoses;
    public Transform WingPos;

    public float particleScale = 1.0f;

    GameObject m_DefWeapon;
    
    public int m_WingDefId;

    public int[] m_DefaultDress;
    public int[] m_FashionDress;
    public int m_gender = 1;
    public int[] m_CurentDress;
    public int m_WeaponDefId = 1;
    /// <summary>
    /// Holds -2 until a weapon is requested; ChangeWeapon compares against it to skip repeated
    /// requests.
    /// </summary>
    [HideInInspector]
    public int m_WeaponId = -2;
    [HideInInspector]
    public int m_WingId = -2;
    public GameObject[] m_HideAtBegin;

    private PlayerInput m_plInput;

    private bool m_HaveMat = false;

    private PlayerAnimation m_Ani;

    public bool IsReady = false;
    
    /// <summary>
    /// Parent of the first WingPos, kept so new wings can still be attached after WingPos is
    /// destroyed.
    /// </summary>
    Transform m_WingAnchor = null;

    /// <summary>
    /// Starts at -1, so Awake copies m_WeaponDefId into it; Update applies it as the weapon when
    /// bModelNeedUpdate is set.
    /// </summary>
    private int mDefaultWeaponID = -1;

    void Awake()
    {
        m_Root = gameObject;

        // Both dress arrays need at least five entries. A zero or negative id falls back to that
        // part's default.
        for (int i = 0; i < 5; ++i)
            if (m_CurentDress[i] <= 0) m_CurentDress[i] = m_DefaultDress[i];

        // These objects and the weapon poses stay hidden, and player input stays off, until the
        // first build reveals them.
        for (int i = 0; i < m_HideAtBegin.Length; i++)
        {
            m_HideAtBegin[i].SetActive(false);
        }
        foreach (Transform a in WeaponPoses)
            if (a)
                a.gameObject.SetActive(false);
        m_plInput = gameObject.GetComponent<PlayerInput>();
        if (m_plInput)
            m_plInput.enabled = false;       

        nonLoopingAnimationToPlay = string.Empty;

        generator = CharacterGenerator.CreateWithEquip(
            bModelNeedUpdate ? m_CurentDress : m_DefaultDress,
            m_gender
            );

        if (mDefaultWeaponID >= 0)
        {
            bModelNeedUpdate = true;
        }
        else
        {
            mDefaultWeaponID = m_WeaponDefId;
        }

        usingLatestConfig = false;
    }

    void Update()
    {
        if (generator == null)
            return;

        if (usingLatestConfig)
            return;

        // After one build, Update does nothing more until a change method clears usingLatestConfig
        // again.
        if (!generator.ConfigReady)
            return;

        usingLatestConfig = true;

        generator.Generate(m_Root);
        if (onFinishLoad != null)
            onFinishLoad(this);

        // m_HaveMat makes the reveal happen only on the first build.
        if (!m_HaveMat)
        {
            m_HaveMat = true;

            for (int i = 0; i < m_HideAtBegin.Length; i++)
            {
                m_HideAtBegin[i].SetActive(true);
            }

            foreach (Transform a in WeaponPoses)
                if (a)
                    a.gameObject.SetActive(true);
            if (m_plInput)
                m_plInput.enabled = true;     
        }

        // Parts 0 to 4 are applied by casting the loop index to EquipPart. The stored default
        // weapon and m_WingDefId are then requested.
        if(bModelNeedUpdate)
        {
            bModelNeedUpdate = false;

            for (int i = 0; i < 5; ++i)
                generator.ChangeEle((EquipPart)i, m_CurentDress[i]); 

            ChangeWeapon(mDefaultWeaponID);

            ChangeWing(m_WingDefId);
        }

        IsReady = true;
        if (nonLoopingAnimationToPlay.Length < 1)
            return;

        // Layer 1 lets the clip play over base-layer animations. The name is then cleared, so the
        // clip plays once per request.
        m_Root.animation[nonLoopingAnimationToPlay].layer = 1;

        m_Root.animation.CrossFade(nonLoopingAnimationToPlay, fadeLength);
        nonLoopingAnimationToPlay = string.Empty;
    }

    public void ChangeElement(EquipPart epart, int idx, string anim, bool isFashion = false)
    {
        // Any exception, such as one from a null anim or an index outside the arrays, is logged
        // instead of thrown.
        try
        {
            // A fashion item goes into m_FashionDress and leaves m_CurentDress untouched, so
            // removing it can restore the regular piece.
            if (isFashion)
            {
                m_FashionDress[(int)epart] = idx;
                generator.ChangeEle(epart, idx);
                usingLatestConfig = false;


                // An empty anim skips the animation, and a clip that is already playing is not
                // queued again.
                if (anim.Length < 1)
                    return;

                if (!m_Root.animation.IsPlaying(anim))
                    nonLoopingAnimationToPlay = anim;
            }
            else
            {
                m_CurentDress[(int)epart] = idx;
                generator.ChangeEle(epart, idx);
                usingLatestConfig = false;


                if (anim.Length < 1)
                    return;

                if (!m_Root.animation.IsPlaying(anim))
                    nonLoopingAnimationToPlay = anim;
            }
        }
        catch (Exception e)
        {
            UTools.__LogError(e.Message + "--------@@@:" + e.StackTrace);
        }
    }

    public void UndressElement(EquipPart epart, string anim,bool isFashion = false)
    {
        // Removing a fashion item sets its slot to -1 and shows the regular piece for that part. A
        // regular item is reset to its default only when fashion is hidden or the slot holds no
        // fashion item; otherwise nothing changes.
        if (isFashion)
        {
            m_FashionDress[(int)epart] = -1;
            generator.ChangeEle(epart, m_CurentDress[(int)epart]);
            usingLatestConfig = false;

            if (anim.Length < 1)
                return;

            if (!m_Root.animation.IsPlaying(anim))
                nonLoopingAnimationToPlay = anim;
        }
        else if (!FashionManager.m_bShowFashion || m_FashionDress[(int)epart] == -1)
        {
            m_CurentDress[(int)epart] = m_DefaultDress[(int)epart];
            generator.ChangeEle(epart, m_DefaultDress[(int)epart]);
            usingLatestConfig = false;

            if (anim.Length < 1)
                return;

            if (!m_Root.animation.IsPlaying(anim))
                nonLoopingAnimationToPlay = anim;
        }
    }

    /// <summary>
    /// Applies the five parts, the weapon and the wing at once. It then clears bModelNeedUpdate so
    /// Update does not apply its stored defaults over them.
    /// </summary>
    public void UpdateModels(int[] equips, int weapon,int wing)
    {
        ChangeEquips(equips, string.Empty);
        UpdateWeapon(weapon);
        UpdateWing(wing);

        bModelNeedUpdate = false;
    }

    public void ChangeEquips(InvGameItem[] equips)
    {
        if (equips == null)
            return;
        // Creates the generator if none exists yet, choosing between current and default dress in
        // the same way as Awake.
        if (generator == null)
        {
            generator = CharacterGenerator.CreateWithEquip(
            bModelNeedUpdate ? m_CurentDress : m_DefaultDress,
            m_gender
            );
        }

        foreach (InvGameItem item in equips)
        {
            if (item == null)
                continue;
            // Slots that map to EPartMax are not body parts. Of those, only weapon-slot items are
            // handled, by loading the item's eqpartID as a weapon model.
            EquipPart part = ItemBase.ConvertFromSlot(item.baseItem.slot);
            if (part != EquipPart.EPartMax)
            {
                if (item == null)
                    UndressElement(part, string.Empty);
                else
                    ChangeElement(part, (int)item.baseItem.eqpartID, string.Empty);
            }
            else
            {
                if (item.baseItem.slot == ItemBase.Slot.Weapon)
                {
                    if (item == null)
                        UndressWeapon();
                    else
                        ChangeWeapon((int)item.baseItem.eqpartID);
                }
            }
        }
    }

    /// <summary>
    /// Without a generator, this sets bModelNeedUpdate so the ids are applied on a build once a
    /// generator exists.
    /// </summary>
    public void ChangeEquips(int[] equips, string anim)
    {
        for (int i = 0; i < 5; ++i)
        {
            m_CurentDress[i] = equips[i];

            if (generator != null)
            {
                generator.ChangeEle((EquipPart)i, equips[i]);
            }
            else
            {
                bModelNeedUpdate = true;
            }
        }

        usingLatestConfig = false;

        if (anim.Length < 1)
            return;

        if (!m_Root.animation.IsPlaying(anim))
            nonLoopingAnimationToPlay = anim;
    }

    /// <summary>
    /// ResourceManager calls this when the load finishes, and arg carries the weapon id passed to
    /// AddRequest.
    /// </summary>
    private void OnWeanponLoaded(UnityEngine.Object go, object arg)
    {
        if (null == go)
        {
            return;
        }

        // Unity's null check on this catches a component destroyed while the load was pending.
        if (null == this)
        {
            return;
        }

        if (null == transform)
        {
            return;
        }
        int nWeaponId = (int)arg;

        // Each non-null pose is replaced by its own pooled copy. The array slot then points at the
        // copy, so the next load replaces it in turn.
        for (int i = 0; i < WeaponPoses.Length; i++)
        {
            Transform poses = WeaponPoses[i];
            if (null == poses)
            {
                continue;
            }
            GameObject defaultObj = poses.gameObject;
            GameObject go1 = ObjectPool.poolHandle.CreateObject((GameObject)go, poses.position, Quaternion.identity);
            go1.transform.parent = poses.parent;
            go1.transform.localScale = Vector3.one;
            go1.transform.localRotation = poses.localRotation;
            WeaponPoses[i] = go1.transform;

            Transform[] childred = go1.GetComponentsInChildren<Transform>();

            foreach (Transform t in childred)
            {
                // The children take the old pose's layer.
                t.gameObject.layer = poses.gameObject.layer;
            }
            ParticleSystem[] particles = go1.GetComponentsInChildren<ParticleSystem>();

            // Example: with particleScale 0.5, a start size of 2 becomes 1.
            foreach (ParticleSystem p in particles)
            {
                p.startSize = p.startSize * particleScale;
            }

            Destroy(defaultObj);
            // Position is zeroed after parenting, so the weapon sits at the parent's origin and
            // not at the pose's old position.
            go1.transform.localPosition = Vector3.zero;
            go1.transform.localScale = Vector3.one;
            WeaponInf wi = go1.GetComponent<WeaponInf>();
            MeleeWeaponTrail weaponTrail = go1.GetComponentInChildren<MeleeWeaponTrail>();
            // The controller receives the weapon info and the trail found under it, which may be
            // null.
            if (wi)
            {
                PlayerController ctrl = gameObject.GetComponent<PlayerController>();
                if (ctrl)
                {
                    ctrl.SetWeaponInf(wi);
                    ctrl.SetWeaponTrail(weaponTrail);
                }
            }
        }

        m_WeaponId = nWeaponId;

    }

    public void ChangeWeapon(int wpModelid)
    {
        if (WeaponPoses.Length <= 0)
            return;
        // The id is recorded before the load finishes, so a second call with the same id queues no
        // new request. An id missing from WeaponPrefabConfig is still recorded but loads nothing.
        if (m_WeaponId != wpModelid)
        {
            m_WeaponId = wpModelid;

            if (WeaponPrefabConfig.dic.ContainsKey(wpModelid))
            {
                string name = WeaponPrefabConfig.dic[wpModelid].m_szName;

                ResourceManager.MyResMgr.AddRequest(name
                                , "Weapon", new ResourceManager.RequestDelegate(OnWeanponLoaded), wpModelid
                                , false
                                , true);
            }
        }
    }

    public void ChangeWing(int wModeId)
    {
        // The anchor is read from the first WingPos before any wing replaces or destroys it.
        if (null == m_WingAnchor && null != WingPos)
        {
            m_WingAnchor = WingPos.parent;
        }

        // A negative or unknown id removes the current wing instead of loading a new one.
        if (wModeId >= 0 && SkillPrefabConfig.dic.ContainsKey(wModeId))
        {
            string name = SkillPrefabConfig.dic[wModeId].m_Name;

            ResourceManager.MyResMgr.AddRequest(name
                            , "Wing", new ResourceManager.RequestDelegate(OnWingLoaded), wModeId
                            , false
                            , true);
        }
        else if (null != WingPos)
        {
            Destroy(WingPos.gameObject);
        }
    }

    void OnWingLoaded(UnityEngine.Object go, object arg)
    {
        // The current wing is destroyed, and the pooled instance is placed at the anchor with zero
        // local position and no local rotation.
        m_WingId = (int)arg;
        if (null != WingPos && null != WingPos.gameObject)
        {
            Destroy(WingPos.gameObject);
        }

        GameObject go1 = ObjectPool.poolHandle.CreateObject((GameObject)go, Vector3.zero, Quaternion.identity);

        go1.transform.parent = m_WingAnchor;
        go1.transform.localScale = Vector3.one;
        go1.transform.localPosition = Vector3.zero;
        go1.transform.localRotation = Quaternion.identity;
        WingPos = go1.transform;

        // Children copy the anchor's layer; without an anchor they keep the prefab's layers.
        if (null != m_WingAnchor && go1 != null)
        {
            Transform[] childred = go1.GetComponentsInChildren<Transform>();

            foreach (Transform t in childred)
            {
                t.gameObject.layer = m_WingAnchor.gameObject.layer;
            }            
        }
    }

    public void UndressWing()
    {
        // Goes back to the default wing id, so a negative m_WingDefId removes the wing.
        ChangeWing(m_WingDefId);
    }

    public void UndressWeapon()
    {
        if (WeaponPoses.Length <= 0)
            return;
        ChangeWeapon(m_WeaponDefId);
    }

    public void UpdateWing(int wId)
    {
        // Any negative id means the default wing.
        if (wId < 0)
            UndressWing();
        else
            ChangeWing(wId);
    }

    public void UpdateWeapon(int nwpid)
    {
        // Only -1 selects the default weapon. Every other value, negative ones included, goes
        // straight to ChangeWeapon.
        if (nwpid == -1)
            UndressWeapon();
        else
            ChangeWeapon(nwpid);
    }
}

/// <summary>
/// ScriptableObject asset that holds an array of strings.
/// </summary>
public class StringHolder : ScriptableObject
{
    public string[] content;
}
