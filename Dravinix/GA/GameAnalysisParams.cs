/*
 * Analytics settings stored as a ScriptableObject asset: an app id and a charge-success waiting
 * time, default 5.
 */
using UnityEngine;
using GameFramework;

namespace GA
{
    [CreateAssetMenu(fileName = "GameAnalysisParams.asset", menuName = "GameAnalysisParams", order = 2100)]
    public class GameAnalysisParams : ScriptableObject
    {
        public string AppId = "YOUR_ANALYTICS_APP_ID";
        public float ChargeSuccessWaitingTime = 5f;
    }
}
