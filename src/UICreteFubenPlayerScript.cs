/*
 * Fills one team member row: name, a localization key for the type, the level as "lv" plus the
 * number, and the leader tag's visibility.
 */
using UnityEngine;

public class UICreteFubenPlayerScript : MonoBehaviour
{
    public GameObject leaderTag;
    public UILabel name;    
    public UILocalize type;
    public UILabel lv;

    public void SetMember(string szName, string szType, int nLv, bool leader)
    {
        name.text = szName;        
        type.Key = szType;
        lv.text = "lv" + nLv;
        leaderTag.SetActive(leader);
    }

   
}
