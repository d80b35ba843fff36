/*
 * At Start, moves the object's local position according to the current language, using a list of
 * per-language entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalPosAdapter : MonoBehaviour
{
    [Serializable]
    public class LocalizePos
    {
        public SupportedLanguage language;
        public Vector3 offset;
    }
    public List<LocalizePos> localize;

    public bool direct = false; //true表示相对父节点的坐标偏移；false表示增量的偏移，这儿是为了做本地化而增加的脚本

	// Use this for initialization
	void Start () {
        // A null list or no matching entry leaves the position unchanged. Only the first matching
        // entry applies, once. For example, in incremental mode, (0,0,0) plus (10,-5,0) becomes
        // (10,-5,0).
        if (null != localize)
        {
            var lan = LanguageManager.inst.Language;

            for (int i = 0; i < localize.Count; ++i)
            {
                if (localize[i].language == lan)
                {
                    if(direct)
                        transform.localPosition = localize[i].offset;
                    else
                        transform.localPosition += localize[i].offset;
                    break;
                }
            }
        }
	}
}
