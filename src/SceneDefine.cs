using UnityEngine;

public class SceneDefine : MonoBehaviour {

	/// <summary>
	/// Holds the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static SceneDefine instance = null;

	/// <summary>
	/// Grades stored in CopyStatus.m_nCopyLevel: -1 not cleared, then D 0 to S 4 as CopyManager
	/// scores them.
	/// </summary>
	public enum E_ORDER_LEVEL
	{
		Order_None = -1,
		Order_D = 0,
		Order_C = 1,
		Order_B = 2,
		Order_A = 3,
		Order_S = 4
	}

	/// <summary>
	/// Copy types: hero copies are the elite copies, type 2 (GlobalTools.RevertHeroCopyInfo).
	/// </summary>
	public enum E_InstanceType
	{
		INSTANCE_HERO = (int)CopyType.CopyType_Elite
	}


	public bool m_bCity = false;
	
	void Awake ()
    {
        if (null == instance)
            instance = this;
	}

    /// <summary>
    /// Returns -1 when the type has no entry or nIndex is past the end of its array, so callers
    /// cannot tell a stored -1 from a missing value.
    /// </summary>
    public float DefineCoefficients(GameDefineNum nType, int nIndex = 0)
    {
        if (GameDefine.dic.ContainsKey((int)nType) && GameDefine.dic[(int)nType].Num.Length > nIndex)
        {
            return GameDefine.dic[(int)nType].Num[nIndex];
        }
        else
        {
            return -1.0f;
        }
    }

    /// <summary>
    /// Returns the stored array itself, or null when the type has no entry.
    /// </summary>
    public float[] f_DefineCoefficients(GameDefineNum nType)
    {
        if (GameDefine.dic.ContainsKey((int)nType))
        {
            return GameDefine.dic[(int)nType].Num;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns 0 both when the type is absent and when its array is empty.
    /// </summary>
    public int DefineNum(GameDefineNum nType)
    {
        if (GameDefine.dic.ContainsKey((int)nType))
        {
            return GameDefine.dic[(int)nType].Num.Length;
        }
        else
        {
            return 0;
        }
    }
}
