/*
 * Filters text against a word list read from the filter-words asset. FilterKeyWordsNode is the
 * tree node type, and SensitiveWordManager builds a tree of them through FilterKeyWords.Init. Init
 * marks itself done only when the file is non-empty, then builds the tree from the newline-split
 * lines on a Loom background thread. Filter passes text through unchanged until that tree is
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MyDebug;
using System.Threading;

//desc: sensitive word check

/// <summary>
/// Node of the keyword tree, children keyed by character
/// </summary>
public class FilterKeyWordsNode
{
    public Dictionary<char, FilterKeyWordsNode> Child = null;
    public bool IsEnd = false;
}

public class SensitiveWordManager : MonoSingleton<SensitiveWordManager>
{
    FilterKeyWordsNode _root;
    bool inited;

    public void Init()
    {
        if(!inited)
        {
            var file = MonoSingleton<FilterWordsFileAssetManager>.inst.GetFiileAsset();
            if(!string.IsNullOrEmpty(file))
            {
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

    public string Filter(string text)
    {
        // Calls made before the background build assigns the root return the original text
        // unfiltered.
        if (_root != null)
        {
            text = FilterKeyWords.Replace(_root, text);
        }
        return text;
    }

    public override void Release()
    {
        
    }
}
