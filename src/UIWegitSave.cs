/*
 * Gray true fades every listed widget to alpha 0.15, and false restores alpha 1; a null array is
 * ignored.
 */
using UnityEngine;

public class UIWegitSave : MonoBehaviour {

    public UIWidget[] ws;

    public bool Gray
    {
        set {
            if (ws == null)
                return;
            for (int i = 0; i < ws.Length; i++)
            {
                Color color = ws[i].color;
                color.a = value ? 0.15f : 1;
                ws[i].color = color;
            }
        }
    }
}
