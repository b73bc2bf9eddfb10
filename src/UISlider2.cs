/*
 * Draws a bar by scaling a sprite's local x to length times curValue divided by maxValue, and
 * shows "cur/max" text. Set redraws only when a value has changed, and it ignores a max at or
 * below 0.000001. In the editor, when the game is not playing, Update redraws every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UISlider2 : MonoBehaviour
{
    public UISprite sp = null;
    public float curValue = 1;
    public float maxValue = 1;
    public float length = 0;
    public UILabel text = null;
	
	public void Set(float cur, float max)
	{
		if(max <= 0.000001f)
        {
            UTools.__LogError(" max is zero");
            return;
        }
		bool chg = false;
        if (curValue != cur)
        {
			chg = true;
            curValue = cur;
        }

		if (maxValue != max)
        {
			chg = true;
            maxValue = max;
        }
		if(chg)
		{
			UpdateLength();
		}
	}

	void UpdateLength()
	{
		if (null != sp)
    	{
    	    if (curValue == float.PositiveInfinity)
    	    {
    	        UTools.__LogError("curValue:" + curValue);
    	        return;
    	    }
    	    Vector3 tmp = sp.transform.localScale;
    	    if (Mathf.Abs(maxValue)<0.001f)
    	    {
    	        UTools.__LogError("max value can not be zero");
    	    }
    	    else
    	    {
				// The ratio is capped at 1. With length 200 and max 10, a cur of 5 gives x = 100,
				// and a cur of 15 gives 200.
				tmp.x = Mathf.Min(curValue/maxValue, 1.0f) * length;
    	    }
    	    sp.transform.localScale = tmp;
    	}
    	if (text != null)
    	{
    	    text.text = curValue + "/" + maxValue;
    	}
	}
	
    void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            UpdateLength();
        }
    }
}
