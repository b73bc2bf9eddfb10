namespace Lite.Operations
{
    /// <summary>
    /// Keys 241 to 255 are Photon's reserved parameter codes; game keys sit below them and must not
    /// reuse these numbers.
    /// </summary>
    public enum ParameterKey : byte
    {
        /// <summary>(255) Unique identifier for a game.</summary>
        GameId = 255,
        /// <summary>(254) Nr of this peer as number within the current game</summary>
        /// <remarks>required for clients/peers to send events, e.g. OpEvent</remarks>
        ActorNr = 254,
        /// <summary>(253) TargetActorNr.</summary>
        /// <remarks>See: Tutorial: Intense Care: PhotoView</remarks>
        TargetActorNr = 253,
        /// <summary>(252)</summary>
        Actors = 252,
        /// <summary>(251) Game properties are in this event parameter or operation reponse parameter (also change notification).</summary>
        Properties = 251,
        /// <summary>(250) an int method parameter</summary>
        Broadcast = 250,
        /// <summary>(249)</summary>
        ActorProperties = 249,
        /// <summary>(248)</summary>
        GameProperties = 248,
        /// <summary>(247)</summary>
        Cache = 247,
        /// <summary>(246) Defines the target receiving group of the OpRaiseEvent calls as byte.</summary>
        /// <remarks>Client -> Server: C->S.</remarks>
        ReceiverGroup = 246,
        /// <summary>(245)</summary>
        Data = 245,
        /// <summary>(244)</summary>
        Code = 244,
        /// <summary>(243)</summary>
        Flush = 243,
        /// <summary>(241) game attribute parameter</summary>
        DeleteCacheOnLeave = 241,
        /// <summary>
        /// Game keys count down from 229; 224 is skipped before GuildCode 223.
        /// </summary>
        RoleID = 229, //角色ID
        AccountID = 228, //AccountID
        SceneNum = 227, //SceneNum
        HardLevel = 226, //副本难度
        RoomList = 225,
        GuildCode = 223, //公会操作Code
    }
}
