/*
 * Rejoins an online battle room after the connection drops, in two rounds of timed attempts with a
 * retry prompt between them. Awake removes the component from offline games, loads both round
 * sizes and subscribes to room events. A left-room event in battle pauses time and arms the loop,
 * Update fires one attempt per interval, and a joined-room event resumes time and clears every
 * counter. Once the second round is spent, the component unsubscribes and returns to Level1.
 */
using System.Collections;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using VelviVo;
using Dravinix;

public class DisconnectProcessor : UnityEngine.MonoBehaviour
{
    ///floats for keeping the last time of the request and the reconnect interval
    float _lastReconnectTime = 0;
    /// <summary>
    /// Seconds between attempts, measured on Time.realtimeSinceStartup so the wait does not depend
    /// on the game time scale.
    /// </summary>
    private static float ReconnectInterval = 2;
    private bool _canReconnect = false;

    /// <summary>
    /// Attempt limits for the first and second rounds; Awake replaces these defaults with the
    /// values from PhotonParams.
    /// </summary>
    private int _firstReconnectTime = 3;
    private int _secondReconnectTime = 1;

    [ShowInInspector]
    public bool ReconnectFailedAndOver { get; private set; }

    [ShowInInspector]
    bool Reconnecting { get; set; }

    [ShowInInspector]
    public int MaxReconnectCount { get; private set; }

    [ShowInInspector]
    public int ReconnectCount { get; private set; }


    void Awake()
    {
        if (!GameRoomMgr.Inst.IsOnlineGame())
        {
            Destroy(this);
            return;
        }

        PhotonParams photonParams = PhotonParams.GetParams();
        _firstReconnectTime = photonParams.FirstReconnectTime;
        _secondReconnectTime = photonParams.SecondReconnectTime;

        Reset();
        PhotonPlugin.OnJoinedRoomEvent += OnJoinedRoomEvent;
        PhotonPlugin.OnLeftRoomEvent += OnLeftRoomEvent;
        PhotonPlugin.OnPhotonJoinRoomFailedEvent += OnPhotonJoinRoomFailedEvent;
    }

    IEnumerator Start()
    {
        if (GameRoomMgr.Inst.IsOnlineGame())
        {
            while (!PhotonNetwork.isMessageQueueRunning)
            {
                yield return null;
            }

            // A client that is already offline when messages resume is sent down the left-room
            // path directly.
            if (!PhotonNetwork.connected)
            {
                OnLeftRoomEvent();
            }
        }
    }

    private void OnPhotonJoinRoomFailedEvent(object[] codeAndMsg)
    {
        if (!Reconnecting)
            return;

        short errorCode = (short) codeAndMsg[0];
        // Disconnecting from the master server here means the next attempt takes the
        // ReconnectAndRejoin branch rather than ReJoinRoom.
        if (errorCode == 32746
            && PhotonNetwork.connectionStateDetailed == ClientState.ConnectedToMaster)
        {
            PhotonNetwork.Disconnect();
        }
    }

    void Reset()
    {
        Reconnecting = false;
        ReconnectCount = 0;
        MaxReconnectCount = _firstReconnectTime;
    }

    void OnLeftRoomEvent()
    {
        if (!GameRoomMgr.Inst.IsInBattle)
            return;

        TimeEx.PauseTime();
        BattleUIAgent.Inst.UpdatePingColor(true);

        // Time is paused on every left-room event in battle, but an event that arrives during a
        // running reconnect keeps the current counts.
        if (Reconnecting)
            return;

        StartRecoonect();
    }

    void StartRecoonect()
    {
        // A zero timestamp lets the next Update fire an attempt as soon as real time exceeds the
        // interval.
        _lastReconnectTime = 0;
        _canReconnect = true;
    }

    void Update()
    {
        if (_canReconnect && (Time.realtimeSinceStartup - _lastReconnectTime) > ReconnectInterval)
        {
            Reconnect();
        }
    }

