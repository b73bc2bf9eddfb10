using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads assets from Resources/&lt;folder&gt;/&lt;name&gt; and hands them to the requester's callback with
/// its argument. A request is served at once, or with bAsync on the next frame (WWW_Num counts
/// those still waiting). Loaded assets are kept; TotalClear forgets them, except those asked for
/// with bKeep.
/// </summary>
public class ResourceManager : singleDontDestroy<ResourceManager>
{
    public delegate void RequestDelegate(Object asset, object arg);

    class Request
    {
        public string path;
        public RequestDelegate callback;
        public object arg;
    }

    private static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
    private static HashSet<string> s_Kept = new HashSet<string>();
    private List<Request> m_Waiting = new List<Request>();

    public static ResourceManager MyResMgr
    {
        get { return Instance; }
    }

    public int WWW_Num
    {
        get { return m_Waiting.Count; }
    }

    public void AddRequest(string name, string folder, RequestDelegate callback, object arg = null, bool bKeep = false, bool bAsync = false)
    {
        Request req = new Request();
        req.path = folder + "/" + name;
        req.callback = callback;
        req.arg = arg;
        if (bKeep)
            s_Kept.Add(req.path);
        if (bAsync)
            m_Waiting.Add(req);
        else
            Serve(req);
    }

    static void Serve(Request req)
    {
        Object asset;
        if (!s_Cache.TryGetValue(req.path, out asset) || asset == null)
        {
            asset = Resources.Load(req.path);
            if (asset == null)
                UTools.__LogWarning("ResourceManager: no " + req.path);
            else
                s_Cache[req.path] = asset;
        }
        if (req.callback != null)
            req.callback(asset, req.arg);
    }

    void Update()
    {
        if (m_Waiting.Count == 0)
            return;
        Request[] reqs = m_Waiting.ToArray();
        m_Waiting.Clear();
        foreach (Request req in reqs)
            Serve(req);
    }

    /// <summary>
    /// Drops the requests still waiting.
    /// </summary>
    public void Clear()
    {
        m_Waiting.Clear();
    }

    public static void TotalClear()
    {
        List<string> keys = new List<string>(s_Cache.Keys);
        foreach (string key in keys)
        {
            if (!s_Kept.Contains(key))
                s_Cache.Remove(key);
        }
        MyResMgr.Clear();
    }
}
