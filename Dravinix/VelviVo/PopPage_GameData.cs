/*
 * Game-statistics popup page that, when created, picks a layout prefab from the current battle
 * mode and loads it through its PrefabLoader. Several modes share one layout. Tapping close hides
 * the page.
 */
using Dravinix;

namespace VelviVo
{
    public class PopPage_GameData : AbstractPage
    {
        public PrefabLoader PrefabLoader;
        
        public override void OnCreate()
        {
            string prefabPath = null;
            // For example, DUEL maps to GameData_Career, and PHOTON_ACT_MELEE shares
            // GameData_ActSC with PHOTON_ACT_SC.
            switch (BattleContext.GameMode)
            {
                case GameMode.SURVIVAL:
                case GameMode.LEVEL_RACE:
                case GameMode.LEVEL_RACE_X2:
                case GameMode.LABS_NAVAL_BATTLE:
                    prefabPath = "GameData_Survive";
                    break;
                case GameMode.BOSS:
                case GameMode.DUEL:
                case GameMode.CANNON_ONLY:
                case GameMode.SCUFFLE:
                    prefabPath = "GameData_Career";
                    break;
                case GameMode.PHOTON_VER_1V1:
                case GameMode.PHOTON_VER_2V2:
                case GameMode.PHOTON_VER_4V4:
                case GameMode.PHOTON_PRACTICE_1V1:
                case GameMode.PHOTON_PRACTICE_2V2:
                    prefabPath = "GameData_PvP";
                    break; 
                case GameMode.PHOTON_ACT_TSC:
                    prefabPath = "GameData_ActTSC";
                    break;
                case GameMode.PHOTON_ACT_SC:
                case GameMode.PHOTON_ACT_MELEE:
                    prefabPath = "GameData_ActSC";
                    break;
                case GameMode.PHOTON_ACT_CFB:
                    prefabPath = "GameData_ActCFB";
                    break;
                case GameMode.PHOTON_ACT_BDB:
                    prefabPath = "GameData_ActBDB";
                    break;
            }

            // A mode that is not listed leaves prefabPath null, and then nothing is loaded.
            if (prefabPath != null)
            {
                // PrefabPath is assigned before LoadPrefab so the load sees the chosen name.
                PrefabLoader.PrefabPath = prefabPath;
                PrefabLoader.LoadPrefab();
            }
        }

        /// <summary>
        /// Left empty, so bringing the page in again does not reload or change the prefab chosen in
        /// OnCreate.
        /// </summary>
        public override void OnBringIn()
        {
            
        }

        public void OnTapClose()
        {
            Hide();
        }
    }
}
