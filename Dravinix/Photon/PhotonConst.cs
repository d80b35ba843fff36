namespace Photon
{
    /// <summary>
    /// Keys of the battlefield info scores, numbered as CloudMsgKey numbers them.
    /// </summary>
    public static class PhotonConst
    {
        public const byte RedCampScore = CloudMsgKey.RedScore;
        public const byte BlueCampScore = CloudMsgKey.BlueScore;
        public const byte RedCampScoreThisRound = CloudMsgKey.RedScoreThisRound;
        public const byte BlueCampScoreThisRound = CloudMsgKey.BlueScoreThisRound;
    }
}
