/*
 * Exposes an AnimationParams ScriptableObject as config. LoadConfig casts the given asset and
 * keeps it, and every property forwards to the field of the same name on that asset. No property
 * may be read before LoadConfig, since _params is still null and the access throws. Values are
 * read live, so edits to the asset after loading show through.
 */
using XLua;

using UnityEngine;

namespace Dravinix
{
    [Hotfix]
	public class AnimationCfgData : IScriptableCfgData
	{
		public AnimationCfgData() {
			
		}

		// 配置表名称
		public string ConfigFileName {
			get {
				return "AnimationParams";
			}
		}

		public void LoadConfig(UnityEngine.ScriptableObject scriptableObject) {
			// The explicit cast throws InvalidCastException if the asset is not an
			// AnimationParams.
			_params = (AnimationParams)scriptableObject;
		}

	    public float ComponentChangeTo { get { return _params.ComponentChangeTo; } }
	    /// <summary>
	    /// AnimationCurve is a class, so callers receive the asset's own curve object, and editing
	    /// its keys changes it for every reader.
	    /// </summary>
	    public AnimationCurve ComponentChangeCurve { get { return _params.ComponentChangeCurve; } }
	    public float ComponentChangeDuration { get { return _params.ComponentChangeDuration; } }
	    public float InvincibleTo { get { return _params.InvincibleTo; } }
	    public AnimationCurve InvincibleCurve { get { return _params.InvincibleCurve; } }
        /// <summary>
        /// Vector3 is a struct, so each read hands back a copy.
        /// </summary>
        public Vector3 ButtonDownScale { get { return _params.ButtonDownScale; } }
	    public float ButtonDownDuration { get { return _params.ButtonDownDuration; } }
	    public AnimationCurve ButtonDownCurve { get { return _params.ButtonDownCurve; } }
	    public float ButtonUpDuration { get { return _params.ButtonUpDuration; } }
	    public AnimationCurve ButtonUpCurve { get { return _params.ButtonUpCurve; } }
        public Vector3 ButtonDownScale_Big { get { return _params.ButtonDownScale_Big; } }
        public AnimationCurve ButtonUpCurve_Big { get { return _params.ButtonUpCurve_Big; } }
        public float ChatItemScaleDuration { get { return _params.ChatItemScaleDuration; } }
	    public AnimationCurve ChatItemScaleCurve { get { return _params.ChatItemScaleCurve; } }
	    public bool ChatItemAnimationEnable { get { return _params.ChatItemAnimationEnable; } }
	    public AnimationCurve PageAlphaTweenEase { get { return _params.PageAlphaTweenEase; } }
	    public float PageScaleTweenDelay { get { return _params.PageScaleTweenDelay; } }
	    public float PageScaleTweenDuration { get { return _params.PageScaleTweenDuration; } }
	    public AnimationCurve PageScaleTweenEase { get { return _params.PageScaleTweenEase; } }
	    public float PageAlphaTweenDelay { get { return _params.PageAlphaTweenDelay; } }
	    public float PageAlphaTweenDuration { get { return _params.PageAlphaTweenDuration; } }
	    public float PageSlideTweenDelay { get { return _params.PageSlideTweenDelay; } }
	    public float PageSlideTweenDuration { get { return _params.PageSlideTweenDuration; } }
	    public AnimationCurve PageSlideTweenEase { get { return _params.PageSlideTweenEase; } }
		public AnimationCurve LockRectEase_Scale { get { return _params.LockRectEase_Scale; } }
		public AnimationCurve LockRectEase_Fade { get { return _params.LockRectEase_Fade; } }
		public AnimationCurve LockRectEase_Move { get { return _params.LockRectEase_Move; } }
		public AnimationCurve LockRectEase_Rotate { get { return _params.LockRectEase_Rotate; } }
		/// <summary>
		/// This is null until LoadConfig runs. It is the only state this class holds.
		/// </summary>
		private AnimationParams _params;
	}
}
