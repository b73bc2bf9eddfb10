/*
 * Holds a client-side clock that is seeded from server time strings and advanced through
 * AddSeconds. Access goes through a lazily created static instance that the setter can replace.
 * When a new time arrives, either through the UpdateServerTime event or through GetServerTime,
 * both NetworkController loops are cancelled, Now is overwritten, and both loops are started
 * again.
 */
using System;
using UnityEngine;

public class LocalTimeAdjustment
{
    //本模块基于服务器时间。每次设置一次时间，就重启校验时间。
    private static LocalTimeAdjustment _localtimeadjustment;
    private DateTime _now = new DateTime();

    public LocalTimeAdjustment()
    {
    }
 
    #region 属性
    //属性
    public static LocalTimeAdjustment Localtimeadjustment
    {
        get
        {
            if (_localtimeadjustment == null)
            {
                _localtimeadjustment = new LocalTimeAdjustment();
            }
            return _localtimeadjustment;
        }
        set
        {
            _localtimeadjustment = value;
        }
    } 
    #endregion
    /// <summary>
    /// 设置时间后，重启校验时间循环
    /// </summary>
    public void OnGameEventHander(GameEventArgs args)
    {
        GameETypes type = args.Type;
        switch (type)
        {
            case GameETypes.UpdateServerTime:
                singleDontDestroy<NetworkController>.Instance.CancelUpdatetime();
                singleDontDestroy<NetworkController>.Instance.CancelRepeattime();
                // args.args[0] must be a string that Convert.ToDateTime can parse with the current
                // culture. A FormatException here is thrown after both loops were cancelled, so
                // they stay stopped.
                Localtimeadjustment.Now = Convert.ToDateTime((string)args.args[0]);
                singleDontDestroy<NetworkController>.Instance.StartUpdatetime();
                singleDontDestroy<NetworkController>.Instance.RepeatVerifyTime();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取当前准确时间
    /// </summary>
    public void GetServerTime(string args)
    {
        singleDontDestroy<NetworkController>.Instance.CancelUpdatetime();
        singleDontDestroy<NetworkController>.Instance.CancelRepeattime();
        // This follows the same cancel, set and restart order as the event handler, but takes the
        // time string directly.
        Localtimeadjustment.Now = Convert.ToDateTime(args);
        singleDontDestroy<NetworkController>.Instance.StartUpdatetime();
        singleDontDestroy<NetworkController>.Instance.RepeatVerifyTime();
    }

    public DateTime Now
    {
        get
        {
            return _now;
        }
        set
        {
            _now = value;
        }
    }

    /// <summary>
    /// 每秒调用
    /// </summary>
    public void AddSeconds(double s)
    {
        // DateTime is immutable, so the result of AddSeconds must be assigned back to _now.
        _now=_now.AddSeconds(s);
    }

}
