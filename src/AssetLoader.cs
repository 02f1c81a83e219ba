/*
 * Loads Resources assets by path, either all at once through the static Load or over several
 * frames through LoadAsync on a component instance. LoadAsync starts one request per path and a
 * coroutine that polls them each frame. When all are done, the coroutine builds a path-to-asset
 * dictionary, passes it to AssetsLoadedEvent and destroys the game object, so each instance serves
 * one load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetLoader : MonoBehaviour
{
	public Action<AssetLoader, Dictionary<string, UnityEngine.Object>> AssetsLoadedEvent;

	private string[] m_assetPaths;

	private List<ResourceRequest> m_loadRequests = new List<ResourceRequest>();
	
	public static Dictionary<string, UnityEngine.Object> Load(params string[] assetPaths)
	{
		Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>(assetPaths.Length);
		for(int i = 0; i < assetPaths.Length; i++)
		{
			UnityEngine.Object asset = Resources.Load(assetPaths[i]);
			assets[assetPaths[i]] = asset;
		}

		return assets;
	}

	public void LoadAsync(params string[] assetPaths)
	{
		m_assetPaths = assetPaths;
		for(int i = 0; i < assetPaths.Length; i++)
		{
			ResourceRequest request = Resources.LoadAsync(m_assetPaths[i]);
			m_loadRequests.Add(request);
		}
		StartCoroutine(CheckProgress());
	}

	IEnumerator CheckProgress()
	{
		// With no paths the loop is skipped and an empty dictionary is sent at once.
		bool isAllLoaded = m_loadRequests.Count == 0;
		while(!isAllLoaded)
		{
			foreach(ResourceRequest request in m_loadRequests)
			{
				isAllLoaded = request.isDone;
				if(!isAllLoaded)
				{
					break;
				}
			}

			if(!isAllLoaded)
			{
				yield return null;
			}
		}

		SendAssets();
		Destroy(gameObject);
	}

	private void SendAssets()
	{
		Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>(m_assetPaths.Length);
		for(int i = 0; i < m_assetPaths.Length; i++)
		{
			// Requests were added in path order, so index i pairs each path with its own request.
			assets[m_assetPaths[i]] = m_loadRequests[i].asset;
		}
		

		if(AssetsLoadedEvent != null)
		{
			AssetsLoadedEvent(this, assets);
		}
		else
		{
			Debug.LogError(string.Format("{0} just loaded {1} assets but nothing retrieved them. Make sure something is handling it.", this.gameObject, m_assetPaths.Length));
		}
	}
}
