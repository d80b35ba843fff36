namespace Photon
{
    /// <summary>
    /// How often units send their state.
    /// </summary>
    public static class PhotonSettings
    {
        /// <summary>
        /// A peer with a ping above the slow limit sends at the slow rate.
        /// </summary>
        public static int GetSendRateOnSerialize(int ping, PhotonParams photonParams)
        {
            return ping > photonParams.SlowPing ? photonParams.SlowSendRateOnSerialize : photonParams.SendRateOnSerialize;
        }
    }
}
