/*
 * Plays sound clips through pooled MyBaseAudioSource objects created as children of this object.
 * Clips are loaded once per path and cached. Each path has up to six sources; when all of them are
 * busy, the one after the last reused index is taken over in turn. PlayClip returns the play id
 * reported by the source, and StopClip and GetAudioSourceList find sources by that id. Construct
 * creates the collections and Release clears them and sets them to null, so no play call can work
 * outside that span.
 */
namespace Dravinix {
    using UnityEngine;
    using System.Collections;
    using XLua;
    using System.Collections.Generic;

    public class AudioManager : MonoSingleton<AudioManager> {
        public const int MAX_DIS = 5000;
        
        /// <summary>
        /// This caps the number of sources per clip path in the interruptible pool.
        /// </summary>
        private const int SameFightingClipMaxCnt = 6;

        //设置音频路径关联音效对象 若路径存在则 直接使用对象
        Hashtable audioClip_ht;

        /// <summary>
        /// 可被打断的声音池控制
        /// </summary>
        // 声音池 string音频路径 MyBaseAudioSource播放对象
        private Dictionary<string, List<MyBaseAudioSource>> interruptibleAudioSourcePool;

        // 类型上次播放使用的props的id
        private Dictionary<string, int> lastPlayIndexDic;

       /// <summary>
       /// Holds one source per clip path, created on first request by GetGUIAudioSource.
       /// </summary>
       private Dictionary<string, MyBaseAudioSource> guiAudioSourcePool;

        public AudioManager()
            : base() {
        }

        protected override void Construct() {
            audioClip_ht = new Hashtable();
            interruptibleAudioSourcePool = new Dictionary<string, List<MyBaseAudioSource>>();
            lastPlayIndexDic = new Dictionary<string, int>();
            guiAudioSourcePool = new Dictionary<string, MyBaseAudioSource>();
        }

        public override void Release() {
            audioClip_ht.Clear();
            audioClip_ht = null;

            foreach (var pair in interruptibleAudioSourcePool.Values) {
                pair.Clear();
            }
            interruptibleAudioSourcePool.Clear();
            interruptibleAudioSourcePool = null;
            lastPlayIndexDic.Clear();
            lastPlayIndexDic = null;

            guiAudioSourcePool.Clear();
            guiAudioSourcePool = null;
        }

        public void BindCamera(Transform _camTrans) {
            // Parenting to the camera makes every pooled child source move with it.
            transform.parent = _camTrans;
        }

        private AudioClip GetAudioClip(string _clipPath) {
            AudioClip clip = null;
            // Whatever the loader returns is stored under the path, including null, so a path is
            // only loaded once.
            if (audioClip_ht.Contains(_clipPath)) {
                clip = (AudioClip)audioClip_ht[_clipPath];
            } else {
                clip = Loader.AudioClipLoader(_clipPath);

                audioClip_ht[_clipPath] = clip;
            }
            return clip;
        }

        /// <summary>
        /// 播放 GUI 层上的声音
        /// 每一个提示音都在单独的GameObject 上挂载单独AudioSource 播放
        /// </summary>
        /// <param name="_clipPath"></param>
        public void PlayeGUIClip(string _clipPath) {
            // The source comes from the interruptible pool shared with PlayClip, not from the GUI
            // pool. It plays at full volume at Camera.main's position.
            MyBaseAudioSource source = GetInterruptibleAudioSource(_clipPath);
            if (source != null) {
                Vector3 guiPos = Camera.main.transform.position;
                source.PlayClip(1.0f, guiPos);
            }
        }

        private MyBaseAudioSource GetGUIAudioSource(string _clipPath) {
            if (_clipPath == null) {
                return null;
            }

            MyBaseAudioSource source = null;
            // A new GameObject named after the path is created only on a cache miss, so repeated
            // calls with one path reuse a single source.
            if (!guiAudioSourcePool.TryGetValue(_clipPath, out source)) {
                GameObject go = new GameObject();
                go.name = _clipPath;
                go.transform.parent = transform;
                MyBaseAudioSource audioSource = go.AddComponent<MyBaseAudioSource>();
                AudioClip clip = GetAudioClip(_clipPath);
                audioSource.Init(_clipPath, clip);
                source = audioSource;
                guiAudioSourcePool[_clipPath] = source;
            }

            return source;
        }

        // InGame 上的UI 声音播放
        private int PlayClipInterruptible(string _clipPath, Vector3 pos, float _volume) {
            MyBaseAudioSource source = GetInterruptibleAudioSource(_clipPath);
            if (source != null) {
                return source.PlayClip(_volume, pos);
            }
            // -1 is returned when the path is null and no source can be found.
            return -1;
        }

