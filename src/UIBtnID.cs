using UnityEngine;

/// <summary>
/// Marks a frame's function button with an id, so a tip can find the button (IFrame.m_BtnIds).
/// </summary>
public class UIBtnID : MonoBehaviour
{
    public int m_ID;
}
