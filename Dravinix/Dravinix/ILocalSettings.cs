/*
 * Device-local settings: music, sound, picture and frame-rate quality, control instructions,
 * on-screen key layouts, and privacy-policy consent.
 */
using System;
using UnityEngine;

namespace Dravinix
{
    public interface ILocalSettings
    {
        void Reload();
        void ClearKeyCaches();

        Boolean MusicOn { get; set; }
        Boolean SoundOn { get; set; }
        Int32 PictrueQuality { get; set; }
        Int32 FPSQuality { get; set; }
        Int32 InstructionSetting { get; set; }
        /// <summary>
        /// Each control button's layout is stored as a string, and SetKeyPosition also takes its
        /// vector as a string.
        /// </summary>
        String DFM { get; set; }
        string Bomb { get; set; }
        string GravitySpeedUp { get; set; }
        string GravitySpeedDown { get; set; }
        string Joystick { get; set; }
        string Cannon { get; set; }
        string MissileGr { get; set; }
        string Missile { get; set; }
        string JoystickSpeedUp { get; set; }
        string JoystickSpeedDown { get; set; }

        void SetIsGravity(Boolean pIsGravity);
        void SetKeyPosition(string name, string vct);
        /// <summary>
        /// Returns position and scale through ref arguments; isReset defaults to false.
        /// </summary>
        void GetSingleKeyPosition(string name, ref Vector3 pos, ref float scl, bool isReset = false);
        System.Collections.Generic.List<int> GetInstructionList();

        /// <summary>
        /// 是否同意隐私政策
        /// </summary>
        Boolean AgreePolicy { get; set; }
    }
}
