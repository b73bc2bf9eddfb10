using UnityEngine;

/// <summary>
/// The message box's view under the UI root: title, text, OK and Cancel. It registers itself on
/// Awake and starts hidden; MessageBox fills and opens it.
/// </summary>
public class MessageBoxFrame : MonoBehaviour
{
    public static MessageBoxFrame Instance;

    public UILocalize loc_Title;
    public UILocalize loc_Text;
    public UIEventListener btn_Ok;
    public UIEventListener btn_Cancel;
    public GameObject go_Mask;

    void Awake()
    {
        Instance = this;
        btn_Ok.onClick += delegate(GameObject go) { MessageBox.OnButton(true); };
        btn_Cancel.onClick += delegate(GameObject go) { MessageBox.OnButton(false); };
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Open(string title, string text, string[] textParams, bool ok, bool cancel, bool mask, int depth)
    {
        gameObject.SetActive(true);
        loc_Title.RepacleText = null;
        loc_Title.Key = title;
        loc_Text.RepacleText = textParams;
        loc_Text.Key = text;
        btn_Ok.gameObject.SetActive(ok);
        btn_Cancel.gameObject.SetActive(cancel);
        go_Mask.SetActive(mask);
        Vector3 pos = transform.localPosition;
        pos.z = -depth;
        transform.localPosition = pos;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