        // 战斗的2D 声音播放
        private int PlayClipInterruptible(string _clipPath, Transform _target, float _volume) {
            MyBaseAudioSource source = GetInterruptibleAudioSource(_clipPath);
            if (source != null) {
                return source.PlayClip(_volume, _target);
            }
            return -1;
        }

        /// <summary>
        /// Prefers any idle source for the path, then creates a new one while there are fewer than
        /// six, and otherwise reuses a busy one. A null path returns null before the pool is
        /// touched.
        /// </summary>
        private MyBaseAudioSource GetInterruptibleAudioSource(string _clipPath) {
            if (_clipPath == null) {
                return null;
            }

            List<MyBaseAudioSource> sources = null;
            if (!interruptibleAudioSourcePool.TryGetValue(_clipPath, out sources)) {
                sources = new List<MyBaseAudioSource>();
                interruptibleAudioSourcePool[_clipPath] = sources;
            }

            MyBaseAudioSource source = null;
            for (int i = 0; i < sources.Count; i++) {
                if (!sources[i].IsActive) {
                    source = sources[i];
                    break;
                }
            }

            // 遍历并没有可被播放的声音，创建
            if (source == null) {
                // 不超过上限，则创建音源
                if (sources.Count < SameFightingClipMaxCnt) {
                    GameObject go = new GameObject();
                    go.name = _clipPath + "_breakable";
                    go.transform.parent = transform;
                    MyBaseAudioSource audioSource = go.AddComponent<MyBaseAudioSource>();
                    AudioClip clip = GetAudioClip(_clipPath);
                    audioSource.Init(_clipPath, clip);
                    // 前6个直接创建， 返回
                    sources.Add(audioSource);
                    source = audioSource;
                } else {
                    // 超过上限，则循环打断播放声音

                    int lastPlayIndex = 0;
                    // The out value is 0 when the path has no entry, so the first reuse after
                    // reaching the cap takes index 1. The index then keeps counting up and wraps
                    // from 5 back to 0.
                    lastPlayIndexDic.TryGetValue(_clipPath, out lastPlayIndex);
                    lastPlayIndex++;
                    if (lastPlayIndex >= sources.Count) {
                        lastPlayIndex = 0;
                    }
                    lastPlayIndexDic[_clipPath] = lastPlayIndex;
                    source = sources[lastPlayIndex];
                }
            }
            return source;
        }

        /// <summary>
        /// 战斗场景的播放接口一的实现
        /// </summary>
        /// <param name="_clipPath">Clip path.</param> 音频Unity路径
        /// <param name="_pos">Position.</param> 播放坐标ID
        /// <param name="_volume">Volume.</param> 播放声音大小 [0.0, 1.0]
        public int PlayClip(string _clipPath, Vector3 _pos, float _volume) {
            return PlayClipInterruptible(_clipPath, _pos, _volume);
        }

        /// <summary>
        /// 战斗场景的播放接口一的实现
        /// </summary>
        /// <param name="_clipPath">Clip path.</param>
        /// <param name="_target">Target.</param>
        /// <param name="_volume">Volume.</param>
        public int PlayClip(string _clipPath, Transform _target, float _volume) {
            return PlayClipInterruptible(_clipPath, _target, _volume);
        }

        /// <summary>
        /// 战斗场景的停止播放接口
        /// </summary>
        /// <param name="playID">play I.</param>
        public void StopClip(int playID) {
            // Sources are matched by PlayID across every path's list. A matching source that is
            // still active is stopped, and one that is idle is left as it is. Once a match is
            // found, the inner loop ends. Because find stays true, each later list is then left at
            // its first source that does not match.
            bool find = false;
            foreach (var pair in interruptibleAudioSourcePool.Values) {
                foreach (var audioSource in pair) {
                    if (audioSource.PlayID == playID) {
                        if (audioSource.IsActive) {
                            audioSource.Stop();
                        }
                        find = true;
                        break;
                    } else {
                        if (find) break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the interruptible pool is searched. Each source is tested with List.Contains, so
        /// the cost grows with both sizes, and an empty id list gives an empty result.
        /// </summary>
        public List<MyBaseAudioSource> GetAudioSourceList(List<int> playIDList) {
            List<MyBaseAudioSource> ret = new List<MyBaseAudioSource>();
            foreach (var pair in interruptibleAudioSourcePool.Values) {
                foreach (var audioSource in pair) {
                    if (playIDList.Contains(audioSource.PlayID)) {
                        ret.Add(audioSource);
                    }
                }
            }

            return ret;
        }
    }
}
