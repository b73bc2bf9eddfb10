/*
 * Builds and drives a panel of emotion symbols that are typed into a chat input. Because it also
 * runs in edit mode, ticking bGenerateNow in the inspector creates one label per symbol of the
 * emotion font under the item parent. At Awake each existing child gets a click handler that
 * appends its label text to the input field.
 */
using UnityEngine;
[ExecuteInEditMode]
public class UIPannelEmotion : MonoBehaviour {
    public UIInput _input;
    public Transform _itemsParent;
    public Transform _itemPrefab;
    public UIFont _fontEmotion;
    public bool bGenerateNow=false;
	// Use this for initialization

    void Awake()
    {
        InitEmotionItemListener();
    }

    void InitEmotionItemListener()
    {
        foreach (Transform item in _itemsParent)
        {
            UIEventListener l = item.GetComponent<UIEventListener>();
            if (l == null)
            {
                Debug.LogError(item + " Must Have UIEventListener!!!!!!!!!!");
                continue;
            }
            // Handlers are attached only here, so children created later by GenerateNow get none
            // until the next Awake.
            l.onClick += OnClickItem;
        }
    }

    void OnClickItem(GameObject item)
    {
        UILabel label = item.GetComponent<UILabel>();
        if(label == null)
        {
            return;
        }
        _input.text += label.text;
    }

	// Update is called once per frame
	void Update () {
        if (bGenerateNow)
        {
            GenerateNow();
            // Reset after one run, so each tick of the flag generates once instead of every frame.
            bGenerateNow = false;
        }
	}

    void GenerateNow()
    {
        int tag = _fontEmotion.symbols.Count;
        for (int i = 0;i< tag; i++)
        {
         Transform clone =   Instantiate(_itemPrefab, _itemsParent.position, Quaternion.identity) as Transform;
            clone.gameObject.SetActive(true);
         clone.parent = _itemsParent;
            // Keeps x, moves the old local z into y and sets z to -10.
            clone.localPosition = new Vector3(clone.localPosition.x, clone.localPosition.z, -10);       
        UILabel label = clone.GetComponent<UILabel>();
        if (label == null)
        {
            Debug.LogError("itemPrefab Must Have UILabel!!!!");
            // Every clone comes from the same prefab, so a missing UILabel ends the whole loop.
            break;
        }
        else
        {
           
            label.text = _fontEmotion.symbols[i].sequence;
            clone.name = label.text;
        }
        }
        // Asks the grid to lay out the newly added children.
        _itemsParent.GetComponent<UIGrid>().repositionNow = true;
    }
}
