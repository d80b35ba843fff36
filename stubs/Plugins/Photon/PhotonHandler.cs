// Stand-in for PUN classic's PhotonHandler: the hidden object whose Update hands the in-process server's answers to the game.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
    // The ping class the game creates to measure server round trips.
    public static Type PingImplementation = typeof(PingNativeDynamic);

    public static bool AppQuits;

    private static readonly List<KeyValuePair<Action, bool>> Answers = new List<KeyValuePair<Action, bool>>();
    private static PhotonHandler _instance;

    // Queues an answer for the next frames; unless always is set it waits while PhotonNetwork.isMessageQueueRunning is off.
    internal static void Enqueue(Action answer, bool always)
    {
        Answers.Add(new KeyValuePair<Action, bool>(answer, always));
        if (_instance == null)
        {
            var go = new GameObject("PhotonMono");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<PhotonHandler>();
        }
    }

    // Answers queued while these run come a frame later, as a server round trip would.
    private void Update()
    {
        foreach (KeyValuePair<Action, bool> answer in Answers.ToArray())
        {
            if (answer.Value || PhotonNetwork.isMessageQueueRunning)
            {
                Answers.Remove(answer);
                answer.Key();
            }
        }
    }

    private void OnApplicationQuit()
    {
        AppQuits = true;
    }
}
