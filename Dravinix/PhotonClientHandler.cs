/*
 * Persistent singleton that batches send requests: Dispatch only counts calls. Each LateUpdate, if
 * SendEventImmediately is set and calls are pending, it resets the count and flushes Photon's
 * outgoing commands.
 */
using UnityEngine;

public class PhotonClientHandler : MonoSingletonAC<PhotonClientHandler>
{
    protected override void Construct()
    {
        gameObject.name = "PhotonClientHandler";
        DontDestroyOnLoad(gameObject);
    }

    private int _dispatchCount;

    public void Dispatch()
    {
        _dispatchCount++;
    }

    public bool SendEventImmediately;

    private void LateUpdate()
    {
        if (SendEventImmediately && _dispatchCount > 0)
        {
            _dispatchCount = 0;
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    public override void Release()
    {
    }
}