    void Reconnect()
    {
        _lastReconnectTime = Time.realtimeSinceStartup;
        Debug.Log($"Begin Reconnecting");
        Reconnecting = true;

        if (GameRoomMgr.Inst.IsInBattle)
        {
            Scene scene = SceneManager.GetSceneByName("Level3");
            if (scene.isLoaded)
            {
                //本来这里不用设置的 可是不知道为什么 LoadingEnd 不调用 所以只好自己设置一下
                GameRoomMgr.Inst.LoadingScnenDisplyEnd = true;
                SceneManager.UnloadSceneAsync(scene);
            }
            // With a first round of 3, attempts run at t, t+2 and t+4; at t+6 the count meets the
            // limit and the retry prompt opens. Retry switches the limit to the second round, and
            // when that round is spent the limit equals it, so the final failure runs. If both
            // rounds are equal, the first exhaustion is already final.
            if (ReconnectCount >= MaxReconnectCount)
            {
                _canReconnect = false;
                if (MaxReconnectCount == _secondReconnectTime)
                {
                    ReconnectFailedAndOver = true;
                    PopPage_WifiBroken.ShowReconnectFailed();
                    StopReconnect();
                    StartCoroutine(LoadToLevel1());
                }
                else
                {
                    PopPage_WifiBroken.Show("ReconnectFailed", "Retry", delegate
                    {
                        ReconnectCount = 0;
                        MaxReconnectCount = _secondReconnectTime;
                        StartRecoonect();
                    });
                }
            }
            else
            {
                ReconnectCount++;
                PopPage_WifiBroken.ShowReconnect(ReconnectCount, MaxReconnectCount);

                Debug.Log("Reconnecting ... " + PhotonNetwork.connectionStateDetailed);

                PhotonPlayer player = PhotonNetwork.player;
                ExitGames.Client.Photon.Hashtable sceneInfo = new ExitGames.Client.Photon.Hashtable();
                sceneInfo.Add("CurrentScene", SceneManager.GetActiveScene().name);
                player.SetCustomProperties(sceneInfo);

                // While still connected to the master server, only the room needs rejoining by
                // name; otherwise the full reconnect-and-rejoin call is used.
                if (PhotonNetwork.connectionStateDetailed == ClientState.ConnectedToMaster)
                {
                    PhotonNetwork.ReJoinRoom(GameRoomMgr.Inst.RoomName, true);
                }
                else
                {
                    PhotonNetwork.ReconnectAndRejoin();
                }
            }
        }
        else
        {
            PopPage_WifiBroken.HideReconnect();
            StopReconnect();
            // Outside battle, reconnecting stops and OnDestroy is called directly just to
            // unsubscribe; the component itself stays alive.
            OnDestroy();
        }
    }

    void StopReconnect()
    {
        Reset();
        _canReconnect = false;
    }

    void OnJoinedRoomEvent()
    {
        if (GameRoomMgr.Inst.IsInBattle)
        {
            TimeEx.ResumeTime();
            BattleUIAgent.Inst.UpdatePingColor(false);
        }
        PopPage_WifiBroken.HideReconnect();
        // Clearing the counters restores the first-round limit, so a later drop starts again from
        // a full first round.
        StopReconnect();
    }

    void OnDestroy()
    {
        PhotonPlugin.OnJoinedRoomEvent -= OnJoinedRoomEvent;
        PhotonPlugin.OnLeftRoomEvent -= OnLeftRoomEvent;
        PhotonPlugin.OnPhotonJoinRoomFailedEvent -= OnPhotonJoinRoomFailedEvent;
        _canReconnect = false;
    }

    IEnumerator LoadToLevel1()
    {
        // Unsubscribing first keeps room events during the two-second real-time wait from
        // restarting the reconnect flow.
        OnDestroy();

        yield return Yielders.GetWaitForSecondsRealtime(2);

        BackToLevel1();
    }

    static void BackToLevel1()
    {
        PhotonPlugin.ClearLastPhotonRoom();
        PhotonNetwork.Disconnect();

        BGMController.Inst.FadeOut();
        Utils.LoadToLevel1();
    }
}
