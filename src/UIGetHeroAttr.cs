/*
 * Mirrors one hero attribute into a label every frame so it stays current. Percent values are the
 * stored integer divided by 100 with two decimals, e.g. 1234 becomes 12.34%; the label is written
 * only when the text changes.
 */
using UnityEngine;
/// <summary>
/// 为了装备对比，主角的属性随时更新。
/// </summary>
public class UIGetHeroAttr : MonoBehaviour {
	public UILabel dataLabel;
	public bool isPercent = false;

    public AttrForUI type;
    public bool m_Update;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (null != dataLabel && Hero.MyHero != null && Hero.MyHero.AttrData != null)
        {
            int number = Hero.MyHero.AttrData.GetUIAttr(type, true);
			float nNumber = number;
			if(isPercent)
				nNumber /= 100f;
			string str;
			if(isPercent)
				str = string.Format("{0:F2}",nNumber);
			else
				str = string.Format("{0}",nNumber);
			
			if(isPercent)
				str += "%";
			if( dataLabel.text != str)
				dataLabel.text = str;
        }
	}
}
