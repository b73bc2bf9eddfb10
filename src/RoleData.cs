/*
 * Wraps a RoleDataRaw and exposes its ID, master flag and role type as pass-through properties.
 * Unity's visibility callbacks keep IsVisible true while a renderer on this object is seen by any
 * camera.
 */
using UnityEngine;

//! 角色类的自定义类对象
public class RoleData : MonoBehaviour
{
    private RoleDataRaw mDataRaw;
    public bool IsVisible;

    public RoleData()
    {
        mDataRaw = new RoleDataRaw();
    }

    /// <summary>
    /// 获取角色原始数据
    /// </summary>
    public RoleDataRaw DataRaw
    {
        get { return mDataRaw; }
        // RoleID, IsMaster and RoleType read and write through whatever DataRaw holds.
        set { mDataRaw = value; }
    }

    public int nPlayerId { get; set; }

    #region Field
    //! 角色ID
    public long RoleID
    {
        get { return mDataRaw.RoleID; }
        set { mDataRaw.RoleID = value; }
    }
    //! 是否是主角
    public bool IsMaster
    {
        get { return mDataRaw.IsMaster; }
        set { mDataRaw.IsMaster = value; }
    }
    //! 角色类型
    public int RoleType
    {
        get { return mDataRaw.RoleType; }
        set { mDataRaw.RoleType = value; }
    }

    #endregion

    void OnBecameVisible()
    {
        IsVisible = true;
    }
    void OnBecameInvisible()
    {
        IsVisible = false;
    }
}
