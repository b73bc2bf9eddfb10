/*
 * Only holds references to two localized texts and a label.
 */
using UnityEngine;

public class UITripleValue : MonoBehaviour {

    public UILocalize itemNum;
    public UILocalize key;
    public UILabel value;

}
