using UnityEngine;

/// <summary>
/// Put by UIComplexLabel on a clickable piece of text: the link tag it carries and its text.
/// </summary>
public class ComplexLabelTag : MonoBehaviour
{
    public string tagValue;
    public string stValue;
}
