/*
 * 计数单利类  
 */
public class CheckedNum 
{
    /// <summary>
    /// Capped at 2 by AddCheckedNum and kept at or above 0 by MinusCheckNum, which only decrements
    /// from 1 or 2.
    /// </summary>
    public static int ChoosedPetNum;
    public static int indexCount;
    public static int currentCheckedIndex;
    private static CheckedNum mInstance;

    /// <summary>
    /// Creates the instance on first access; every counter is static, so all instances share the
    /// same values.
    /// </summary>
    public static CheckedNum MyCheckedNum
    {
        get
        {
            CreateInstance();
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            mInstance = new CheckedNum();
        }
    }

    /// <summary>
    /// 加获得的对象的数量
    /// </summary>
    public void AddCheckedNum()
    {
        if (ChoosedPetNum < 2)
        {
            ChoosedPetNum++;
        }
    }
    /// <summary>
    /// 减获得的对象的数量
    /// </summary>
    public void MinusCheckNum()
    {
        if (ChoosedPetNum == 2 || ChoosedPetNum == 1)
        {
            ChoosedPetNum--;
        }

    }

    /// <summary>
    /// 右侧栏对象个数
    /// </summary>
    public void AddIndexCount()
    {
        // Unlike ChoosedPetNum, indexCount has no bounds either way.
        indexCount++;
    }
    public void MinusIndexCount()
    {
        indexCount--;
    }
    
}
