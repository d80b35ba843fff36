/*
 * Shows a captured image and posts it through FBHelper with a localized title and description.
 * OnBringIn reads the texture and a "flag" value from Param and the shared state from the profile.
 * It runs again on each "UserProfileUpdated" message while the component is enabled. The first
 * ClickShare encodes the texture to JPG and keeps the bytes and size for later clicks until
 * OnTapClose drops them. A successful post sends analytics and the "SharePlane" request, and the
 * first-share reward is logged once.
 */
using System;
using System.IO;
using Common;
using Dravinix;
using GA;
using UnityEngine;
using UnityEngine.UI;
using GameFramework;

namespace VelviVo
{
    public class PopPage_SharePage : AbstractPage
    {
        public RawImage RawImage;
        public bool ClickedShare;

        private readonly UIBinding.BoolProperty _privateHasSharedProperty = new UIBinding.BoolProperty();

        public bool HasShared
        {
            set => this._privateHasSharedProperty.SetValue(value);
            get => this._privateHasSharedProperty.GetValue();
        }

        private readonly UIBinding.IntProperty _privateCountProperty = new UIBinding.IntProperty();

        public int Count
        {
            set => this._privateCountProperty.SetValue(value);
            get => this._privateCountProperty.GetValue();
        }

        private readonly UIBinding.Property<string> _privateShareIconProperty = new UIBinding.Property<string>();

        public string ShareIcon
        {
            set => this._privateShareIconProperty.SetValue(value);
            get => this._privateShareIconProperty.GetValue();
        }

        private readonly UIBinding.Property<string> _privateTopTipProperty = new UIBinding.Property<string>();

        public string TopTip
        {
            set => this._privateTopTipProperty.SetValue(value);
            get => this._privateTopTipProperty.GetValue();
        }

        private readonly UIBinding.Property<string> _privateInputTextProperty = new UIBinding.Property<string>();

        public string InputText
        {
            set => this._privateInputTextProperty.SetValue(value);
            get => this._privateInputTextProperty.GetValue();
        }

        public override void OnCreate()
        {            
            ShareIcon = "Icon_FB";
            TopTip = LanguageManager.GetValue("WriteAMessage");
            // Reward amount for the first share, read from misc config with 20 as the fallback.
            Count = CfgDataCollection.GetMiscCfgData(true).Get("FirstShareRewardCount", 20);
        }

        private void OnEnable()
        {
            Messenger.AddListener("UserProfileUpdated", OnBringIn);
        }

        private void OnDisable()
        {
            Messenger.RemoveListener("UserProfileUpdated", OnBringIn);
        }

        public override void OnBringIn()
        {
            this.HasShared = ProfileMgr.GameEtcProfile.SharedPlane;
            if (Param.ContainsKey("texture")) RawImage.texture = (Texture2D) Param["texture"];
            flag = (int) Param["flag"];
        }

        public void OnTapClose()
        {
            // Dropping the texture and the cached bytes makes the next image get encoded fresh
            // instead of reusing the last JPG.
            if (Param.ContainsKey("texture")) Param.Remove("texture");
            RawImage.texture = null;
            _bytes = null;
            this.Hide();
        }

        public void ClickShare()
        {
            if (RawImage.texture != null)
            {                
                // Encoding happens once per image. Apply(false, true) then makes the texture
                // unreadable on the CPU, so the JPG must be taken before it, and later clicks must
                // reuse _bytes.
                if (_bytes == null)
                {
                    Texture2D t = (Texture2D) RawImage.texture;
                    _bytes = t.EncodeToJPG();
                    _width = t.width;
                    _height = t.height;
                    t.Apply(false, true);
                    // The name carries a timestamp to the second, so images saved in different
                    // seconds go to separate files.
                    _localImagePath = Path.Combine(Application.persistentDataPath,
                        "shareImage_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg");
                    File.WriteAllBytes(_localImagePath, _bytes);
                }
                FBHelper.PostImage(_bytes, _width, _height,
                    LanguageManager.GetValue(GameConfigExtensions.IsAdmobChannel()
                        ? "FShareTitle_MAC"
                        : "FShareTitle_ACO"), LanguageManager.GetValue("FShareDes"), (bool success, string result) =>
                    {
                        Debug.Log("Share Result : " + result);
                        if (success)
                        {
                            RequestAfterShareSucceess();
                            TipsMar.Inst.Create("PostSuccess", TipsType.Common);
                        }
                        else
                        {
                            TipsMar.Inst.Create("PostFail", TipsType.Common);
                        }
                    });

                // Set as soon as the post is started, whatever its result.
                ClickedShare = true;
            }
        }

        private int flag;
        private byte[] _bytes;
        private int _width;
        private int _height;
        private string _localImagePath;

        /// <summary>
        /// The first-share reward is logged only while HasShared is false, and HasShared is set at
        /// once so it is not logged twice. The share analytics with flag and the server request go
        /// out on every successful post.
        /// </summary>
        private void RequestAfterShareSucceess()
        {
            if (!HasShared)
            {
                HasShared = true;
                GameAnalysis.Reward_FirstSharePlane(Count);
            }

            GameAnalysis.GA_SharePlane(flag);
            Client.Request("SharePlane");
        }
    }
}
