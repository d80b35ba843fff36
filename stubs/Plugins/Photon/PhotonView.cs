// Stand-in for PUN classic's PhotonView, Photon.MonoBehaviour, PhotonStream and PhotonMessageInfo: an RPC runs the [RPC] methods
// of the view's scripts when it is meant for the local player; the other players it may be meant for are not there in process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    // A script with a shortcut to the PhotonView of its GameObject.
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public int viewID;

    // The script whose OnPhotonSerializeView syncs this view.
    public Component observed;

    // The game's ViewSynchronization and OnSerializeTransform values.
    public Enum synchronization;
    public Enum onSerializeTransformOption;

    public int ownerId { get { return viewID / PhotonNetwork.MAX_VIEW_IDS; } }

    // A view belongs to its owner; a scene view (owner 0) to the master client.
    public bool isMine
    {
        get { return ownerId == PhotonNetwork.player.ID || (ownerId == 0 && PhotonNetwork.isMasterClient); }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient)
        {
            ExecuteRpc(methodName, parameters);
        }
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == PhotonNetwork.player)
        {
            ExecuteRpc(methodName, parameters);
        }
    }

    // Calls every [RPC] method of that name on the view's scripts whose parameters fit (a trailing PhotonMessageInfo is added).
    private void ExecuteRpc(string methodName, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        bool found = false;
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            for (Type t = script.GetType(); t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || !method.IsDefined(typeof(RPC), true))
                    {
                        continue;
                    }
                    ParameterInfo[] ps = method.GetParameters();
                    object[] args = parameters;
                    if (ps.Length == parameters.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
                    {
                        args = new List<object>(parameters) { new PhotonMessageInfo(PhotonNetwork.time) }.ToArray();
                    }
                    else if (ps.Length != parameters.Length)
                    {
                        continue;
                    }
                    found = true;
                    var routine = method.Invoke(script, args) as IEnumerator;
                    if (routine != null)
                    {
                        script.StartCoroutine(routine);
                    }
                }
            }
        }
        if (!found)
        {
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC] attribute that takes " + parameters.Length + " argument(s).");
        }
    }
}

// The values one side of a synced view writes and the other reads in the same order.
public class PhotonStream
{
    private readonly Queue<object> _values = new Queue<object>();

    public bool isWriting { get; private set; }
    public bool isReading { get { return !isWriting; } }

    public PhotonStream(bool write)
    {
        isWriting = write;
    }

    public void SendNext(object obj)
    {
        _values.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return _values.Dequeue();
    }
}

public struct PhotonMessageInfo
{
    // PhotonNetwork.time when the message was sent.
    public readonly double timestamp;

    public PhotonMessageInfo(double timestamp)
    {
        this.timestamp = timestamp;
    }
}
