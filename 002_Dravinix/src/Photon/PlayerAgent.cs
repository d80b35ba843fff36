namespace Photon
{
    public class PlayerAgent : SyncAgent
    {
        protected override ISyncState StreamGet(PhotonStream stream, PhotonMessageInfo info) { return null; }
        protected override void StreamSend(PhotonStream stream) { }
        protected override void Interpolation(ISyncState lhs, ISyncState rhs, float t) { }
        protected override void Extrapolation(ISyncState last) { }
    }
}
