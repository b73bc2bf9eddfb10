/*
 * Keeps a pooled health-bar object under this transform and turns it each fixed step to face
 * against the camera's forward direction. Hurt events push normalized health into the bar
 * material's "_Rate" value, and death returns the bar to the pool. An asset-load callback creates
 * the bar and appends its renderer to the monster's body renderers.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodBar : MonoBehaviour
{
    private GameObject bloodbar;
    public Health healthController;

    private Vector3 v = new Vector3();
    private Camera cameraToLookAt;
    private Material m_BloodMat;
    private MonsterAI mMonster;

    private Transform m_tr;
    private Transform m_laTr;

    /// <summary>
    /// The lookup result is cached, but while no MonsterAI is found above, each access searches
    /// again.
    /// </summary>
    private MonsterAI monster
    {
        get
        {
            if (mMonster == null)
            {
                mMonster = NGUITools.FindInParents<MonsterAI>(gameObject);
            }
            return mMonster;
        }
    }

    void Start()
    {
        if (null == bloodbar)
        {

        }

        cameraToLookAt = CameraController.m_Can;

        // Handlers are attached only here, so healthController must be assigned before Start runs.
        healthController.OnDie += OnDie;
        healthController.OnHurt += OnHurt;

        UpdateHealth();

        m_tr = transform;
        if (null != CameraController.m_Can)
        {
            m_laTr = CameraController.m_Can.transform;
        }
    }

    private void OnHurt(Health h)
    {
        UpdateHealth();
    }

    private void UpdateHealth()
    {
        if (!healthController)
            return;

        // Until the loaded bar supplies its material, updates do nothing; the load callback calls
        // UpdateHealth again afterwards.
        if (null == m_BloodMat)
            return;

        m_BloodMat.SetFloat("_Rate", healthController.normalizedHealth());
    }

    private void OnDie(Health h)
    {
        ObjectPool.poolHandle.DestroyObject(bloodbar, false);
    }

    private void OnBloodBarGameObjectLoad(Object assert, object arg)
    {
        if (null == transform)
        {
            return;
        }

        bloodbar = ObjectPool.poolHandle.CreateObject((GameObject)assert, Vector3.zero, Quaternion.identity);
        bloodbar.transform.parent = this.transform;
        bloodbar.transform.localPosition = Vector3.zero;
        bloodbar.transform.localRotation = Quaternion.identity;
        bloodbar.transform.localScale = Vector3.one;

        // 将新加的血条加入被攻击对象整体
        if (null != healthController)
        {
            MonsterAI monster = healthController.gameObject.GetComponent<MonsterAI>();
            // Null entries are dropped while copying, so the rebuilt array holds the existing live
            // renderers plus the bar's renderer.
            List<Renderer> list = new List<Renderer>();
            foreach (Renderer r in  monster.m_BodyRenders)
            {
                if (null != r)
                {
                    list.Add(r);
                }
            }
            list.Add(bloodbar.GetComponent<Renderer>());
            monster.m_BodyRenders = list.ToArray();
        }

        MeshRenderer[] renders = bloodbar.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer r in renders)
        {
            // Only the first child renderer using the Custom/Blood shader drives the rate; reading
            // material gives that renderer its own instance.
            if (r.material.shader.name == "Custom/Blood")
            {
                m_BloodMat = r.material;
                break;
            }
        }

        UpdateHealth();
    }

    void FixedUpdate()
    {
        if (!bloodbar)
            return;

        if (null == cameraToLookAt)
        {
            cameraToLookAt = CameraController.m_Can;
        }

        if (cameraToLookAt == null)
            return;

        if (null == m_laTr && null != CameraController.m_Can)
        {
            m_laTr = CameraController.m_Can.transform;
        }

        // Looking along the reversed camera forward keeps the bar parallel to the screen instead
        // of aimed at the camera's position.
        v = m_laTr.forward;
        v = -v;
        Quaternion q = Quaternion.LookRotation(v);
        m_tr.rotation = q;
    }
}
