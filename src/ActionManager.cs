using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cooldowns of the actions that skills and items play (ActionDatabase rows). Playing an action
/// starts the cooldown of its CooldownID for CooldownTime milliseconds; actions sharing a
/// CooldownID wait for each other. onActionUpdate gets the action id when its cooldown starts or
/// ends. Instance serves the hero; a sidekick keeps its own ActionManager.
/// </summary>
public class ActionManager
{
    public delegate void ActionUpdateDelegate(int nActionID);

    public ActionUpdateDelegate onActionUpdate;

    private static ActionManager mInstance;

    public static ActionManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ActionManager();
            }
            return mInstance;
        }
    }

    class CoolDown
    {
        public int nActionID;
        public float fEndTime;
        public float fTotalTime;
    }

    // keyed by CooldownID
    private Dictionary<int, CoolDown> m_CoolDowns = new Dictionary<int, CoolDown>();

    private ActionBase FindAction(int nActionID)
    {
        if (GameConfig.Instance.ActionDB == null)
        {
            return null;
        }
        return GameConfig.Instance.ActionDB.FindActionByID(nActionID);
    }

    /// <summary>
    /// False when no action has the id or its cooldown still runs; else the cooldown starts.
    /// </summary>
    public bool PlayAction(int nActionID)
    {
        ActionBase action = FindAction(nActionID);
        if (action == null)
        {
            return false;
        }
        if (!IsCDFinishedByActID(nActionID))
        {
            return false;
        }
        if (action.CooldownTime > 0)
        {
            CoolDown cd = new CoolDown();
            cd.nActionID = nActionID;
            cd.fTotalTime = action.CooldownTime * 0.001f;
            cd.fEndTime = Time.time + cd.fTotalTime;
            m_CoolDowns[action.CooldownID] = cd;
        }
        if (onActionUpdate != null)
        {
            onActionUpdate(nActionID);
        }
        return true;
    }

    /// <summary>
    /// Drops the cooldowns that have run out and tells the listeners.
    /// </summary>
    public void UpdateCD()
    {
        List<int> ended = null;
        foreach (KeyValuePair<int, CoolDown> pair in m_CoolDowns)
        {
            if (pair.Value.fEndTime <= Time.time)
            {
                if (ended == null)
                {
                    ended = new List<int>();
                }
                ended.Add(pair.Key);
            }
        }
        if (ended == null)
        {
            return;
        }
        foreach (int cdId in ended)
        {
            int nActionID = m_CoolDowns[cdId].nActionID;
            m_CoolDowns.Remove(cdId);
            if (onActionUpdate != null)
            {
                onActionUpdate(nActionID);
            }
        }
    }

    public void CleanCD()
    {
        List<int> actions = new List<int>();
        foreach (CoolDown cd in m_CoolDowns.Values)
        {
            actions.Add(cd.nActionID);
        }
        m_CoolDowns.Clear();
        if (onActionUpdate != null)
        {
            foreach (int nActionID in actions)
            {
                onActionUpdate(nActionID);
            }
        }
    }

    /// <summary>
    /// Milliseconds left on the cooldown the action waits for; 0 when it may play.
    /// </summary>
    public int GetCDLeftMSByActID(int nActionID)
    {
        ActionBase action = FindAction(nActionID);
        CoolDown cd;
        if (action == null || !m_CoolDowns.TryGetValue(action.CooldownID, out cd))
        {
            return 0;
        }
        float left = cd.fEndTime - Time.time;
        return left > 0 ? (int)(left * 1000f) : 0;
    }

    /// <summary>
    /// The share of the cooldown still to run: 1 when it starts, 0 when it is over.
    /// </summary>
    public float GetCDRateByID(int nActionID)
    {
        ActionBase action = FindAction(nActionID);
        CoolDown cd;
        if (action == null || !m_CoolDowns.TryGetValue(action.CooldownID, out cd) || cd.fTotalTime <= 0)
        {
            return 0f;
        }
        return Mathf.Clamp01((cd.fEndTime - Time.time) / cd.fTotalTime);
    }

    public bool IsCDFinishedByActID(int nActionID)
    {
        return GetCDLeftMSByActID(nActionID) <= 0;
    }

    /// <summary>
    /// The action's cooldown in milliseconds (0 for an unknown action).
    /// </summary>
    public int GetActionCoolTime(int nActionID)
    {
        ActionBase action = FindAction(nActionID);
        return action == null ? 0 : action.CooldownTime;
    }
}
