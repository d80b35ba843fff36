/*
 * Caches sprites by name in a singleton and loads each one through Loader.SpriteLoader on its
 * first request. Release empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;


public class SpriteCache : MonoSingletonAC<SpriteCache>
{
    readonly Dictionary<string, Sprite> _caches = new Dictionary<string, Sprite>();

    public Sprite GetSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName)) return null;

        if (!_caches.ContainsKey(spriteName))
        {
            var sprite = Loader.SpriteLoader(spriteName);
            // A null load result is stored too, so a missing sprite is not loaded again until
            // Release.
            _caches[spriteName] = sprite;
        }
        return _caches[spriteName];
    }

    public static Sprite Get(string spriteName)
    {
        // Returns null while no instance exists.
        if (Inst != null)
        {
            return Inst.GetSprite(spriteName);
        }
        return null;
    }
    protected override void Construct()
    {

    }

    public override void Release()
    {
        _caches.Clear();
    }
}
