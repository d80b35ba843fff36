/*
 * Base for the unit creators. Each subclass turns a UnitPos into an instantiated, configured plane
 * through CreateUnit. They share two helpers: one tags the object and adds its unit manager to the
 * enemy or friend list in GameInfo, and one attaches a configured looping flight sound.
 */
using UnityEngine;
using Dravinix;

public abstract class IUnitCreator
{
    public abstract GameObject CreateUnit(UnitPos unitPos);

    /// <summary>
    /// Sorting compares against GameInfo.inst.camp, the player's camp, at the moment of the call:
    /// any other camp is treated as an enemy.
    /// </summary>
    protected void AddToList(GameObject obj, Camps camp, UnitManager unitManager)
    {
        //添加到列表中
        if (camp != GameInfo.inst.camp)
        {
            //如果不是我阵营的则是敌机
            obj.tag = "Enemy";
            GameInfo.inst.enemyUnitMangerList.Add(unitManager);
        }
        else if (camp == GameInfo.inst.camp)
        {
            //我机阵营的加入友机列表
            obj.tag = "Friend";
            GameInfo.inst.friendUnitMangerList.Add(unitManager);
        }
    }

    protected AudioSource AddFlySound(GameObject plane)
    {
        // The sound is looping and does not play on awake; it is heard between 300 and 1000 units
        // with a custom rolloff. It is muted when sound is turned off in local settings.
        AudioSource flyAudio = plane.AddComponent<AudioSource>();
        flyAudio.maxDistance = 1000;
        flyAudio.minDistance = 300f;
        flyAudio.clip = UnitsAudioHelper.GetAudioClip("PlaneFlySound");
        flyAudio.volume = UnitsAudioHelper.GetAudioVolume("PlaneFlySound");
        flyAudio.playOnAwake = false;
        flyAudio.loop = true;
        flyAudio.rolloffMode = AudioRolloffMode.Custom;

        //声音的开关
        if (!LocalSettingManager.inst.SoundOn)
        {
            flyAudio.mute = true;
        }

        //添加声音淡入效果
        plane.AddComponent<Dravinix.AudioSourceExtend>();
        return flyAudio;
    }
}
