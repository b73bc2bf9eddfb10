using System.Collections.Generic;
using LitJson;

/// <summary>
/// The Facebook side of the North American publisher SDK, created lazily through
/// MyNorthernAmericaFacebookManager: the login state as the SDK reports it, the friends and the
/// app requests the SDK's callbacks (SelvaNexSample) hand over, and the callbacks of the invite
/// frame.
/// </summary>
public class NorthernAmericaFacebookManager
{
    private static NorthernAmericaFacebookManager mInstance;
    public static NorthernAmericaFacebookManager MyNorthernAmericaFacebookManager
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new NorthernAmericaFacebookManager();
            }
            return mInstance;
        }
    }

    public delegate void voidDelgate();
    public voidDelgate OnRefreshFBFrameUI;
    public voidDelgate OnRefreshFBFriendsListUI;

    public List<JsonData> friendList = new List<JsonData>();
    List<JsonData> m_Requests = new List<JsonData>();

    public bool IsFBLogined
    {
        get { return SelvaNexManager.KNIsFacebookLogined(); }
    }

    /// <summary>
    /// The SDK's friend list, wrapped as {"friends":[...]}.
    /// </summary>
    public static void ParseFaceBookFriendsListJson(string json)
    {
        MyNorthernAmericaFacebookManager.friendList = Items(JsonMapper.ToObject(json), "friends");
    }

    /// <summary>
    /// The app requests (gifts and invites) sent to the player: {"data":[...]} or a bare list.
    /// </summary>
    public static void ParseFaceBookRequests(JsonData data)
    {
        MyNorthernAmericaFacebookManager.m_Requests = data != null && data.IsArray ? Items(data, null) : Items(data, "data");
    }

    static List<JsonData> Items(JsonData data, string key)
    {
        List<JsonData> list = new List<JsonData>();
        if (data == null)
        {
            return list;
        }
        JsonData items = key == null ? data : (data.IsObject && ((IDictionary<string, JsonData>)data).ContainsKey(key) ? data[key] : null);
        if (items != null && items.IsArray)
        {
            for (int i = 0; i < items.Count; i++)
            {
                list.Add(items[i]);
            }
        }
        return list;
    }
}
