/*
 * Cleans up names against a word list from the leader-names asset. Init reads the asset once, and
 * the keyword tree is built from its newline-split lines on a separate thread started through
 * Loom. FilterName returns the name unchanged until that tree has been assigned, then returns
 * FilterKeyWords.Replace's result.
 */
using UnityEngine;
using System;
using MyDebug;
using System.Threading;

//desc: sensitive word check

public class NameManager : MonoSingleton<NameManager>
{
    FilterKeyWordsNode _root;
    bool inited;

    public void Init()
    {
        if (!inited)
        {
            var file = MonoSingleton<LeaderNamesFileAssetManager>.inst.GetFiileAsset();
            if (!string.IsNullOrEmpty(file))
            {
                // The flag is set only for a non-empty file, so a call made before the asset is
                // available can be repeated later.
                inited = true;
                Loom.StartSingleThread(InitFilterWords, file, System.Threading.ThreadPriority.Normal, true);
            }
        }
    }

    void InitFilterWords(object words)
    {
        var str = words as string;
        string[] wordses = str.Split('\n');
        _root = FilterKeyWords.Init(wordses);
    }

    public string FilterName(string name)
    {
       
        if (_root != null)
        {
            return FilterKeyWords.Replace(_root, name);
        }
        else
        {
            return name;
        }
    }

    public override void Release()
    {
        
    }


}
