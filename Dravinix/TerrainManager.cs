/*
 * Loads a terrain scene additively and keeps a list pairing each TerrainNames value with a
 * GameObject, which later calls show or hide by moving it to the origin or to a far-off park
 * position and toggling its active state. CreateTerrain clears the loaded flag and starts
 * CreateTerrainSyn, which waits for the scene load, looks the name up in the cache (logging and
 * running PreLoadTerrain when it is absent), turns fog off and raises the flag again after the end
 * of a frame. Callers therefore poll IsTerrainLoaded rather than awaiting a result. The current
 * terrain for the show and hide calls comes from BeforeGameInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class TerrainManager : MonoSingleton<TerrainManager>
{
    /// <summary>
    /// Pairs a terrain name with its scene object; marked Serializable so the public list can be
    /// filled in the Unity inspector.
    /// </summary>
    [Serializable]
    public class CacheTerrain
    {
        public TerrainNames terrainName;
        public GameObject terrainObj;
    }

    /// <summary>
    /// <para>准备场景</para>
    /// </summary>
    public List<CacheTerrain> cacheTerrainList = new List<CacheTerrain>();

    /// <summary>
    /// False from CreateTerrain until its coroutine ends, and cleared again when the current
    /// terrain is hidden.
    /// </summary>
    private bool isLoaded;

    public bool IsTerrainLoaded
    {
        get { return isLoaded; }
    }

    public int smallMemorySize = 512;


    /// <summary>
    /// Hidden terrains are moved here as well as deactivated.
    /// </summary>
    private Vector3 preLoadPosition = new Vector3(100000, 100000, 100000);
    /// <summary>
    /// Only its count (two) is used in the code shown, as the upper bound in
    /// SetPreLoadTerrainCount.
    /// </summary>
    private List<TerrainNames> preLoadTerrains = new List<TerrainNames> {TerrainNames.HD, TerrainNames.XS};


    /// <summary>
    /// Returns at once; completion is signalled only through IsTerrainLoaded.
    /// </summary>
    public void CreateTerrain(TerrainNames terrainName)
    {
        isLoaded = false;
        StartCoroutine(CreateTerrainSyn(terrainName));
    }

    /// <summary>
    /// Scans the whole list without breaking, so with duplicate names the last match wins; null
    /// entries are skipped and null is returned when nothing matches.
    /// </summary>
    GameObject GetCacheTerrainObj(TerrainNames terrainName)
    {
        GameObject rtnObj = null;

        for (int i = 0; i < cacheTerrainList.Count; i++)
        {
            if (cacheTerrainList[i] != null)
            {
                if (cacheTerrainList[i].terrainName == terrainName)
                {
                    rtnObj = cacheTerrainList[i].terrainObj;
                }
            }
        }

        return rtnObj;
    }

    /// <summary>
    /// Overwrites the object on every entry with this name, and appends a new entry only when none
    /// matched.
    /// </summary>
    void SetCaheTerrainObj(TerrainNames terrainName, GameObject obj)
    {
        bool isExist = false;


        for (int i = 0; i < cacheTerrainList.Count; i++)
        {
            if (cacheTerrainList[i] != null)
            {
                if (cacheTerrainList[i].terrainName == terrainName)
                {
                    cacheTerrainList[i].terrainObj = obj;
                    isExist = true;
                }
            }
        }

        if (!isExist)
        {
            var mCacheTerrain = new CacheTerrain();
            mCacheTerrain.terrainName = terrainName;
            mCacheTerrain.terrainObj = obj;
            cacheTerrainList.Add(mCacheTerrain);
        }
    }


    private IEnumerator CreateTerrainSyn(TerrainNames terrainName)
    {
        // Additive loading keeps the objects already in the scene; the scene is found by the enum
        // member's name, so enum names must equal scene names.
        var async = Application.LoadLevelAdditiveAsync(terrainName.ToString());

        yield return async;

        GameObject terrainObj = GetCacheTerrainObj(terrainName);

        if (terrainObj == null)
        {
            MyDebug.Debug.LogRed(terrainName + "没有准备");
            // Waits for that coroutine to finish before fog is changed and the flag is set.
            yield return StartCoroutine(PreLoadTerrain(terrainName));
        }

        RenderSettings.fog = false;

        yield return new WaitForEndOfFrame();

        isLoaded = true;
    }


    public void ActiveCurrentTerrainMainPart()
    {
        // Does nothing when the current terrain has no cached object.
        ToggleTerrain(MonoSingleton<BeforeGameInfo>.inst.TerrainName, true);
    }

    public void InactiveCurrentTerrainMainPart()
    {
        ToggleTerrain(MonoSingleton<BeforeGameInfo>.inst.TerrainName, false);
        isLoaded = false;
    }


    /// <summary>
    /// Parks and deactivates each cached object that is currently active; inactive ones are left
    /// where they are.
    /// </summary>
    public void InactiveAllTerrainMainPart()
    {
        for (int i = 0; i < cacheTerrainList.Count; i++)
        {
            GameObject terrainObj = cacheTerrainList[i].terrainObj;
            if (terrainObj != null && terrainObj.activeSelf)
            {
                terrainObj.transform.localPosition = preLoadPosition;
                terrainObj.SetActive(false);
            }
        }
    }

    void ToggleTerrain(TerrainNames terrainName, bool shown)
    {
        GameObject terrainObj = GetCacheTerrainObj(terrainName);

        if (terrainObj != null)
        {
            if (shown)
            {
                // Shown terrain sits at the origin of its parent's local space.
                terrainObj.transform.localPosition = Vector3.zero;
            }
            else
            {
                terrainObj.transform.localPosition = preLoadPosition;
            }

            terrainObj.SetActive(shown);
        }
    }

    /// <summary>
    /// Each call adds 0.001 to the progress, clamps it into 0.001..1 and caps it at 0.997, then
    /// yields one frame; e.g. 0.5 becomes 0.501, while 0.9965 becomes 0.9975 and is cut to 0.997.
    /// </summary>
    public IEnumerator LoadTerrainMainPartToMemory(LoadingModel loadingModel, float relativeProgress)
    {
        var progressDegree = 0.997f;
        loadingModel.LoadingProgress =
            Mathf.Clamp(loadingModel.LoadingProgress + 0.001f, 0.001f, 1);

        if (loadingModel.LoadingProgress >= progressDegree)
        {
            loadingModel.LoadingProgress = progressDegree;
        }

        MyDebug.Debug.LogYellow("加载主地图progressValue= " + loadingModel.LoadingProgress);

        yield return null;
    }

    private IEnumerator PreLoadTerrain(TerrainNames terrainName, bool persistent = false)
    {
        yield break;
    }

    public void SetPreLoadTerrainCount(int count)
    {
        // Stored value is kept within 0..2, so 5 is saved as 2 and -1 as 0; Save writes the
        // preferences out immediately.
        PlayerPrefs.SetInt("PreLoadTerrainCount", Mathf.Clamp(count, 0, preLoadTerrains.Count));
        PlayerPrefs.Save();
    }

    public override void Release()
    {
    }
}
