namespace ExitGames.Client.Photon.Lite
{
    /// <summary>
    /// Photon Lite's join and leave events, then the game's. An event Health raises to the other players
    /// has the code of the case of GlobalTools.DoPhotonEvent that handles it there; the others take
    /// codes still free in the Constants event set (70 to 72).
    /// </summary>
    public enum EventCode : byte
    {
        Join = 255,
        Leave = 254,
        ReoderCopy = 70,
        StartGame = 71,
        FRIENDDIE = Constants.EV_HERO_DIE,
        REQUEST_MONSTERDIE = Constants.EV_MONSTER_DIE,
        EVENT_RESULT = Constants.EV_MULTICOPY_SUCCESS,
        ATTACK_MASTERCOPYMONSTERPLAYER = Constants.EV_MONSTER_HP,
        ATTACK_MASTERPALYER = 72
    }
}
