/*
 * Holds the state of the current online room and drives the move from room to battle.
 * LoadBattlefield reads the mode, terrain, player count and times from the room data. A coroutine
 * then waits for CanLoadBattlefield, calls StartGame and loads the Level3 loading scene with
 * Level4 as its next level. Scene callbacks take over from there: loading the terrain scene
 * resumes the Photon message queue, and unloading Level3 marks the battlefield as finished
 * loading. CloseGame, Reset and Rematch end or restart this cycle; the instance outlives scene
 * changes, and Release removes its scene handlers.
 */
using Photon;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Dravinix;

namespace Photon
{
    public class GameRoomMgr : MonoSingletonAC<GameRoomMgr>
    {
        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public bool GameClosed;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public GameMode GameMode;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public bool GameStarted;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public int MaxGameTime;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public int OvertimeTime;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public int MaxPlayers;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public TerrainName TerrainName;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public string RoomName;

        private Dictionary<byte, object> _gameProperties;

        /// <summary>
        /// Holds one properties dictionary per actor; the array's length sets MaxPlayers.
        /// </summary>
        public Dictionary<byte, object>[] ActorsProperties { get; private set; }

        [ShowInInspector("", AttributeColor.LimeGreen, false)]
        public bool FinishLoadBattlefield { get; private set; }

        /// <summary>
        /// Gates the loading coroutine: while this is false, StartLoadBattlefield keeps waiting and
        /// the battle scene is not loaded. Reset sets it back to true.
        /// </summary>
        public bool CanLoadBattlefield = true;

        [InspectorReadOnly(InspectorDiplayMode.RoleSelection)]
        public bool LoadingSceneUnloaded;

        public Dictionary<string, bool> PlayerLoadingStates;

        /// <summary>
        /// UnloadLoadingScene waits for this to be true before it unloads Level3.
        /// </summary>
        public bool LoadingScnenDisplyEnd = true;

        public int GameCount;

        public bool IsOnlineGame()
        {
            return GameModeHelper.IsOnlineMode(GameMode);
        }

        [ShowInInspector("", AttributeColor.LimeGreen, false)]
        public Camp MyCamp { get; private set; }

        [ShowInInspector("", AttributeColor.LimeGreen, false)]
        public bool IsInBattle
        {
            get
            {
                // True from StartGame until the first CloseGame or ManualClose.
                return this.GameStarted && !this.GameClosed;
            }
        }

        [ShowInInspector("", AttributeColor.LimeGreen, false)]
        public bool IsOfflineMode
        {
            get
            {
                return PhotonNetwork.offlineMode;
            }
        }

        public void UpdateLoadingState(Dictionary<string, bool> loadingStates)
        {
            this.PlayerLoadingStates = loadingStates;
        }

        /// <summary>
        /// Runs once when the singleton is built. It keeps the object alive across scene loads,
        /// clears the state through Reset, and subscribes to the scene events that Release later
        /// unsubscribes.
        /// </summary>
        protected override void Construct()
        {
            DontDestroyOnLoad(this.gameObject);
            this.name = "GameRoomMgr";
            this.Reset();
            SceneManager.sceneLoaded += this.OnSceneLoaded;
            SceneManager.sceneUnloaded += this.OnSceneUnloaded;
        }

        public IEnumerator StartLoadBattlefield(IDictionary<byte, object> dict)
        {
            yield return new WaitUntil(() => this.CanLoadBattlefield);
        }

        /// <summary>
        /// Takes the battle of the room: data[0] each actor's properties, data[1] the group's (mode,
        /// terrain, game time ...), as PhotonHelper.OfflineMode and the battle room pack them, and
        /// loads the battle scene through the loading scene once the battlefield may load.
        /// </summary>
        public void LoadBattlefield(IDictionary<byte, object> data)
        {
            this.ActorsProperties = (Dictionary<byte, object>[])data[0];
            this._gameProperties = (Dictionary<byte, object>)data[1];
            // Convert.ToInt32 and Convert.ToByte accept any numeric type the value arrives as. A
            // missing mode or terrain key throws from the dictionary indexer, unlike the two
            // optional time keys below.
            this.GameMode = (GameMode)System.Convert.ToInt32(this._gameProperties[GroupPropertiesKey.GameMode]);
            this.TerrainName = (TerrainName)System.Convert.ToByte(this._gameProperties[GroupPropertiesKey.Terrain]);
            this.MaxPlayers = this.ActorsProperties.Length;
            // Both times fall back to 0 when their key is absent; a stored 300 becomes 300000.
            object time;
            // The group's game times are in seconds, the battlefield's clock in milliseconds.
            this.MaxGameTime = this._gameProperties.TryGetValue(GroupPropertiesKey.GameTime, out time) ? System.Convert.ToInt32(time) * 1000 : 0;
            this.OvertimeTime = this._gameProperties.TryGetValue(GroupPropertiesKey.GameOverTime, out time) ? System.Convert.ToInt32(time) * 1000 : 0;
            this.RoomName = PhotonNetwork.room.name;
            // These flags are cleared before the coroutine starts, so that only the Level3 unload
            // handler sets them true again, not a value left over from an earlier battle.
            this.LoadingSceneUnloaded = false;
            this.FinishLoadBattlefield = false;
            StartCoroutine(this.LoadBattlefield_Coroutine(data));
        }

