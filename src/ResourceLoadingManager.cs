/*
 * Drives startup loading as a static state machine that advances one step each time Update is
 * called. Init moves to INIT, and component setup moves on to REQ. There the config archive is
 * fetched, from the server or from a local copy whose stored date and length still match. PREPARE
 * then reads one zip entry per call and hands each entry's text to callbacks registered by name.
 * CHECK compares versions and goes either to LOGIN, which loads the login scene and parks in
 * NOTHING, or to NEW, where OnExceptionGUI shows the update dialog. Progress is reported at 0.1
 * after setup, 0.1 to 0.5 while downloading, 0.5 to 0.92 while unpacking, and 0.92 to 0.97 while
 * patching.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

public class ResourceLoadingManager
{

    /// <summary>
    ///  资源加载界面
    /// </summary>
    static public STATUS s_Status = STATUS.NONE;

    /// <summary>
    /// 工程版本校验
    /// </summary>
    static public Nullable<DateTime> InTime = null;

    static public string s_NetFailTip;
    static public string s_NewVersionTip;
    static public string s_buttonTip;
    static public Texture m_Texture;
    static public Texture m_Texturefg;
    static public Texture m_buttonbg;
    static public Font m_customFont;

    static public string url = "http://203.0.113.98:8793/";
    static public int nTimeOut;

    /// <summary>
    /// 资源管理回调缓冲
    /// </summary>
    static public List<ResCallBack> s_Buff = new List<ResCallBack>();
    static private List<string> Temp = new List<string>();

    /// <summary>
    /// Receives the overall loading fraction, a value between 0.1 and 0.97 in the calls shown.
    /// </summary>
    static public ProgressDelegate OnProgress;

    static public WWW s_CurWWW;
    static private MemoryStream s_Ms;
    static private ZipInputStream s_Zip;
    /// <summary>
    /// Sum of the compressed sizes of the entries read so far, compared with the archive length to
    /// compute unpacking progress.
    /// </summary>
    static public long s_CurSize = 0;
    static int maxVersionCheck = 100;
    static int PatchNum = 0;

    /// <summary>
    /// Set by Req_Config when the server copy differs from the local one, telling WaitRes to save
    /// the archive after its last entry.
    /// </summary>
    static bool s_WriteFile = false;
    public static string Url
    {
        get
        {
            return url;
        }
    }

    /// <summary>
    /// Entries are matched by file name without folder or extension, and every registration with a
    /// matching name is invoked. Registrations added after an entry has been read do not receive
    /// it.
    /// </summary>
    static public void RequestCallBack(string name, CallBackDelegate onResourceLoaded)
    {
        ResCallBack cb = new ResCallBack();
        cb.name = name;
        cb.onConfigLoaded = onResourceLoaded;
        s_Buff.Add(cb);
    }

    static public void Init()
    {
        EnterStatus(ResourceLoadingManager.STATUS.INIT);
    }

    static public void InitComponent()
    {
        Game.Instance.Init();
        GameConfig.Instance.Start();
        UIManager.Instance.LittleInit();
        CommonUIManager.Instance.LoadNormal();
        UIManager.Instance.Enable = true;
        UIManager.Instance.Black = false;
        CommonUIManager.Instance.Init();

        Localization.instance.Init();
        GameSceneManager.instance.Init();
        PrefabManager.Init();

        LoginInfo.Instance.Init();
        PatchInfo.Instance.Init();
        
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_RESOURCE_LOADING_FRAME, null);
        // Moving to REQ here means the next Update goes on to Req_Config instead of running this
        // setup again.
        EnterStatus(STATUS.REQ);
        if (OnProgress != null)
        {
            OnProgress(0.1f);
        }
    }

    //进入相应帧
    static void EnterStatus(STATUS status)
    {
        s_Status = status;
    }

    // 新版本确认
    static private void OnNewVersionOk(object[] args)
    {
        // 删除目录
        try
        {
            // Removes everything under persistentDataPath, including any saved Config.data and
            // patch files. Failures are ignored so that the download page still opens.
            DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);
            if (di.Exists)
            {
                di.Delete(true);
            }
        }
        catch (Exception)
        {
        }
        // 更新程序
        string szVersionUrl = string.Empty;
        // The key suffix depends on ClientType. For a ClientType outside 0 to 4, szVersionUrl
        // stays empty.
        if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA_ANDROID)
        {
            switch (Game.Instance.ClientType)
            {
                case 0:
                    szVersionUrl = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString()+ "_GG");
                    break;
                case 1:
                case 2:
                    szVersionUrl = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_KT");
                    break;
                case 3:
                    szVersionUrl = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_NV");
                    break;
                case 4:
                    szVersionUrl = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString() + "_TS");
                    break;
            }
        }
        else
        {
            szVersionUrl = LoginInfo.Instance.Get("NewVersionUrl_" + Game.Instance.m_Publish.ToString());
        }
        
        Application.OpenURL(szVersionUrl);
        Application.Quit();
    }

    // 获取资源信息
    static void WaitRes()
    {
        // Reads at most one entry per call, so unpacking is spread over frames. The first call
        // wraps the downloaded bytes in a zip stream that later calls continue from.
        string szName = string.Empty;
        try
        {
            if (null == s_Zip)
            {
                s_Ms = new MemoryStream(s_CurWWW.bytes);
                s_Zip = new ZipInputStream(s_Ms);
            }
            ZipEntry entry = s_Zip.GetNextEntry();
            if (null != entry)
            {

                if (entry.IsFile)
                {
                    byte[] data = new byte[entry.Size];
                    int nRead = 0;
                    // Read may return fewer bytes than requested, so this loops until the buffer
                    // is full or the stream returns nothing.
                    while (nRead < data.Length)
                    {
                        int n = s_Zip.Read(data, nRead, data.Length - nRead);
                        if (n <= 0)
                        {
                            break;
                        }
                        nRead += n;
                    }
                    string txt = System.Text.Encoding.UTF8.GetString(data);
                    szName = entry.Name;
                    OnCallBack(szName, txt);
                    s_CurSize += entry.CompressedSize;

                    if (OnProgress != null)
                    {
                        // For example, with a 1000-byte archive and 500 compressed bytes consumed,
                        // progress is 0.5 + 0.42 * 0.5 = 0.71.
                        OnProgress(0.5f + 0.42f * s_CurSize / s_CurWWW.bytes.Length);
                    }
                }
            }
            else
            {
                // 判断是否可以写入
                if (s_WriteFile)
                {
                    // The whole downloaded archive is saved, together with the server date and
                    // length that Req_Config compares on the next start.
                    FileInfo file = new FileInfo(Application.persistentDataPath + "/Config.data");
                    FileStream f = null;
                    try
                    {
                        f = file.OpenWrite();
                        f.Write(s_CurWWW.bytes, 0, s_CurWWW.bytes.Length);
                        f.Close();
                        PlayerPrefs.SetString("ConfigDataTime", s_LastDate);
                        PlayerPrefs.SetString("ConfigDataLength", s_LastContentLength);
                    }
                    catch (Exception)
                    {
                        // On a failed write, the partial file is deleted and the stored date and
                        // length are cleared, so the next start downloads again.
                        if (null != f)
                        {
                            f.Close();
                        }
                        if (file.Exists)
                        {
                            file.Delete();
                        }
                        PlayerPrefs.SetString("ConfigDataTime", string.Empty);
                        PlayerPrefs.SetString("ConfigDataLength", string.Empty);
                    }
                }
                // Clearing the streams and the WWW lets a later pass through REQ start a fresh
                // download.
                s_Zip.Close();
                s_Ms.Close();
                s_Zip = null;
                s_Ms = null;
                s_CurWWW = null;
                // 进入验证帧
                EnterStatus(STATUS.CHECK);
            }
        }
        catch (Exception)
        {
            // Any failure while unpacking leads to the new-version dialog rather than the
            // exception alert.
            EnterStatus(STATUS.NEW);
        }
    }

    static private void OnCallBack(string szName, string text)
    {
        // Folder and extension are stripped before matching, so "cfg/Item.txt" is delivered to
        // callbacks registered as "Item".
        szName = Path.GetFileNameWithoutExtension(szName);
        foreach (ResCallBack loaded in s_Buff)
        {
            if (loaded.name == szName)
            {
                if (null != loaded.onConfigLoaded)
                {
                    loaded.onConfigLoaded(szName, text);
                }
            }
        }
    }

    static private void EnterLogin()
    {
        SKBonjour.StartCrashHander(LoginInfo.Instance.Get("ClientMessage"));
        PushManager.myPushMgr.InitPushService();
        // 界面保持
        EnterStatus(STATUS.NOTHING);
        switch (Game.Instance.m_Publish)
        {
            case PUBLISH_VERSION.SELTENOR_IOS:
            case PUBLISH_VERSION.SELTENOR_KORA:
            case PUBLISH_VERSION.SELTENOR_KORA_ANDROID:
                {
                    // For these two publish versions, a TabJoy value of "1" means no scene is
                    // loaded here.
                    if (Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_IOS ||
                        Game.Instance.m_Publish == PUBLISH_VERSION.SELTENOR_KORA)
                    {
                        string TabJoy = LoginInfo.Instance.Get("TabJoy");
                        if (TabJoy != "1")
                        {
							GameSceneManager.LoadScene("RealLogin",false);  
                        }
                    }
                    else
                    {	
						GameSceneManager.LoadScene("RealLogin",false);                        
					}
                    break;
                }
            case PUBLISH_VERSION.ALI:
                GameSceneManager.LoadScene("AliScene", false);
                break;
            default:
				GameSceneManager.LoadScene("RealLogin",false);
                break;
        }
    }

    static public bool IsSceneCaching(string szName) { return true; }
    static public void Runtime_Req_Frag()
    {

    }

    static public void Runtime_Update()
    {

    }

    /// <summary>
    /// 等待更新文件
    /// </summary>
    static public void WaitPatch()
    {
        // Handles at most one file per call. With an empty list, progress jumps to 0.97 and
        // loading moves to LOGIN.
        if (PatchInfo.Instance.Files.Keys.Count <= 0)
        {
            if (OnProgress != null)
            {
                OnProgress(0.97f);
            }
            EnterStatus(STATUS.LOGIN);
            return;
        }
        foreach (KeyValuePair<string, PatchInfo.FileInfo> v in PatchInfo.Instance.Files)
        {
            string szName = v.Key;
            string szFolder = v.Value.szFolder;
            string szExt = v.Value.szExt;
            string path = Application.persistentDataPath + "/" + szName + "." + szExt;
            string Sourceurl = url + szFolder + "/" + szName + "." + szExt;
            long StartPos = 0;
            FileStream fs;
            // An existing file is treated as a partial download: writing continues at its end, and
            // the request below asks only for bytes from that offset.
            if (File.Exists(path))
            {
                fs = File.OpenWrite(path);
                //获取文件已经下载长度  
                StartPos = fs.Length;
                //文件指针  
                fs.Seek(StartPos, SeekOrigin.Current);
            }
            else
            {
                //文件流  
                fs = new FileStream(path, FileMode.Create);
                StartPos = 0;
            }
            try
            {
                //初始化请求结果  
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Sourceurl);
                //当文件大于0  
                if (StartPos > 0)
                {
                    //设置待获取文件范围  
                    request.AddRange((int)StartPos);
                }
                //初始化流  
                Stream ns = null;
                try
                {
                    //获取请求结果  
                    ns = request.GetResponse().GetResponseStream();
                }
                catch (Exception)
                {
                    // Leaves the loop with the entry still listed, so it is tried again on the
                    // next call.
                    break;
                }
                //创建缓冲对象  
                byte[] nbytes = new byte[512];
                int nReadSize = 0;
                //读取网络流  
                nReadSize = ns.Read(nbytes, 0, 512);
                //当读取结果大于0  
                while (nReadSize > 0)
                {
                    //写入本地文件  
                    fs.Write(nbytes, 0, nReadSize);
                    //回读网络流  
                    nReadSize = ns.Read(nbytes, 0, 512);
                }
                fs.Close();
                ns.Close();
                request.Abort();
                // The loop breaks right after this removal, so the dictionary is not enumerated
                // further after it changes.
                PatchInfo.Instance.Files.Remove(v.Key);
            }
            catch (IOException)
            {
                fs.Close();
            }
            break;
        }
        int count = PatchInfo.Instance.Files.Keys.Count;
        // Progress is 0.92 plus 0.05 times the fraction of files done. For example, 10 files with
        // 4 left gives 0.92 + 0.05 * 6 / 10 = 0.95.
        float progress = 0.92f + 0.05f * (PatchNum - count) / PatchNum;
        if (OnProgress != null)
        {
            OnProgress(progress);
        }
    }

    //开始先去加载配置文件
    static private void Req_Config()
    {
        // Called every frame while in REQ. The HEAD check and the WWW creation happen only while
        // s_CurWWW is null, and later calls just poll the download.
        string szPath = url + "Config.data";

        if (null == s_CurWWW)
        {
            try
            {
                HttpWebRequest httpRQ = (HttpWebRequest)WebRequest.Create(szPath);

                httpRQ.Method = "HEAD";
                HttpWebResponse httpReponse = (HttpWebResponse)httpRQ.GetResponse();
                DateTime date = httpReponse.LastModified;
                s_LastDate = date.ToString();
                string szCurDate = PlayerPrefs.GetString("ConfigDataTime", string.Empty);
                string szCurContentLength = PlayerPrefs.GetString("ConfigDataLength", string.Empty);
                FileInfo file = new FileInfo(Application.persistentDataPath + "/Config.data");
                s_LastContentLength = httpReponse.ContentLength.ToString();
                // The local copy is used only when the Last-Modified date, the content length and
                // the file itself all match. The Windows editor needs three slashes in its file
                // URL.
                if (s_LastDate == szCurDate && file.Exists && s_LastContentLength == szCurContentLength)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        szPath = "file:///" + Application.persistentDataPath + "/Config.data";
                    }
                    else
                    {
                        szPath = "file://" + Application.persistentDataPath + "/Config.data";
                    }
                }
                else
                {
                    // Otherwise the Unity cache and the stale file are removed, and the flag tells
                    // WaitRes to save the new archive.
                    Caching.CleanCache();
                    if (file.Exists)
                    {
                        file.Delete();
                    }
                    s_WriteFile = true;
                }
                httpReponse.Close();
                httpRQ.Abort();
            }
            catch (Exception)
            {
                // Network failures are rethrown with the configured tip text, which Update catches
                // and shows in the alert.
                throw new Exception(ResourceLoadingManager.s_NetFailTip);
            }
            
            s_CurWWW = new WWW(szPath);
        }
        // Maps download progress onto 0.1 to 0.5, so a half-finished download reports 0.3.
        float progress = 0.1f + 0.4f * s_CurWWW.progress;
        if (s_CurWWW.isDone)
        {
            if (s_CurWWW.error == null)
            {
                EnterStatus(STATUS.PREPARE);
            }
            else
            {
                throw new Exception(ResourceLoadingManager.s_NetFailTip);
            }
        }
        if (OnProgress != null)
        {
            OnProgress(progress);
        }
    }

    static private string s_LastDate;
    static private string s_LastContentLength;
    static void Check()
    {
        Debug.Log("Game.instance.ClientType============================" + Game.Instance.ClientType);
        // Convert.ToInt32 throws on a non-numeric value, which Update turns into the EXCEPTION
        // state.
        FileVersionSystem.instanse.CurVersion = Convert.ToInt32(LoginInfo.Instance.Get("Verison"));

        if (!FileVersionSystem.instanse.IsMatch)
        {
            EnterStatus(STATUS.NEW);
        }
        else
        {
            EnterStatus(STATUS.LOGIN);
        }
    }

    /// <summary>
    /// Meant to be called once per frame. NONE, PATCH, NEW, EXCEPTION and NOTHING have no case, so
    /// Update does nothing in those states. Any exception from a step sets EXCEPTION, which stops
    /// further steps, and shows an alert.
    /// </summary>
    static public void Update()
    {
        try
        {
            switch (s_Status)
            {
                case STATUS.INIT:
                    InitComponent();
                    break;
                case STATUS.REQ:
                    Req_Config();
                    break;
                case STATUS.PREPARE:
                    WaitRes();
                    break;
                case STATUS.LOGIN:
                    EnterLogin();
                    break;
                case STATUS.CHECK:
                    Check();
                    break;
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            s_Excetption = e.Message;
            EnterStatus(STATUS.EXCEPTION);
            SKBonjour.ShowAlert("Excetpion", s_Excetption, "ok", "cancel", "OnQuit", "OnQuit", "main");
        }
    }

    static float s_DialogWidth = 300f;
    static float s_DialogHeight = 200f;
    static Vector2 s_scrollPosition = Vector2.zero;
    static int win_bg_width=660;
    static int win_bg_height=221;
    static int win_fg_width = 500;
    static int win_fg_height = 100;
       public delegate void VOIDDELEGATE();
    static public VOIDDELEGATE onWWWFinish;
    /// <summary>
    /// Draws the 660 by 221 background, then a 500 by 100 text panel inset at (80, 40). The button
    /// area is 100 by 40 at x = 660/2 - 50 = 280 and y = 200 - 40 = 160 inside the window.
    /// </summary>
    static void doNewVersionWindow(int windowId)
    {
        GUILayout.BeginVertical();

        GUI.DrawTexture(new Rect(0f, 0f, win_bg_width, win_bg_height), m_Texture, ScaleMode.StretchToFill, true, 0);

        GUILayout.BeginArea(new Rect(80, 40, win_fg_width, win_fg_height));

        GUI.DrawTexture(new Rect(0f, 0f, win_fg_width, win_fg_height), m_Texturefg, ScaleMode.StretchToFill, true, 0);
        GUIStyle textstyle = new GUIStyle();
        textstyle.normal.textColor = Color.white;
        textstyle.fontSize = 22;
        GUI.skin.textArea.font = m_customFont;

        GUI.TextArea(new Rect(117f, 30f, 300, 50f), s_NewVersionTip, win_fg_width, textstyle);

        GUILayout.EndArea();
        GUILayout.BeginArea(new Rect(win_bg_width / 2 - 50, s_DialogHeight - 40, 100, 40));

        GUI.DrawTexture(new Rect(0f, 0f, 100f, 40f), m_buttonbg, ScaleMode.StretchToFill, true, 0);
        GUIStyle buttonstyle = new GUIStyle();
        buttonstyle.fontSize = 18;
        buttonstyle.normal.textColor = Color.white;
        GUI.skin.button.font = m_customFont;
        if (GUI.Button(new Rect(30f, 10f, 50f, 30f), s_buttonTip, buttonstyle))
        {
            OnNewVersionOk(null);
        }
        GUILayout.EndArea();
        GUILayout.EndVertical();
    }

    // 显示页
    static public void OnExceptionGUI()
    {
        float size_width = Screen.width / 3f;
        float size_height = Screen.height / 3f;
        // Only the NEW state draws anything. On a 1280 by 720 screen, the window is placed at x =
        // 640 - 330 = 310 and y = 360 - 110.5 + 30 = 279.5.
        if (s_Status == STATUS.NEW)
        {
            float absx = Screen.width / 2f;
            float absy = Screen.height / 2f;
            float Size_Width = absx - win_bg_width / 2f;
            float Size_Height = absy - win_bg_height / 2f;
            Rect dialog = new Rect(Size_Width, Size_Height + 30, win_bg_width, win_bg_height);
            GUILayout.Window(1, dialog, doNewVersionWindow, string.Empty, GUIStyle.none);
        }
    }

    static private void OnExceptionOk(object[] args)
    {
        Application.Quit();
    }

    /// <summary>
    /// 重新加载资源管理器
    /// </summary>
    static public void ReSetResourceLoading()
    {
        // Clears the size counter and the download, then returns to INIT so the next Update runs
        // component setup and the config fetch again.
        s_CurSize = 0;
		s_CurWWW=null;
		GameConfig.isInit=false;
		Init();
        BundlesController.m_Instance.LoadLevel("LoginGUI");
    }

    /// <summary>
    /// Update dispatches only INIT, REQ, PREPARE, CHECK and LOGIN. NEW is handled by
    /// OnExceptionGUI.
    /// </summary>
    public enum STATUS
    {
        NONE,
        INIT,
        REQ,
        PREPARE,
        CHECK,
        PATCH,
        LOGIN,
        NEW,
        EXCEPTION,
        NOTHING
    }

    public delegate void ProgressDelegate(float progress);
    public delegate void CallBackDelegate(string name, string text);

    static string s_Excetption;

    public static string s_CurSceneName;

    /// <summary>
    /// Pairs a config name, without folder or extension, with the callback that receives that
    /// entry's text.
    /// </summary>
    public class ResCallBack
    {
        public string name;
        public CallBackDelegate onConfigLoaded;
    }

    public class WebStates
    {
        public string m_Name;
        public System.Net.WebRequest httpRq;
    }
}
