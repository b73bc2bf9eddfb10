/*
 * Models a player role's login-time state, drives the 3D role picker on the character select
 * screen, and keeps a locked registry that maps ids to role Transforms. RoleLoginData is a plain
 * record: its constructor sizes the fixed arrays and Clear resets part of it. RoleSelectScript
 * instances share the static s_Select, so only one role is selected at a time. A click tweens the
 * camera, the tween callback plays the forward clip, and Update finishes each animation step once
 * the clip stops. RoleTransformDict is one shared instance, and every method guards it with a
 * Monitor lock on its dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoleLoginData : IComparable
{
    public Int64 RoleID = -1;
    public string Name = string.Empty;
    public int Sex;
    /// <summary>
    /// Setting the role type also rebuilds LoginModelIDs as six copies of the value, so 2 gives
    /// {2,2,2,2,2,2}. LoginModelIDs stays null until this setter runs.
    /// </summary>
    public int RoleType
    {
        get
        {
            return mRoleType;
        }
        set
        {
            int len = 6;
            LoginModelIDs = new int[len];
            for (int i = 0; i < len; ++i)
            {
                LoginModelIDs[i] = value;
            }
            mRoleType = value;
        }
    }

    public int Level = 1;
    public int Exp;
    public int Gold;
    public int Gem;
    public int gamepoint;
    public int energy;
    public int viplevel;
    public int reputation;
    public int spirit;
    public int peerexp;
    public int peerlevel = -1;
    public int vipactivetime;
    public int freecatchtime;
    public int freerefresh;
    public int freerefresheal;
    public int freerevive;
    public int freeGamble;
    public int exchangetime;
    public int peeragetime;
    public int splinter;
    public int PkTimes;
    public int openslot;
    public int vipstonetime;
    public int vipbuystonetime;
    public int eoPoint;
    public long pointtime;
    public int nDayPointtime;
    public int nRevertTime;
    public int nFightPower;
    public int nArenaRank;
    public int nVipRealLevel;
    public int nGamePointBuyTime;
    public int nMultiCopyTime;		// 已经进入過的多人副本数目
    public int nLimitCopyTime;		// 已经进入过的限时副本数目
    public int nInheritCrystal;		// 传承结晶
    public int mLoginData_WeaponID = -1;
    public int mLoginData_WingID;
    public int mLoginData_PkScore;
    public int nMissId;
    public int nMissStatus;

    public int[] SoulLevels ;

    private int MaxPass = 15;
    public byte[] PassiveSkills ;
    public PSkill[] PlayerSkills ;
    public int guildID;

    public string guildName;
    public int guildDonateTime = 0;
    public byte guildDuty = 0;
    public int GuildcCrrency = 0;
    public int[] equipments;
    public int mPetPiece;
    private int mRoleType;

    /// <summary>
    /// Sizes the arrays: 7 soul levels, MaxPass (15) passive skill bytes, 12 equipment slots and 6
    /// skill entries, each holding its type's default.
    /// </summary>
    public RoleLoginData()
    {
        
        SoulLevels = new int[7];                                                                        //! 精魂
        PassiveSkills = new byte[MaxPass];                                                              //! 被动技能

        int equiLen = 12;
        equipments = new int[equiLen];

        PlayerSkills = new PSkill[6];                                                                   //! 主动技能
    }

    public int[] LoginModelIDs;

    /// <summary>
    /// Orders by Level ascending by subtracting the levels, so level 5 against level 3 gives 2.
    /// Anything that is not a RoleLoginData, including null, throws ArgumentException.
    /// </summary>
    public int CompareTo(object obj)
    {
        RoleLoginData other = obj as RoleLoginData;
        if (other != null)
        {
            return Level - other.Level;
        }
        else
        {
            throw new ArgumentException("Object is not a PersonInfo!");
        }
    }

    /// <summary>
    /// Resets only the fields listed here. Equipment slots become -1 rather than the constructor's
    /// 0, guildID becomes -1, and the loop assumes the constructor's 12-slot array. LoginModelIDs,
    /// PlayerSkills and the other counters keep their values.
    /// </summary>
    public void Clear()
    {
        RoleID = -1;
        Sex = 0;
        Name = string.Empty;
        Level = 1;
        Exp = 0;
        Gold = 0;
        gamepoint = 0;
        energy = 0;
        reputation = 0;
        spirit = 0;
        guildID = -1;
        guildName = string.Empty;
        GuildcCrrency = 0;
        for (int i = 0; i < SoulLevels.Length; ++i)          //! 精魂
        {
            SoulLevels[i] = 0;
        }
        for (int i = 0; i < PassiveSkills.Length; ++i)      //! 被动技能
        {
            PassiveSkills[i] = 0;
        }
        int len = 12;
        for (int i = 0; i < len; i++)
        {
            equipments[i] = -1;
        }
    }

}

public class RoleSelectScript : MonoBehaviour
{
    public int sex;
    public int roleType;
    public Animation m_Ani;
    #region Efffect Animation
    public AnimationEffectTrrigger et;
    public AnimationClip locker_Ani;
    public AnimationClip Idle_Ani;
    public AnimationClip back_Ani;
    public AnimationClip Foward_Ani;
    #endregion

    public static RoleSelectScript s_Select;
    public delegate void BoolDelegate(bool select);
    public static BoolDelegate OnSelect;

    public Vector3 camPos = Vector3.zero;
    public Vector3 cameraRotaion = Vector3.zero;
    public float CameraTime = 1.0f;

    Status m_Status = Status.NONE;

    void Start()
    {

        // Back and forward play once, so Update sees isPlaying turn false and can move on; locker
        // and idle loop.
        m_Ani[locker_Ani.name].wrapMode = WrapMode.Loop;
        m_Ani[Idle_Ani.name].wrapMode = WrapMode.Loop;
        m_Ani[back_Ani.name].wrapMode = WrapMode.Once;
        m_Ani[Foward_Ani.name].wrapMode = WrapMode.Once;

    }
    /**
     * 屏幕旋转之后需要重新调用这个方法
     */
    public void ReStart()
    {
        m_Ani.CrossFade(Idle_Ani.name);
        gameObject.GetComponent<BoxCollider>().enabled = true; 
    }
    /// <summary>
    /// s_Select is set only when the camera tween ends, so a repeat click during the move restarts
    /// the tween and the name request.
    /// </summary>
    public void Select()
    {
        if (this == s_Select)
        {
            return;
        }

        if (null != s_Select)
        {
            s_Select.Select(false);
        }

        TweenPosition tp = TweenPosition.Begin(Camera.main.gameObject, CameraTime, camPos);
        TweenRotation.Begin(Camera.main.gameObject, CameraTime, Quaternion.Euler(cameraRotaion));

        tp.eventReceiver = gameObject;
        // The finish callback is looked up by method name, so renaming OnCameraEnd breaks
        // selection.
        tp.callWhenFinished = "OnCameraEnd";

        if (!Game.Instance.IsGuider)
            SelectRoleName();
       
    }

    void SelectRoleName()
    {
        if (GlobalTools.Instance.onShaLou != null)
        {
            GlobalTools.Instance.onShaLou(true);
        }
        // Role type 3 asks for a name with sex value 1; every other type passes its own sex.
        if (roleType == 3)
        {
            Game.Instance.GetRandomName(1);
        }
        else
        {
            Game.Instance.GetRandomName((byte)sex);
        }
    }

    void OnCameraEnd(UITweener t)
    {
        Select(true);
    }


    /// <summary>
    /// Selecting disables the collider until the forward clip ends. Deselecting calls
    /// OnSelect(false) at once, closes the effects and releases s_Select.
    /// </summary>
    void Select(bool select)
    {
        if (select)
        {
            s_Select = this;
            m_Ani.CrossFade(Foward_Ani.name);
            m_Status = Status.FOWARD;

            gameObject.GetComponent<BoxCollider>().enabled = false;
            
        }
        else
        {
            if (OnSelect != null)
            {
                OnSelect(select);
            }
            et.CloseEffect();
            m_Ani.CrossFade(back_Ani.name);
            m_Status = Status.BACK;

            s_Select = null;
        }
    }

    public enum Status
    {
        FOWARD,
        BACK,
        NONE,
    }

    void Update()
    {
        // Acts once per finished clip: the status is reset to NONE afterwards, so the locker or
        // idle loop started here does not trigger it again.
        if (!m_Ani.isPlaying && m_Status != Status.NONE)
        {
            switch (m_Status)
            {
                // OnSelect(true) fires only here, after the forward clip, and not when
                // Select(true) runs.
                case Status.FOWARD:
                    m_Ani.CrossFade(locker_Ani.name);
                    gameObject.GetComponent<BoxCollider>().enabled = true;
                    if (OnSelect != null)
                    {
                        OnSelect(true);
                    }
                    break;
                case Status.BACK:
                    m_Ani.CrossFade(Idle_Ani.name);
                    gameObject.GetComponent<BoxCollider>().enabled = true;
                    break;
            }
            m_Status = Status.NONE;
        }
    }
}
public class RoleTransformDict
{
    public static readonly RoleTransformDict Instance = new RoleTransformDict();

