/*
 * Loading screen for GameSceneManager.sNextScene. Start clears resources and picks a tip. It then
 * either waits on a request for a local scene file or goes straight to Go_Scene. Go_Scene queues
 * monster preloads, disables UIManager and starts the level load with activation held back,
 * downloading the scene bundle first in bundle mode. Update moves the bar and releases activation
 * once loading is ready and ResourceManager has no pending WWW requests. After the load is done it
 * calls PrepareEnter once.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SceneLoadFrame : MonoBehaviour
{
	public UISlider progress;
	AsyncOperation m_async = null;
	
	private float m_PreLoadRate = 0;
	
	// 已进入状态
	bool IsEnter;
	
	bool m_IsPreEnter;

	//加载解说
	public TextMesh m_TextMesh;

	void Update()
	{
		// The bar shows 98% of the load progress and only ever moves forward.
		float fCurRate = (m_async == null ? 0 : m_async.progress * 0.98f) ;
		
		if(progress.sliderValue < fCurRate)
		{
			progress.sliderValue = fCurRate;
		}
		
		//预加载完成和ResouceMananger加载后才可以激活场景
		if(m_async != null && m_async.progress > 0.89999f && ResourceManager.MyResMgr.WWW_Num <= 0 && !IsEnter)
		{
			UICamera.s_Draging = false;
			GameSceneManager.s_LoadScene = false;

			UICamera.s_Draging = false;
			
			System.GC.Collect();
			m_async.allowSceneActivation = true;
			IsEnter = true;
			m_IsPreEnter = true;
		}
		
		//预加载完成并不代表场景已经加载完，需要等场景加载完成才可以
		if(m_async != null && m_async.isDone && m_IsPreEnter) 
		{
			m_IsPreEnter = false;
			PrepareEnter();
		}
	}
	
	//预加载监测完成后调用,具体加载动态
	void PrepareEnter()
	{
		// 在Enter之前先Load动态
		SwitchScenceController.instance.PrepareEnter();
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, so a configured value of 6 picks tips 1 to
	/// 5.
	/// </summary>
	void NewText()
	{
		Random.seed = (int)Time.time;
		int i = (int)GameDefine.dic[17].Num[0];
		int num = Random.Range(1,i);
		m_TextMesh.text = Localization.instance.Get("SwitchSceneTip" + num.ToString());
	}
	
	void OnDestroy()
	{
		// Clears the loading flag even if this screen is destroyed before entering.
		GameSceneManager.s_LoadScene = false;
	}
	
	void OnMonsterPreLoaded(Object asset, object arg)
	{}
	
	//预加载
	void PreLoad()
	{
		// Only ids that have a prefab config are queued. The load callback does nothing.
		foreach(int item in SceneMonsterPreLoadConfig.dic[GameSceneManager.sNextScene].m_Ids)
		{
			if(MonsterPrefabConfig.dic.ContainsKey(item))
			{
				string name = MonsterPrefabConfig.dic[item].m_Name;
				ResourceManager.MyResMgr.AddRequest(name, "Monster", OnMonsterPreLoaded, item, false,true);
			}
		}
	}
	
	void Go_Scene()
	{
		//预加载指定场景怪物
		if (SceneMonsterPreLoadConfig.dic.ContainsKey(GameSceneManager.sNextScene) &&
		    SceneMonsterPreLoadConfig.dic[GameSceneManager.sNextScene].m_Ids != null)
		{
			PreLoad();
		}
			
		UIManager.Instance.Enable = false;
			
		StartCoroutine(LoadLevelAsync(GameSceneManager.sNextScene));
	}
	
	IEnumerator LoadLevelAsync(string szName)
	{
        if(BundlesController.m_Instance.m_LoadType == LoadSceneAndResourceType.Bundle
           && !BundlesController.m_Instance.m_Scenes.ContainsKey(szName))
        {
            string dataPath = BundlesController.m_Instance.SceneDataPath;
            // On a download error the download is started again, because the screen can only
            // enter the scene once m_async is set.
            WWW download = WWW.LoadFromCacheOrDownload(dataPath + "/" + szName + ".unity3d", 1);
            while (!download.isDone) 
            {
                yield return null;
            }

            if (download.error != null)
            {
                Debug.LogError(download.error);
                download.Dispose();
                StartCoroutine(LoadLevelAsync(szName));
                yield break;
            }
            AssetBundle bundle = download.assetBundle;

			// Records the scene so that later loads of it skip the download.
			BundlesController.m_Instance.m_Scenes[szName] = szName;
        }    

		m_async = Application.LoadLevelAsync(szName);
		// The scene stays unactivated until Update sets this to true.
		m_async.allowSceneActivation = false;
	}
	
	IEnumerator LoadAysScene()
	{ 
		// Waits for the request on the local scene file to finish before continuing with Go_Scene.
		WWW www = new  WWW(Application.persistentDataPath + "/" + GameSceneManager.sNextScene + ".unity");
		yield return www;
		Go_Scene();
	}
	
	void Start()
	{
		m_IsPreEnter = false;
		IsEnter = false;
		
		//进入场景前卸载无用包(UI 动态)
		ResourceManager.TotalClear();
		
		m_async = null;
		progress.sliderValue = 0;

		NewText();
		
		m_PreLoadRate = 0;

		FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/" + GameSceneManager.sNextScene + ".unity");
		if(fileInfo.Exists)
		{
			StartCoroutine(LoadAysScene());
		}
		else
		{
			Go_Scene();
		}

	}
}
