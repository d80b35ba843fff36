// Stand-in for Photon's ping classes (PhotonPing, PingNativeDynamic): the server named is never contacted, so a ping finishes at once without success.
using System;

namespace ExitGames.Client.Photon
{
    public abstract class PhotonPing : IDisposable
    {
        public bool Successful { get; protected set; }

        public virtual bool StartPing(string ip)
        {
            Successful = false;
            return false;
        }

        public virtual bool Done()
        {
            return true;
        }

        public virtual void Dispose() { }
    }

    public class PingNativeDynamic : PhotonPing { }
}
