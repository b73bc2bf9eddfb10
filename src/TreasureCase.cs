/*
 * Runs a breakable object that dies, may spawn monsters and can fade out. DoDie only raises a
 * flag, and the next Update turns it into BeginDie. BeginDie disables the collider, plays the die
 * animation, locks further animation changes and rolls the drop table. Each successful roll
 * requests a prefab load, and the load callback places the monster and registers it with
 * RegionManager. The fade needs Start to have run first, because Start backs up the original
 * shaders and looks up the transparent shader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Object=UnityEngine.Object;

public class TreasureCase : AnimateMsgAccepter {
    /// <summary>
    /// Set by DoDie and consumed in Update, so death always begins inside the frame loop.
    /// </summary>
    private bool m_bDieSignal;
    public bool m_bdead;
    /// <summary>
    /// True from BeginDie until DieAniEnd. While it is set, SetAnimationStateId ignores all
    /// requests, so the die animation cannot be replaced.
    /// </summary>
    private bool m_bDieing;
    private bool m_disappearing;
    public float m_DisappearSpeed = 1f;
    /// <summary>
    /// Current fade alpha, which falls from 0.7 to 0.
    /// </summary>
    private float m_tmpa;
    private Color m_tmpColor;
    /// <summary>
    /// One shader array per body renderer, indexed as [renderer][material]. EndDisappear reads it
    /// with the same indices, so material counts must not change after Start.
    /// </summary>
    private List<Shader[]> m_ShaderBk = new List<Shader[]>();
    private Shader shader2;
    public Renderer[] m_BodyRenders;
    private DestroyObject m_DestroyObj;
    private PlayerAnimation m_AniScript;
    public int m_AniIdStand;
    public int m_AniIdDie = 1;
    public DropMonster[] m_DropMonsterList;
    public Transform m_Range;

    void Start () {

        if( m_BodyRenders.Length > 0 ) {
            //保存原始Shader
            for (int i = 0; i < m_BodyRenders.Length; i++) {
                Shader[] subShader = new Shader[m_BodyRenders[i].materials.Length];
                for (int j = 0; j < m_BodyRenders[i].materials.Length; j++) {
                    subShader[j] = m_BodyRenders[i].materials[j].shader;
                }
                m_ShaderBk.Add(subShader);
            }
        }

        m_DestroyObj = GetComponent<DestroyObject>();

        SetAnimationStateId(m_AniIdStand);

        // Swapped in by BeginDisappear, so calling that before Start would assign an unset shader.
        shader2 = Shader.Find("Transparent/Diffuse");
    }

    void Update () {
        if (m_bDieSignal) {
            BeginDie();
            m_bDieSignal = false;
            m_bdead = true;
        }
    }

    public void DoDie() {
        m_bDieSignal = true;
    }

    public void SetAnimationStateId(int nId, bool bStop = false) {
        if( m_bDieing ) {
            return;
        }
        if( null == m_AniScript ) {
            m_AniScript = GetComponent<PlayerAnimation>();
        }
        // A negative id, such as -1, falls back to the stand animation.
        if( nId < 0 ) {
            nId = m_AniIdStand;
        }
        m_AniScript.SetAniState(nId, bStop, false, 1f);
    }

    public void BeginDie() {
        collider.enabled = false;
        SetAnimationStateId(m_AniIdDie);
        // Set only after the die animation is requested, because SetAnimationStateId returns early
        // once this is true.
        m_bDieing = true;

        DropMonster();
    }

    public void DieAniEnd() {

        m_bDieing = false;

        // With body renderers, the object is kept and only its animation stops. In that case
        // EndDisappear sends the destroy signal later.
        if( m_BodyRenders.Length > 0 ) {
            m_AniScript.Stop();
        }else {
            if (m_DestroyObj != null) {
                m_DestroyObj.OnSignal();
            }
        }
    }

    public void BeginDisappear() {
        m_disappearing = true;
        m_tmpa = 0.7f;

        for (int i = 0; i < m_BodyRenders.Length; i++) {
            for (int j = 0; j < m_BodyRenders[i].materials.Length; j++) {
                m_BodyRenders[i].materials[j].shader = shader2;
            }
        }
    }

    public void EndDisappear() {
        m_disappearing = false;
        for (int i = 0; i < m_BodyRenders.Length; i++) {
            for (int j = 0; j < m_BodyRenders[i].materials.Length; j++) {
                m_tmpColor = m_BodyRenders[i].materials[j].color;
                m_tmpColor.a = 1f;
                m_BodyRenders[i].materials[j].color = m_tmpColor;
                // The alpha is reset to 1 before the original shader comes back.
                m_BodyRenders[i].materials[j].shader = m_ShaderBk[i][j];
            }
        }
        if (m_DestroyObj != null) {
            m_DestroyObj.OnSignal();
        }
    }

    public void UpdateDisappear() {
        // The fade ends one call after the alpha reaches zero. For example, at speed 1 with
        // deltaTime 0.5, the alpha goes 0.7, then 0.2, then is clamped to 0, and the next call
        // runs EndDisappear.
        if (m_tmpa <= 0f) {
            EndDisappear();
        }else{
            m_tmpa -= Time.deltaTime * m_DisappearSpeed;
            if(m_tmpa < 0f)
            {
                m_tmpa = 0f;
            }
            for (int i = 0; i < m_BodyRenders.Length; i++) {
                for (int j = 0; j < m_BodyRenders[i].materials.Length; j++) {
                    m_tmpColor = m_BodyRenders[i].materials[j].color;
                    m_tmpColor.a = m_tmpa;
                    m_BodyRenders[i].materials[j].color = m_tmpColor;
                }
            }
        }
    }

    public void DropMonster() {
        if (m_DropMonsterList == null || m_DropMonsterList.Length <= 0) {
            return;
        }

        if (RegionManager.Instance == null) {
            return;
        }

        int rand = -1;
        RangeTool range = m_Range == null ? null : m_Range.GetComponent<RangeTool>();
        foreach (DropMonster d in m_DropMonsterList) {
            if(d.m_Chance <= 0){
                continue;
            }
            // The integer Range excludes its upper bound, so the roll is 1 to 100. A chance of 30
            // therefore spawns on 30 of 100 rolls. Each entry rolls independently, so several
            // monsters can spawn from one death.
            rand = UnityEngine.Random.Range(1, 101);
            if (rand <= d.m_Chance) {
                // Each spawn takes its own point from the range tool, or the object's own position
                // when there is none.
                Vector3 spawnP = range == null ? transform.position : range.getRandomPoint(true);
                CreateMonster(spawnP,d.m_MonsterType,d.m_PrefabId);
            }
        }
    }

    private void CreateMonster(Vector3 position, int monsterType, int prefabId) {
        // Prefab ids that are not configured are skipped without any spawn.
        if(!MonsterPrefabConfig.dic.ContainsKey(prefabId))
            return;
        // Position, type and false must stay in this order, because OnMonsterLoaed casts the
        // entries by index.
        ArrayList param = new ArrayList();
        param.Add(position);
        param.Add(monsterType);
        param.Add(false);
        string _prefab = MonsterPrefabConfig.dic[prefabId].m_Name;
        ResourceManager.MyResMgr.AddRequest(_prefab, "Monster", OnMonsterLoaed, param, false, true);
    }

    private void OnMonsterLoaed(Object go, object arg) {
        ArrayList parm = (ArrayList)arg;
        Vector3 position = (Vector3)parm[0];
        int monsterType = (int)parm[1];
        bool gasRevived = (bool)parm[2];

        GameObject newMonster = ObjectPool.poolHandle.CreateObject((GameObject)go, position, Quaternion.identity);
        Quaternion rot = Quaternion.Euler(0, 180f, 0);
        newMonster.transform.rotation = rot;

        RebornPointData rpData = new RebornPointData();
        rpData.m_MonsterType = monsterType;
        rpData.m_EndBoss = false;
        rpData.m_PatrolRun = false;

        // RegionManager is checked again here because the callback can run after DropMonster's
        // check.
        if (RegionManager.Instance != null) {
            RegionManager.Instance.InitMonster(newMonster, rpData, gasRevived, -1);
        }
    }

}
