/*
 * Keeps a monster's entry in MonsterTipSystem in step with whether any camera sees its renderer,
 * and swaps to a highlight shader while the monster is the player's current target. On enable the
 * parent MonsterAI's transform is added as a tip and visibility starts false; becoming visible
 * removes the tip, becoming invisible adds it back, and disabling or destroying removes it.
 * Visibility changes pass through the IsVisible setter, which acts only when the value really
 * changes.
 */
using UnityEngine;


public class ObjRenderingFunc : MonoBehaviour
{
    private bool m_IsVisible;//s显示与不显示,通过这个进行控制 

    Shader m_ShaderNormal;
    Shader m_shaderHighLight;
    MonsterAI m_Ai;
    PlayerController m_ctr;

    void Start()
    {        
        m_ShaderNormal = Shader.Find("Custom/Monster");
        m_shaderHighLight = Shader.Find("Custom/MonsterHight");
    }
    void OnEnable()
    {
        MonsterAI ai = NGUITools.FindInParents<MonsterAI>(this.gameObject);
        m_Ai = ai;
        // Reset on every enable so the next render callback counts as a change and removes the tip
        // just added.
        m_IsVisible = false;

        if (null != MonsterTipSystem.Instance)
        {
            MonsterTipSystem.Instance.Add(ai.transform, MonsterTipType.MONSTER);
        }
    }

    void OnWillRenderObject()
    {
        // Runs once per camera render, so visibility is set before the shader is picked; the
        // setter ignores repeated true values.
        IsVisible = true;

        if(null == m_ctr && null != Hero.MyHero.heroObj)
            m_ctr = Hero.MyHero.heroObj.GetComponent<PlayerController>();

        // Highlight applies only when the player's Target is the very GameObject that holds the
        // parent MonsterAI.
        if (null != m_ctr && m_Ai != null && m_Ai.gameObject == m_ctr.Target)
        {
            renderer.material.shader = m_shaderHighLight;
        }else
        {
            renderer.material.shader = m_ShaderNormal;
        }
    }

    public bool IsVisible
    {
        set
        {
            //状态发生了改变
            if (m_IsVisible != value)
            {
                m_IsVisible = value;

                OnStatusChanged();
            }
        }
    }

    //物体的显示状态发生了改变
    private void OnStatusChanged()
    {
        // The MonsterAI is looked up again here rather than read from m_Ai.
        MonsterAI ai = NGUITools.FindInParents<MonsterAI>(this.gameObject);

        if (m_IsVisible)
        {
            if (null != MonsterTipSystem.Instance)
            {
                MonsterTipSystem.Instance.Remove(ai.transform);
            }

        }
        else
        {
            if (null != MonsterTipSystem.Instance)
            {
                MonsterTipSystem.Instance.Add(ai.transform, MonsterTipType.MONSTER);
            }
        }

    }

    void OnBecameVisible()
    {
        IsVisible = true;
    }

    void OnDisable()
    {
        if (null != MonsterTipSystem.Instance)
        {
            MonsterAI ai = NGUITools.FindInParents<MonsterAI>(this.gameObject);
            MonsterTipSystem.Instance.Remove(ai.transform);
        }
    }

    void OnDestroy()
    {
        if (null != MonsterTipSystem.Instance)
        {
            MonsterAI ai = NGUITools.FindInParents<MonsterAI>(this.gameObject);
            MonsterTipSystem.Instance.Remove(ai.transform);
        }
    }

    void OnBecameInvisible()
    {
        IsVisible = false;
    }

}
