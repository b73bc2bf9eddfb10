/*
 * Shows a localized string on the TextMesh of the same GameObject. Start looks up key, writes the
 * text and tints the renderer material with strColor, and Localize rewrites the text later from a
 * supplied table.
 */
using UnityEngine;

public class TexMeshLoc : MonoBehaviour
{
    TextMesh m_TM;
    public string key;
    public Color strColor = Color.white;
    void Start()
    {
        m_TM = gameObject.GetComponent<TextMesh>();
        if (null != m_TM)
        {
            m_TM.text = Localization.instance.Get(key);
            m_TM.renderer.material.color = strColor;
        }
    }
    void Localize(Localization loc)
    {
        // An empty key leaves the current text as it is. m_TM is only assigned in Start, so a call
        // before Start changes nothing.
        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        string strText = string.IsNullOrEmpty(key) ? key : loc.Get(key);
        if (null != m_TM)
        {
            m_TM.text = strText;
        }
    }
}
