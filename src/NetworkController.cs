using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the "NetworController" prefab (kept across scenes): pumps Game's queues each frame, keeps
/// the server clock running and checks it now and then, sends the heartbeat and reports a link
/// that stopped answering, and updates the pets and head labels that register with it and the
/// scene's drop pick-up.
/// </summary>
public class NetworkController : singleDontDestroy<NetworkController>
{
    /// <summary>
    /// Seconds between heartbeats, and without an answer before the link counts as broken.
    /// </summary>
    public float m_HeartTime = 10f;
    public float m_TimeOut = 30f;
    /// <summary>
    /// Seconds between server clock checks.
    /// </summary>
    public float m_VerifyTime = 300f;

    public static bool bBreak = false;
    private static DateTime s_CheckTime = DateTime.Now;
    private float m_fLastHeart = 0f;

    private static List<PetAI> s_PetAis = new List<PetAI>();
    private static List<UIHeaderInfor> s_Headers = new List<UIHeaderInfor>();

    /// <summary>
    /// The server clock follows the server's time as Game hands it over.
    /// </summary>
    public override void Init()
    {
        Game.Instance.onGameEvent += LocalTimeAdjustment.Localtimeadjustment.OnGameEventHander;
    }

    public static void ResetCheckTime()
    {
        s_CheckTime = DateTime.Now;
    }

    public static void AddPetAi(PetAI pet)
    {
        if (!s_PetAis.Contains(pet))
            s_PetAis.Add(pet);
    }

    public static void RemovePetAi(PetAI pet)
    {
        s_PetAis.Remove(pet);
    }

    public static void AddHeaderInfo(UIHeaderInfor header)
    {
        if (!s_Headers.Contains(header))
            s_Headers.Add(header);
    }

    public static void RemoveHeaderInfo(UIHeaderInfor header)
    {
        s_Headers.Remove(header);
    }

    public void StartUpdatetime()
    {
        InvokeRepeating("UpdateTime", 1f, 1f);
    }

    public void CancelUpdatetime()
    {
        CancelInvoke("UpdateTime");
    }

    public void RepeatVerifyTime()
    {
        InvokeRepeating("VerifyTime", m_VerifyTime, m_VerifyTime);
    }

    public void CancelRepeattime()
    {
        CancelInvoke("VerifyTime");
    }

    void UpdateTime()
    {
        LocalTimeAdjustment.Localtimeadjustment.AddSeconds(1);
    }

    void VerifyTime()
    {
        if (Game.Instance.NetWorkOk())
        {
            NetLogic.Instance.RequestServerTime();
        }
    }

    void Update()
    {
        Game.Instance.UpdateEvent();
        CheckHeart();
    }

    /// <summary>
    /// In the game world only: a heartbeat every m_HeartTime; one unanswered for m_TimeOut (counted
    /// from the later of its sending and the last ResetCheckTime) breaks the link once.
    /// </summary>
    void CheckHeart()
    {
        Game game = Game.Instance;
        if (!game.NetWorkOk() || game.m_GameCurStatus != GameStatus.GAME_STATUS_IN_SERVER)
            return;
        if (game.bSend && game.heartbitSendtime.HasValue && !bBreak)
        {
            DateTime from = game.heartbitSendtime.Value > s_CheckTime ? game.heartbitSendtime.Value : s_CheckTime;
            if ((DateTime.Now - from).TotalSeconds > m_TimeOut)
            {
                bBreak = true;
                game.AddNewEvent(GameETypes.ClientPingTooLong);
            }
            return;
        }
        if (Time.time - m_fLastHeart >= m_HeartTime)
        {
            m_fLastHeart = Time.time;
            game.Ping();
        }
    }

    void LateUpdate()
    {
        foreach (PetAI pet in s_PetAis.ToArray())
        {
            if (pet != null)
                pet.LateUpdatePetAi();
        }
        foreach (UIHeaderInfor header in s_Headers.ToArray())
        {
            if (header != null)
                header.LateUpdateHeader();
        }
    }

    void FixedUpdate()
    {
        foreach (PetAI pet in s_PetAis.ToArray())
        {
            if (pet != null)
                pet.FixedUpdatePetAi();
        }
        if (DropFunction.instance != null)
            DropFunction.instance.FixedUpdateDropFunction();
    }
}
