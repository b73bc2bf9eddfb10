using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The "road to power" guide, created lazily through MyRoadManager: one road per PowerRoad row, in
/// Id order, shown as progress bars or as a grid of icons (UIType), each holding SingleName.Length
/// steps.
/// </summary>
public class PowerfulRoadManager
{
    /// <summary>
    /// How a road is drawn: PowerRoad.UIType.
    /// </summary>
    public enum UIType
    {
        UI_Progress = 0,
        UI_Rectangle = 1,
    }

    private static PowerfulRoadManager mInstance;
    public static PowerfulRoadManager MyRoadManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PowerfulRoadManager();
            }
            return mInstance;
        }
    }

    PowerRoad Road(int index)
    {
        List<PowerRoad> roads = PowerRoad.dic.Values.OrderBy(r => r.Id).ToList();
        return index >= 0 && index < roads.Count ? roads[index] : null;
    }

    public int GetSingleRoadNum()
    {
        return PowerRoad.dic.Count;
    }

    public string GetSingleRoadName(int index)
    {
        PowerRoad road = Road(index);
        return road != null ? road.SystemName : string.Empty;
    }

    public UIType GetSingleRoadUIType(int index)
    {
        PowerRoad road = Road(index);
        return road != null ? (UIType)road.UIType : UIType.UI_Progress;
    }

    public int GetRoadContainsNum(int index)
    {
        PowerRoad road = Road(index);
        return road != null && road.SingleName != null ? road.SingleName.Length : 0;
    }

    /// <summary>
    /// The name of a road's step (PowerRoad.SingleName), empty when there is none.
    /// </summary>
    public string GetStepName(int index, int step)
    {
        PowerRoad road = Road(index);
        return road != null && road.SingleName != null && step >= 0 && step < road.SingleName.Length ? road.SingleName[step] : string.Empty;
    }

    /// <summary>
    /// The icon of a road's step (PowerRoad.SingleIcon), empty when there is none.
    /// </summary>
    public string GetStepIcon(int index, int step)
    {
        PowerRoad road = Road(index);
        return road != null && road.SingleIcon != null && step >= 0 && step < road.SingleIcon.Length ? road.SingleIcon[step] : string.Empty;
    }
}