        private IEnumerator LoadBattlefield_Coroutine(IDictionary<byte, object> data)
        {
            // Waits on the gate. StartGame then runs before the scene load, so BattleContext
            // already holds the mode and terrain when Level3 is loaded.
            yield return StartCoroutine(this.StartLoadBattlefield(data));
            this.StartGame();
            Level3.NextLevel = "Level4";
            SceneManager.LoadScene("Level3");
        }

        public void StartGame()
        {
            this.GameStarted = true;
            this.GameClosed = false;
            BattleContext.GameMode = this.GameMode;
            BattleContext.TerrainName = this.TerrainName;
        }

        public IEnumerator CloseGame(string content, bool isEarlyExit)
        {
            // The flag is set before anything else, so a second call, or a call after ManualClose,
            // does nothing.
            if (!this.GameClosed)
            {
                this.GameClosed = true;

                if (MonoSingleton<BattlefieldMgr>.Exist())
                    MonoSingleton<BattlefieldMgr>.Inst.CloseBattlefield();

                // The battle is finished only after the loading scene has gone, so
                // FinishBattle_Online never runs while Level3 is still loaded.
                yield return StartCoroutine(this.UnloadLoadingScene());

                if (MonoSingleton<BattleManager>.Exist())
                    MonoSingleton<BattleManager>.Inst.FinishBattle_Online(content, isEarlyExit);
            }
        }

        public void ManualClose()
        {
            this.GameClosed = true;
        }

        public void Reset()
        {
            // Stops any pending load or close coroutine first, so a load that is waiting on
            // CanLoadBattlefield never goes on to start the game.
            this.StopAllCoroutines();
            this.GameStarted = false;
            this.GameClosed = false;
            this.CanLoadBattlefield = true;
            this.RoomName = string.Empty;
            this.NeedReloadTerrainScene = false;
            UnitActorNrMgr.Reset();
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode)
        {
            // An additively loaded scene becomes the active scene, so newly created objects go
            // into it.
            if (loadingMode == LoadSceneMode.Additive)
            {
                SceneManager.SetActiveScene(scene);
            }
            // Only the scene named after TerrainName resumes the message queue and raises event 6;
            // the loading scene and other scenes do neither.
            if (scene.name == this.TerrainName.ToString())
            {
                PhotonNetwork.isMessageQueueRunning = true;
                PhotonClient.RaiseEvent(6, true, true, null);
            }
        }

        private void OnSceneUnloaded(Scene scene)
        {
            // Only the unload of Level3 while a BattlefieldMgr exists counts as the end of
            // loading.
            if (MonoSingleton<BattlefieldMgr>.Exist() && scene.name == "Level3")
            {
                StartCoroutine(this.OnSceneUnloaded_Coroutine(scene));
            }
        }

        private IEnumerator OnSceneUnloaded_Coroutine(Scene scene)
        {
            this.LoadingSceneUnloaded = true;

            PhotonClient.RaiseEvent(2, (byte)1, true, null);

            // When the server sent no game time, the battlefield clock is zeroed as well.
            if (MonoSingleton<BattlefieldMgr>.Inst.GameTimeFromServer == 0)
                MonoSingleton<BattlefieldMgr>.Inst.GameTime = 0;

            yield return Resources.UnloadUnusedAssets();
            // Set last, after unused assets are freed, so that FinishLoadBattlefield reports that
            // the loading work is fully done.
            this.FinishLoadBattlefield = true;
        }

        public void OnJoinedBattlefield()
        {
            // The camp of the player's own agent, which the scoreboards put on the left.
            this.MyCamp = MonoSingleton<BattlefieldMgr>.Inst.Player.Camp;
            // If Level3 was already unloaded, there is nothing left to remove.
            if (this.LoadingSceneUnloaded)
                return;

            StartCoroutine(this.UnloadLoadingScene());
        }

        private IEnumerator UnloadLoadingScene()
        {
            Debug.Log("UnloadLoadingScene");
        
            var loadingScene = SceneManager.GetSceneByName("Level3");
            if (loadingScene.isLoaded)
            {
                // If Level3 is loaded, waits frame by frame until its display has ended, then one
                // more end of frame, before the asynchronous unload. If Level3 is not loaded, the
                // coroutine finishes at once.
                while (!this.LoadingScnenDisplyEnd)
                    yield return null;
                yield return Yielders.EndOfFrame;
                yield return SceneManager.UnloadSceneAsync(loadingScene);
            }
            yield break;
        }

        public override void Release()
        {
            SceneManager.sceneLoaded -= this.OnSceneLoaded;
            SceneManager.sceneUnloaded -= this.OnSceneUnloaded;
        }

        public bool NeedReloadTerrainScene { get; private set; }

        /// <summary>
        /// Works like Reset, but marks the terrain scene for reloading and leaves RoomName and
        /// CanLoadBattlefield unchanged.
        /// </summary>
        public void Rematch()
        {
            this.StopAllCoroutines();
            this.GameStarted = false;
            this.GameClosed = false;
            this.NeedReloadTerrainScene = true;
            UnitActorNrMgr.Reset();
        }
    }
}
