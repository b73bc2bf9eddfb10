/*
 * Keeps two maps keyed by player ID: one holds the Player objects and the other holds the area ID
 * each player was given. AddPlayer fills the maps, and RemovePlayer or Clear empties them.
 * InitAreaMgr has to run before AddPlayer for a player to be placed; a player added while no
 * AreaManager is set stays listed but unplaced until it is added again. Pets are found through
 * usePhoton's shadow players and passed to RegionManager, and GlobalTools derives the pet net ID
 * from the actor ID.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The other players of the scene: it places each on a point of the scene's AreaManager, lists
/// them for the team screens, and makes or removes their pets.
/// </summary>
public class PlayerSimulate
{
    private static PlayerSimulate s_Instance;

    /// <summary>
    /// Null until InitAreaMgr runs and null again after Clear; while it is null, no player is
    /// placed in an area or released from one.
    /// </summary>
    private AreaManager m_AreaMgr;
    private Dictionary<int, Player> m_Players = new Dictionary<int, Player>();
    /// <summary>
    /// Maps a player ID to the area ID AreaManager returned; only players that got an area (not -1)
    /// appear here.
    /// </summary>
    private Dictionary<int, int> m_PlayerArea = new Dictionary<int, int>();

    public static PlayerSimulate Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new PlayerSimulate();
        }
        return s_Instance;
    }

    public void InitAreaMgr(AreaManager mgr)
    {
        m_AreaMgr = mgr;
    }

    public void AddPlayer(Player player)
    {
        // Null and the local master player are skipped, so the maps hold only other players.
        if (player == null || player.IsMasterPlayer)
            return;
        // Indexer assignment, so a repeated ID replaces the stored Player instead of throwing.
        m_Players[player.PlayerID] = player;
        // A player that already holds an area is not placed a second time.
        if (m_AreaMgr != null && !m_PlayerArea.ContainsKey(player.PlayerID))
        {
            AreaPoint bornPoint = null;
            int areaId = m_AreaMgr.AddPlayer(player.PlayerID, ref bornPoint);
            // AreaManager returns -1 when it gives no area; the player then stays listed without
            // one.
            if (areaId != -1)
                m_PlayerArea[player.PlayerID] = areaId;
        }
    }

    public void RemovePlayer(int playerId)
    {
        int areaId;
        // An area is released only when both the manager and a recorded area exist; the ID is
        // removed from both maps either way.
        if (m_AreaMgr != null && m_PlayerArea.TryGetValue(playerId, out areaId))
        {
            m_AreaMgr.RemovePlayer(areaId, playerId);
        }
        m_PlayerArea.Remove(playerId);
        m_Players.Remove(playerId);
    }

    public void Clear()
    {
        m_Players.Clear();
        m_PlayerArea.Clear();
        // With the manager dropped, later AddPlayer calls list players without placing them until
        // InitAreaMgr runs again.
        m_AreaMgr = null;
    }

    /// <summary>
    /// Builds a new Friend for each listed player from its role data; the order follows dictionary
    /// enumeration.
    /// </summary>
    public Friend[] GetPlayerRoleList()
    {
        List<Friend> list = new List<Friend>();
        foreach (Player player in m_Players.Values)
        {
            Friend friend = new Friend();
            friend.m_nRoleID = player.myRoleData.RoleID;
            friend.m_Name = player.PlayerName;
            friend.m_nRoleType = player.RoleType;
            friend.m_nLevel = player.myRoleData.Level;
            friend.m_nSex = player.myRoleData.Sex;
            friend.m_nFightPower = player.myRoleData.mFightPower;
            friend.m_nArena = player.myRoleData.m_nArenaRank;
            friend.m_nPeerageLevel = player.myRoleData.mHeroPeerage.m_nLevel;
            friend.m_nVipLevel = player.myRoleData.mVIPLevel;
            list.Add(friend);
        }
        return list.ToArray();
    }

    /// <summary>
    /// The pet of that player's role, beside it, as usePhoton makes it when the player arrives.
    /// </summary>
    public void CreatePet(int petId, int actorId, string petName, int petLevel)
    {
        ShadowPlayer shadow;
        // Does nothing without a RegionManager, or without a shadow player with a controller for
        // this actor.
        if (RegionManager.Instance == null || !usePhoton.m_ShadowPlayerDict.TryGetValue(actorId, out shadow) || shadow.m_controller == null)
            return;
        Player player;
        // The pet class falls back to 0 when the actor is not among the listed players.
        int petClass = m_Players.TryGetValue(actorId, out player) ? player.PetClass : 0;
        short petNetId = GlobalTools.Instance.GetPetNetIDFromPlayer(actorId);
        Vector3 pos = shadow.m_controller.PetAppearPos().position;
        RegionManager.Instance.CreateOtherPet(shadow.m_controller, petId, petNetId, pos, petName, petClass, 100);
    }

    public void DestroyPet(int actorId)
    {
        if (RegionManager.Instance == null)
            return;
        // Derives the net ID the same way as CreatePet, so it targets the pet created for this
        // actor.
        RegionManager.Instance.DestroyPet(GlobalTools.Instance.GetPetNetIDFromPlayer(actorId));
    }
}
