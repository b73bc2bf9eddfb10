/*
 * Queues floating text effects and spawns them one at a time on a timer. AddFontEffect works
 * through the static instance set in Awake and appends Element records to pool. PositionUpdate,
 * repeated every m_TimeGap seconds from Start, takes the oldest record, spawns the template
 * through ObjectPool, parents it under root and copies the text, lifetime, speed and scale into
 * its FontEffect. Requests marked IsStay skip the queue: one shared FontEffect in s_StayFontEffect
 * is created once, then reused with new text and ReFire. Clear drops the queued records and
 * destroys that shared object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFontEffectManager : MonoBehaviour
{
    /// <summary>
    /// One queued text request, held until PositionUpdate turns it into a FontEffect.
    /// </summary>
    private class Element
    {
        public string m_Key;
        public string[] m_ReplaceText;
        public Vector3 m_pos;
        public float lifeTime;
        public float speedY;
        public float pauseTime;
        public float delay = 0f;
        public bool isStay = false;
        public bool isShine = false;
        public int fontIndex = 0;
        public float sx;
        public float sy;
    }
    public Transform root;
    public GameObject template;
    /// <summary>
    /// The spawn interval. Start passes its current value to InvokeRepeating, which fixes the
    /// repeat rate at that moment.
    /// </summary>
    float m_TimeGap = 0.5f;
    private List<Element> pool = new List<Element>();

    public static UIFontEffectManager instance;

    float currentDelta = 0f;
    /// <summary>
    /// Local-space upward offset of the stay text above root.
    /// </summary>
    float stayDistance = 200f;

    Camera uiCamera = null;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Finds the UI camera for layer 10. The second AddFontEffect overload returns early while
        // this is null, for example before Start has run.
        uiCamera = UICamera.FindCameraForLayer(10).camera;
        InvokeRepeating("PositionUpdate", 0, m_TimeGap);
    }
    /// <summary>
    /// Destroy completes at the end of the frame. After that, Unity's overloaded null check treats
    /// s_StayFontEffect as null, so the next stay request builds a new object.
    /// </summary>
    public static void Clear()
    {
        if (null == instance)
        {
            return;
        }
        instance.pool.Clear();
        if (null != s_StayFontEffect)
        {
            Destroy(s_StayFontEffect.gameObject);
        }
        
    }

    /// <summary>
    /// Queues text at the given position. That position is stored and later applied as a world
    /// position without conversion. This overload also overwrites instance.m_TimeGap.
    /// </summary>
    public static void AddFontEffect(String key, string[] replaceText, Vector3 screenPos, float lifeTime = 3f, float speedY = 0.2f, float pauseTime = 0f, float TimeGap = 0.3f,float sx = 20,float sy = 20)
    {
        if (null == instance)
        {
            return;
        }
        Element ele = new Element();
        ele.m_Key = key;
        ele.m_ReplaceText = replaceText;
        ele.lifeTime = lifeTime;
        ele.pauseTime = pauseTime;
        ele.speedY = speedY;

        instance.m_TimeGap = TimeGap;

        ele.m_pos = screenPos;
        ele.isStay = false;
        ele.isShine = false;
        ele.fontIndex = 0;
        ele.sx = sx;
        ele.sy = sy;
        instance.pool.Add(ele);
    }

    private static FontEffect s_StayFontEffect = null;

    /// <summary>
    /// Stay requests update or create the single shared effect at once. All other requests are
    /// queued, either at the screen centre or at the current touch point. Nothing happens until
    /// both instance and the UI camera exist.
    /// </summary>
    public static void AddFontEffect(String key, string[] replaceText = null, bool bCenter = true, float lifeTime = 3f, float speedY = 0.2f, float pauseTime = 0f, float TimeGap = 0.3f, float Delta = 0f, bool IsStay = false, bool IsShine = false, int fontIndex = 0,float sx = 20,float sy = 20, float proportionY = 0f)
    {
        if (null == instance)
        {
            return;
        }
        if (null == instance.uiCamera)
        {
            return;
        }

        if (IsStay)
        {
            Vector3 targetPos = instance.root.position;
            // Reuse keeps the existing position. It replaces the text, flags, font index and label
            // scale, then restarts the effect with ReFire.
            if (null != s_StayFontEffect)
            {
                s_StayFontEffect.fontIdex = fontIndex;
                UILocalize loc = s_StayFontEffect.loc;
                loc.RepacleText = replaceText;
                loc.Key = key;
                s_StayFontEffect.IsStay = true;
                s_StayFontEffect.IsShine = IsShine;
                Vector3 sV = s_StayFontEffect.label.transform.localScale;
                sV.x = sx;
                sV.y = sy;
                s_StayFontEffect.label.transform.localScale = sV;
                s_StayFontEffect.ReFire();
            }
            else
            {
                // The first stay effect is placed at root, has its local z zeroed and is raised by
                // stayDistance. For example, at root's local origin it ends at local y 200.
                GameObject obj = ObjectPool.poolHandle.CreateObject(instance.template.gameObject, targetPos, Quaternion.identity);
                s_StayFontEffect = obj.GetComponent<FontEffect>();
                UILocalize loc = s_StayFontEffect.loc;
                loc.RepacleText = replaceText;
                loc.Key = key;
                obj.transform.parent = instance.root;
                obj.transform.localScale = Vector3.one;
                obj.transform.position = targetPos;
                obj.transform.rotation = Quaternion.identity;
                Vector3 pos = obj.transform.localPosition;
                pos.z = 0f;

                pos.y += instance.stayDistance;
                obj.transform.localPosition = pos;
                s_StayFontEffect.IsStay = IsStay;
                s_StayFontEffect.IsShine = IsShine;
                s_StayFontEffect.fontIdex = fontIndex;
                Vector3 sV = s_StayFontEffect.label.transform.localScale;
                sV.x = sx;
                sV.y = sy;
                s_StayFontEffect.label.transform.localScale = sV;
            }

        }
        else
        {
            Element ele = new Element();
            ele.m_Key = key;
            ele.m_ReplaceText = replaceText;
            ele.lifeTime = lifeTime;
            ele.pauseTime = pauseTime;
            ele.speedY = speedY;

            instance.m_TimeGap = TimeGap;
            ele.isShine = IsShine;
            ele.isStay = IsStay;
            ele.fontIndex = fontIndex;
            ele.sx = sx;
            ele.sy = sy;
            if (bCenter)
            {
                // proportionY lifts the text above the centre by that share of the screen height.
                ele.m_pos = proportionY == 0f ? instance.root.position : instance.uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f + proportionY, 0f));
            }
            else
            {
                // Converts the current touch's screen position to world space through the UI
                // camera.
                Vector3 pos = instance.uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                ele.m_pos = pos;
            }


            instance.pool.Add(ele);
        }

    }

    /// <summary>
    /// Spawns at most one effect per tick. For example, with a 0.5 second gap, three queued records
    /// appear at 0, 0.5 and 1.0 seconds.
    /// </summary>
    void PositionUpdate()
    {
        if (pool.Count > 0)
        {
            Element ele = pool[0];
            GameObject obj = ObjectPool.poolHandle.CreateObject(template.gameObject, ele.m_pos, Quaternion.identity);
            if (null != obj)
            {
                FontEffect fx = obj.GetComponent<FontEffect>();
                UILocalize loc = fx.loc;
                loc.RepacleText = ele.m_ReplaceText;
                loc.Key = ele.m_Key;
                obj.transform.parent = root;
                obj.transform.localScale = Vector3.one;
                obj.transform.position = ele.m_pos;
                obj.transform.rotation = Quaternion.identity;
                Vector3 pos = obj.transform.localPosition;
                // Zeroes local z so the label lies in the plane of root.
                pos.z = 0f;
                obj.transform.localPosition = pos;
                fx.m_LifeTime = ele.lifeTime;
                fx.m_SpeedY = ele.speedY;
                fx.IsStay = ele.isStay;
                fx.IsShine = ele.isShine;
                Vector3 sV = fx.label.transform.localScale;
                sV.x = ele.sx;
                sV.y = ele.sy;
                fx.label.transform.localScale = sV;
                
            }

            // The record is removed even when CreateObject returns null, so a failed spawn is
            // dropped and not retried.
            pool.RemoveAt(0);




        }
    }
}
