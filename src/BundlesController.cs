/*
 * Loads scenes either straight from the build or from per-scene asset bundles, depending on
 * m_LoadType. In Bundle mode, Start empties the bundle cache and loads two dependency bundles from
 * StreamingAssets into memory. A scene load then fetches the scene's .unity3d file from
 * SceneDataPath, loads its bundle, records the name in m_Scenes and calls Unity's level loading.
 * LoadLevel starts this as a coroutine and does not wait for it, while LoadLevelAsync is meant to
 * be yielded on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class BundlesController : singleDontDestroy<BundlesController> {

    /// <summary>
    /// Set in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static BundlesController m_Instance;
    public LoadSceneAndResourceType m_LoadType;
    /// <summary>
    /// Names of scenes whose bundle has already been loaded; key and value are the same string.
    /// </summary>
    public Dictionary<string,string> m_Scenes = new Dictionary<string,string>();
	// Use this for initialization
	void Start () {
        // Empties the download cache, so bundles cached by an earlier run are not reused.
        Caching.CleanCache();
        m_Instance = this;
        if (m_LoadType == LoadSceneAndResourceType.Bundle)
        {
            LoadUIDependencies();
            LoadResourceDependencies();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadLevel(string szName)
    {
        if (m_LoadType == LoadSceneAndResourceType.Resource)
        {
            Application.LoadLevel(szName);
        }
        else
        {
            // In Bundle mode the scene changes only after the coroutine's download completes, not
            // when this method returns.
            StartCoroutine(LoadLevels(szName));
        }    
    }

    public string SceneDataPath
    {
        get
        {
            string szName=string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                    szName = "file://" + Application.dataPath + "/BundlesScene";
                    break;
                case RuntimePlatform.Android:
                    szName = Application.streamingAssetsPath + "/BundlesScene";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    szName = "file://" + Application.streamingAssetsPath + "/BundlesScene";
                    break;
                default:
                    szName = "file://" + Application.dataPath + "/BundlesScene";
                    break;
            }
            return szName;
        }
        
    }

    public string ResourceDataPath
    {
        get
        {
            string szName = string.Empty;
            // Same platform choice as SceneDataPath, but pointing at the Bundles folder.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                    szName = "file://" + Application.dataPath + "/StreamingAssets/Bundles";
                    break;
                case RuntimePlatform.Android:
                    szName = Application.streamingAssetsPath + "/Bundles";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    szName = "file://" + Application.streamingAssetsPath + "/Bundles";
                    break;
                default:
                    szName = "file://" + Application.dataPath + "/StreamingAssets/Bundles";
                    break;
            }
            return szName;
        }

    }

    public void LoadUIDependencies()
    {
        byte[] bytes = File.ReadAllBytes(Application.streamingAssetsPath + "/BundlesUI/Dependencies.assetbundle");
        // The file is read synchronously, but CreateFromMemory returns a request that may not be
        // done yet, in which case assetBundle is not read here.
        AssetBundleCreateRequest bundle = AssetBundle.CreateFromMemory(bytes);
        if (bundle.isDone)
        {
            AssetBundle b1 = bundle.assetBundle;
        }  
    }


    public void LoadResourceDependencies()
    {
        byte[] bytes = File.ReadAllBytes(Application.streamingAssetsPath + "/BundlesResource/Dependencies.assetbundle");
        AssetBundleCreateRequest bundle = AssetBundle.CreateFromMemory(bytes);
        if (bundle.isDone)
        {
            AssetBundle b1 = bundle.assetBundle;
        }
    }

    public IEnumerator LoadLevels(string szName)
    {
        if (!m_Scenes.ContainsKey(szName))
        {
            WWW download = WWW.LoadFromCacheOrDownload(SceneDataPath + "/" + szName + ".unity3d", 1);
            yield return download;

            // On error the name is not recorded and no scene is loaded, so a later call tries the
            // download again.
            if (download.error != null)
            {
                Debug.LogError(download.error);
                yield break;
            }

            // Reading assetBundle loads the scene bundle, which lets Application.LoadLevel find
            // the scene by name.
            AssetBundle bundle = download.assetBundle;
            m_Scenes[szName] = szName;
        }
        // A name already in m_Scenes skips the download and relies on its bundle still being
        // loaded.
        Application.LoadLevel(szName);

    }

    /// <summary>
    /// Same steps as LoadLevels, but it yields until the async scene load ends, so a caller can
    /// wait on this coroutine.
    /// </summary>
    public IEnumerator LoadLevelAsync(string szName)
    {
        if (m_LoadType == LoadSceneAndResourceType.Resource)
        {
            // Awaited, so in Resource mode too the coroutine ends once the scene has loaded.
            yield return Application.LoadLevelAsync(szName);
            yield break;
        }
        if (!m_Scenes.ContainsKey(szName))
        {
            WWW download = WWW.LoadFromCacheOrDownload(SceneDataPath + "/" + szName + ".unity3d", 1);
            yield return download;

            if (download.error != null)
            {
                Debug.LogError(download.error);
                yield break;
            }

            AssetBundle bundle = download.assetBundle;
            m_Scenes[szName] = szName;
        }
        yield return Application.LoadLevelAsync(szName);

    }
}
