/*
 * Gates automatic Chartboost ads: AutoPop shows one only when PopAdVisible is set, ADShow is
 * nonzero and the player level reaches AutoPopADLevel, returning ShowAd's result.
 */
using UnityEngine;



using UnityEngine.UI;



public class PopAd : MonoSingleton<PopAd> {



    public PopAd() { }



    public bool PopAdVisible { private get; set; }



    void Awake() {

        ChartboostAd.inst.Init();

    }



    public bool AutoPop() {

        if (PopAdVisible) {

            if (UserProfile.inst.ADShow == 0 || UserProfile.inst.Level < DataMgrSingleton<GameEtcCfgMgr>.Inst.AutoPopADLevel) {

                return false;

            }

            return ChartboostAd.inst.ShowAd();

        }

        return false;

    }



    public override void Release() {

        

    }

}
