using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resources loaded once and kept: LoadResource reads a path through the cache, and the Init
/// coroutines fill it ahead of a scene with the prefab folders that scene uses.
/// </summary>
public class ResourcePool : MonoSingleton<ResourcePool>
{
    const string AIPlaneFolder = "Prefabs/AIFighterPrefabs";
    const string OtherFolder = "Prefabs/OhterPrefabs";
    const string ExplosionFolder = "Prefabs/ExplosionPrefabs";
    const string PlayerPlaneFolder = "Prefabs/PlayerPlanePrefabs";
    const string MissileFolder = "Prefabs/MissilePrefabs";
    const string BossAnimationFolder = "Animations/Boss";

    readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

    AnimationClip[] _bossAnimations;

    /// <summary>
    /// The clips a boss plane picks its animation from.
    /// </summary>
    public AnimationClip[] BossAnimations
    {
        get
        {
            if (_bossAnimations == null)
            {
                _bossAnimations = Resources.LoadAll<AnimationClip>(BossAnimationFolder);
            }
            return _bossAnimations;
        }
    }

    /// <summary>
    /// Null when there is no resource at path.
    /// </summary>
    public Object LoadResource(string path)
    {
        Object resource;
        if (!_cache.TryGetValue(path, out resource) || resource == null)
        {
            resource = Resources.Load(path);
            _cache[path] = resource;
        }
        return resource;
    }

    public IEnumerator InitMenuPlayerPlaneResource() { return Preload(PlayerPlaneFolder); }
    public IEnumerator InitInGamePayerPlaneResource() { return Preload(PlayerPlaneFolder); }
    public IEnumerator InitMenuMissileResource() { return Preload(MissileFolder); }
    public IEnumerator InitInGameMissileResource() { return Preload(MissileFolder); }
    public IEnumerator InitOtherResourceInHangar() { return Preload(OtherFolder); }
    public IEnumerator InitAIPlaneResource() { return Preload(AIPlaneFolder); }

    public IEnumerator InitOtherResourceInBattlefield()
    {
        yield return Preload(OtherFolder);
        yield return Preload(ExplosionFolder);
    }

    // Loads every resource of the folder into the cache, one a frame.
    IEnumerator Preload(string folder)
    {
        foreach (var resource in Resources.LoadAll(folder))
        {
            _cache[folder + "/" + resource.name] = resource;
            yield return null;
        }
    }
}