    private Dictionary<int, Transform> m_RoleTrandDict = new Dictionary<int, Transform>();

    public Transform m_LocalPlayerTrans { get; set; }

    /// <summary>
    /// The first insertion wins: an existing id is left unchanged, and bLocal then has no effect.
    /// Exceptions are swallowed, and the finally block releases the lock.
    /// </summary>
    public void AddRoleTransform(int nID, Transform roleTrans,bool bLocal)
    {
        try
        {
            System.Threading.Monitor.Enter(m_RoleTrandDict);
            if (!m_RoleTrandDict.ContainsKey(nID))
            {
                m_RoleTrandDict.Add(nID, roleTrans);
                if (bLocal)
                {
                    m_LocalPlayerTrans = roleTrans;
                }
            }
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(m_RoleTrandDict);
        }
    }

    public Transform GetRoleTransform(int nID)
    {
        Transform result = null;
        try
        {
            System.Threading.Monitor.Enter(m_RoleTrandDict);
            // The result stays null when the id is absent or an exception occurs.
            m_RoleTrandDict.TryGetValue(nID, out result);
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(m_RoleTrandDict);
        }

        return result;
    }

    public void RemoveLeaveRole(int pid)
    {
        try
        {
            System.Threading.Monitor.Enter(m_RoleTrandDict);
            if(m_RoleTrandDict.ContainsKey(pid))
            {
                // The local player's model is never removed here: the method logs and returns, and
                // the finally block still releases the lock.
                if(m_LocalPlayerTrans == m_RoleTrandDict[pid])
                {
                    UTools.__LogInfo(" delete main model Error =  " + pid.ToString());
                    return;
                }
                if (null != m_RoleTrandDict[pid].gameObject)
                {
                    // Removed models are handed to ObjectPool.poolHandle.DestroyObject rather than
                    // Object.Destroy.
                    ObjectPool.poolHandle.DestroyObject(m_RoleTrandDict[pid].gameObject);
                }
                m_RoleTrandDict.Remove(pid);
            }
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(m_RoleTrandDict);
        }
    }

    public void ClearDict()
    {
        System.Threading.Monitor.Enter(m_RoleTrandDict);
        try
        {
            // Keys are copied first because removing entries while enumerating the key collection
            // would throw.
            int[] keys = new int[m_RoleTrandDict.Count];
            m_RoleTrandDict.Keys.CopyTo(keys, 0);
            foreach (int id in keys)
            {
                // Unity's overloaded null check also skips destroyed transforms. This method does
                // not reset m_LocalPlayerTrans.
                if (m_RoleTrandDict[id] != null)
                {
                    UnityEngine.Object.Destroy(m_RoleTrandDict[id].gameObject);
                }
                m_RoleTrandDict.Remove(id);
            }

            m_RoleTrandDict.Clear();
        }
        catch
        {
        }
        finally
        {
            System.Threading.Monitor.Exit(m_RoleTrandDict);
        }
    }
}
