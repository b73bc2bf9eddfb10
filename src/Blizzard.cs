/*
 * Spawns timed waves of falling items, turns each into a blast once it has dropped a set height,
 * and removes itself when its lifetime ends. OnEnable resets the timers and base height, and
 * AdjustPosByEndPos can then move the emitter so the items come down on a chosen point. Each
 * Update checks the lifetime, starts a wave every interval, emits one item per short gap, blasts
 * the items that fell far enough and moves the rest along m_Speed. Spawned items are kept in
 * m_ItemList and given back through ObjectPool.poolHandle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//暴风雪效果
public class Blizzard : MonoBehaviour {
    public GameObject m_preItem;
    public GameObject m_preBlast;
    public Transform[] m_PosList;
    public int m_MaxItem = 4;
    public float m_MaxRange = 3.0f;
	public float m_LifeTime = 5.0f;
    public float m_Interval = 1.0f;
    public float m_Height = 3.0f;
    public Vector3 m_Speed = new Vector3(10, -50, 10);
    public float m_AdjY = 2.0f;
    float m_ItemInterval = 0.1f;

    bool m_Emit;
    float m_BeginTime;
    float m_EndTime;
    float m_NextWaveTime;
    float m_NextItemTime;
    float m_BaseY;
    private List<GameObject> m_ItemList = new List<GameObject>();


    void OnEnable() {
        m_Emit = true;
        m_EmitCount = 0;
        m_BeginTime = Time.time;
        m_EndTime = m_BeginTime + m_LifeTime;
        m_NextWaveTime = m_BeginTime + m_Interval;
        m_BaseY = this.transform.position.y;
        // Items spawn rotated to face along their velocity.
        m_dir = Quaternion.LookRotation(m_Speed);
    }

    public Vector3 AdjustPosByEndPos(Vector3 EndPos) {
        Vector3 pos = EndPos;
        pos.y = EndPos.y + m_Height + m_AdjY;
        // t is the time to fall m_Height at m_Speed.y; with Height 3 and Speed.y -50, t is 0.06,
        // so x moves back 0.6 for Speed.x 10 and the items reach EndPos horizontally as they
        // blast, m_AdjY above it.
        float t = -m_Height / m_Speed.y;
        pos.x = EndPos.x - t*m_Speed.x;
        pos.z = EndPos.z - t * m_Speed.z;
        this.transform.position = pos;

        // Reset so the blast check measures the fall from the new position.
        m_BaseY = this.transform.position.y;
        return pos;
    }

    void OnDestroy() {
        foreach (GameObject go in m_ItemList) {
            ObjectPool.poolHandle.DestroyObject(go, false);
        }
        m_ItemList.Clear();
    }

    int ni;
    Vector3 tmppos;
    int m_EmitCount;
    Quaternion m_dir;
	// Update is called once per frame
	void Update () {
        // At the end of the lifetime all items and the emitter return to the pool, and the return
        // skips the rest of the frame.
        if (Time.time >= m_EndTime) {
			foreach (GameObject go in m_ItemList) {
				ObjectPool.poolHandle.DestroyObject(go, false);
			}
			m_ItemList.Clear ();
			ObjectPool.poolHandle.DestroyObject(this.gameObject, false);
            return;
        }

        if (Time.time >= m_NextWaveTime) {
            m_EmitCount = 0;
            // Added to the old wave time rather than Time.time, so waves keep a fixed spacing.
            m_NextWaveTime += m_Interval;
            m_Emit = true;
            m_NextItemTime = Time.time;
        }

        if (m_Emit && Time.time>=m_NextItemTime) {
            // With no position list, counts 0 to 3 pick the four diagonal corners at m_MaxRange;
            // higher counts use the emitter's own position.
            if (m_PosList.Length <= 0) {
                tmppos = this.transform.position;
                switch (m_EmitCount) {
                    case 0:
                        tmppos.x += m_MaxRange;
                        tmppos.z += m_MaxRange;
                        break;
                    case 1:
                        tmppos.x -= m_MaxRange;
                        tmppos.z -= m_MaxRange;
                        break;
                    case 2:
                        tmppos.x -= m_MaxRange;
                        tmppos.z += m_MaxRange;
                        break;
                    case 3:
                        tmppos.x += m_MaxRange;
                        tmppos.z -= m_MaxRange;
                        break;
                }
            } else {
				// Counts beyond the list fall back to its first entry.
				if (m_EmitCount >= m_PosList.Length) {
					tmppos = m_PosList[0].position;
				}else{
                	tmppos = m_PosList[m_EmitCount].position;
				}
            }
            GameObject goItem = (GameObject)Instantiate(m_preItem, tmppos, m_dir);
            m_ItemList.Add(goItem);


            m_EmitCount++;

            // Gap of about 0.1 seconds, jittered by up to 0.02 either way.
            m_NextItemTime = Time.time + m_ItemInterval + UnityEngine.Random.Range(-0.02f, 0.02f);

            if (m_EmitCount >= m_MaxItem) {
                m_Emit = false;
            }
        }

        //发生爆炸效果
        for (ni = m_ItemList.Count - 1; ni >= 0; --ni) {
            if ((m_BaseY-m_ItemList[ni].transform.position.y) >= m_Height) {
                Instantiate(m_preBlast, m_ItemList[ni].transform.position, Quaternion.identity);
				GameObject toDestroy = m_ItemList[ni];
				m_ItemList.Remove(m_ItemList[ni]);
				ObjectPool.poolHandle.DestroyObject(toDestroy, false);
            }
        }

        //下落
        foreach (GameObject go in m_ItemList) {
            tmppos = go.transform.position;
            // Velocity times deltaTime keeps the fall speed independent of frame rate.
            tmppos.x += m_Speed.x*Time.deltaTime;
            tmppos.y += m_Speed.y * Time.deltaTime;
            tmppos.z += m_Speed.z * Time.deltaTime;
            go.transform.position = tmppos;
        }
	}
}
