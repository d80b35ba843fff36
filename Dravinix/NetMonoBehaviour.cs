/*
 * Photon base behaviour that forwards Awake to an abstract MyAwake and wraps photonView.RPC sends.
 * Each send does nothing when photonView is null.
 */
using UnityEngine;

public abstract class NetMonoBehaviour : Photon.MonoBehaviour
{
    private void Awake()
    {
        MyAwake();
    }

    protected abstract void MyAwake();

    public void SendMessageToAllPeersReliably(string methodName, params object[] param)
    {
        if (photonView != null)
        {
            photonView.RPC(methodName, PhotonTargets.Others, param);
        }
    }

    public void SendMessageToPeers(PhotonPlayer target, string methodName, object param)
    {
        if (photonView != null)
        {
            // The parameter is sent as its ToString text, so the receiving RPC gets a string.
            photonView.RPC(methodName, target, param.ToString());
        }
    }

    public void SendMessageToPeers(string id, string methodName, object param)
    {
        if (photonView != null)
        {
            int temp;
            // A non-numeric id sends nothing. An id of 0 targets the master client, and any other
            // number looks up the player with that ID.
            if (int.TryParse(id, out temp))
            {
                if (temp == 0)//主机发出，其他（客户端）接收
                {
                    photonView.RPC(methodName, PhotonNetwork.masterClient, param.ToString());
                }
                else//客户端发出，其他（主机）接收
                {
                    photonView.RPC(methodName, PhotonPlayer.Find(temp), param.ToString());
                }
            }
        }
    }
}
