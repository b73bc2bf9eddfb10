using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list that makes its rows from a template under root: Create(num) reuses the rows already
/// there, adds the missing ones and hides the rest.
/// </summary>
public class UIListCreateChild : MonoBehaviour
{
    public GameObject template;
    public Transform root;

    List<GameObject> childs = new List<GameObject>();

    public List<GameObject> Childs { get { return childs; } }

    public void Create(int num)
    {
        childs.Clear();
        for (int i = 0; i < num; i++)
        {
            GameObject go;
            if (i < root.childCount)
            {
                go = root.GetChild(i).gameObject;
                go.SetActive(true);
            }
            else
            {
                go = NGUITools.CreateGameObject(template, root);
                go.name = i.ToString() + "_" + template.name;
            }
            childs.Add(go);
        }
        for (int i = num; i < root.childCount; i++)
        {
            root.GetChild(i).gameObject.SetActive(false);
        }
        UITable table = root.GetComponent<UITable>();
        if (null != table)
        {
            table.repositionNow = true;
        }
    }
}
