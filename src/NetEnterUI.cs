/*
 * Offers a local-play handler that only logs a message and hides this panel.
 */
using UnityEngine;



public class NetEnterUI : MonoBehaviour {
    void Start()
    {

    }


    void ClickOK()
    {
    }

    void ClickLocal()
    {
        print("ClickLocal ");
        gameObject.SetActive(false);
    }
}
