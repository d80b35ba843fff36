using DigitalRubyShared;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using LeanCloud;
using System.Security.Cryptography;
using Newtonsoft.Json;
using MiniJSON;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using System.Collections;



namespace VelviVo
{
    using Dravinix;
    using UIBinding;

    public class FightTutorialPage : AbstractPage
    {
        [Header("武器按钮的AnchorPos")]
        public Vector3 missileAnchorPos = new Vector3(-146, 90, 0);
        public Vector3 cannonAnchorPos = new Vector3(-146, -90, 0);
        private readonly UIBinding.Property<string> _privateMessageProperty;
        private readonly UIBinding.Property<string> _privateRollHintProperty;
        private readonly UIBinding.FloatProperty _privateTxtAlphaProperty;
        private readonly UIBinding.Vector3Property _privateFingerPosProperty;

        public string Message
        {
            get { return this._privateMessageProperty.GetValue(); }
            set { this._privateMessageProperty.SetValue(value, false); }
        }

        public string RollHint
        {
            get { return this._privateRollHintProperty.GetValue(); }
            set { this._privateRollHintProperty.SetValue(value, false); }
        }

        public float TxtAlpha
        {
            get { return this._privateTxtAlphaProperty.GetValue(); }
            set { this._privateTxtAlphaProperty.SetValue(value, false); }
        }

        public Vector3 FingerPos
        {
            get { return this._privateFingerPosProperty.GetValue(); }
            set { this._privateFingerPosProperty.SetValue(value, false); }
        }

        public FightTutorialPage()
        {
            this._privateMessageProperty = new UIBinding.Property<string>();
            this._privateRollHintProperty = new UIBinding.Property<string>();
            this._privateTxtAlphaProperty = new UIBinding.FloatProperty();
            this._privateFingerPosProperty = new UIBinding.Vector3Property();
        }

        public override void OnCreate()
        {
            Messenger<FightTutorialState>.AddListener("FTEnterState", OnFTEnterState);
        }

        public override void OnBringIn()
        {
            OnFTEnterState(TutorialController.CurFTState);
        }

        public override void OnDismiss()
        {
            this.StopAllCoroutines();
            base.OnDismiss();
        }

        public override void OnDestroy()
        {
            Messenger<FightTutorialState>.RemoveListener("FTEnterState", OnFTEnterState);
            base.OnDestroy();
        }

        private void OnFTEnterState(FightTutorialState _state)
        {
            string msgStr = string.Empty;
            switch (_state)
            {

                case FightTutorialState.s04_LeftTilt:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.leftTilt);
                        break;
                    }

                case FightTutorialState.s05_RightTilt:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rightTilt);
                        break;
                    }
                case FightTutorialState.s06_DialogCompleteTilt:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.tiltCompleted);
                        break;
                    }
                case FightTutorialState.s07_FireMissile:
                    {
                        FingerPos = this.GetMissleOrCannonPos(missileAnchorPos);
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.fireMissile);
                        break;
                    }
                case FightTutorialState.s08_FireCannon:
                    {
                        FingerPos = this.GetMissleOrCannonPos(cannonAnchorPos);
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.fireCannon);
                        break;
                    }

                case FightTutorialState.s09_DialogRoll:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
                        break;
                    }
                case FightTutorialState.s10_LeftRoll:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
                        RollHint = LocalizeUtils.GetTutorialHint(TutorialHint.leftRoll);
                        break;
                    }
                case FightTutorialState.s11_RightRoll:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
                        RollHint = LocalizeUtils.GetTutorialHint(TutorialHint.rightRoll);
                        break;
                    }
                case FightTutorialState.s12_DialogCompleteRoll:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rollCompleted);
                        break;
                    }
                case FightTutorialState.s13_DialogFindEnemy:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.findEnemy);
                        break;
                    }
                case FightTutorialState.s14_DialogDestroyEnemy:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.followRadar);
                        break;
                    }
                case FightTutorialState.s15_DialogCompleteDestroyEnemy:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.enemyKilled);
                        break;
                    }
                case FightTutorialState.s16_DialogCompleteFight:
                    {
                        msgStr = string.Empty;
                        break;
                    }
                case FightTutorialState.s17_DownRoll:
                    {
                        msgStr = LocalizeUtils.GetTutorialHint(TutorialHint.rollIntro);
                        RollHint = LocalizeUtils.GetTutorialHint(TutorialHint.downRoll);
                        break;
                    }
            }
            if (Message == null || Message.CompareTo(msgStr) != 0)
            {
                this.SetMessageText(msgStr);
            }
        }

        private Vector3 GetMissleOrCannonPos(Vector2 weaponAnchorPos)
        {
            Rect rect = this.transform.parent.GetComponent<RectTransform>().rect;
            float centerX = rect.size.x * 0.5f;
            float x = centerX - Mathf.Abs(weaponAnchorPos.x);
            return new Vector3(x, weaponAnchorPos.y, 0);
        }

        private void SetMessageText(string txt)
        {
            if (!Shown)
                return;
            this.StopCoroutine("UpdateMessage");
            this.StartCoroutine("UpdateMessage", txt);
        }

        private IEnumerator UpdateMessage(string txt)
        {
            float totalT = 0.2f;
            float intervalOffset = 0.05f;
            float freezeDuration = 0.5f;
            float startAlpha = TxtAlpha;
            float showDuration = TxtAlpha * totalT;

            if (showDuration <= 0)
                showDuration = 0.01f;
            else if (showDuration > 1)
                showDuration = 1;

            var t = Time.realtimeSinceStartup;
            var deltaT = 0f;

            while (Time.realtimeSinceStartup - t < showDuration)
            {
                deltaT = Time.realtimeSinceStartup - t;
                TxtAlpha = Mathf.Lerp(startAlpha, 0, deltaT / showDuration);
                yield return null;
            }

            Message = txt;
            TxtAlpha = startAlpha = 0;

            yield return new WaitForSeconds(freezeDuration);

            t = Time.realtimeSinceStartup;
            deltaT = 0;
            showDuration = intervalOffset;
            while (Time.realtimeSinceStartup - t < showDuration)
            {
                deltaT = Time.realtimeSinceStartup - t;
                TxtAlpha = Mathf.Lerp(startAlpha, 1, deltaT / showDuration);
                yield return null;
            }
            TxtAlpha = 1;
        }
    }
}
