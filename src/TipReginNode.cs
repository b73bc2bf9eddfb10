/*
 * Runs a sequence of attack hints. Start hides every step's monster, and the first trigger contact
 * moves to step 0. An IS_ATTACK step shows its monster, adds its hint key and listens on that
 * monster's Health.OnHurt; the hurt removes the hint and moves to the next step. Once the index
 * passes the last step, the node deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class TipNodeParam
{
    public GameObject monster;
    public TIP_REGION_TYPE type;
    /// <summary>
    /// Hint key passed to UIHintManager.AddHint and later removed through RemoeKey.
    /// </summary>
    public string key = "1&48$0$15$0$-1$0&GuiderFirstAttack";
    
}

public class TipReginNode : MonoBehaviour {

    public TipNodeParam[] Params;

    TipNodeParam curParam;

    /// <summary>
    /// Only the first trigger contact starts the sequence.
    /// </summary>
    bool isTriggered = false;

    int cur = -1;

	void Start () {

        if (Params != null)
        {
            foreach (TipNodeParam p in Params)
            {
                p.monster.SetActive(false);
            }
        }
	}

    void OnKeyEnd(object arg)
    {

    }

    void OnHurt(Health h)
    {
        // The hint is removed before moving on; the handler is unbound from the old monster's
        // Health.
        h.OnHurt -= OnHurt;
        UIHintManager.RemoeKey(curParam.key);
        cur++;
        TriggerIndex(cur);
    }

    void TriggerIndex(int i)
    {
        if (cur >= Params.Length)
        {
            gameObject.SetActive(false);
            return;
        }
        curParam = Params[cur];
        if (curParam.type == TIP_REGION_TYPE.IS_ATTACK)
        {
            TriggerAttack(curParam);
        }
    }
    
    void TriggerAttack(TipNodeParam p)
    {
        p.monster.SetActive(true);
        
        Health h = p.monster.GetComponent<Health>();
        // Removing the handler before adding it keeps a single subscription if the same monster is
        // used again.
        h.OnHurt -= OnHurt;
        h.OnHurt += OnHurt;
        
        UIHintManager.AddHint(p.key);
    }


    public void OnTriggerEnter(Collider other)
    {
        if (isTriggered)
        {
            return;
        }
        isTriggered = true;
        cur++;
        TriggerIndex(cur);
    }


}
