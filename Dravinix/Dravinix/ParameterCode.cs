namespace Dravinix
{
    /// <summary>
    /// Keys of a battle event's parameters under the names the unit code gives them; each is the
    /// CloudMsgKey of the same meaning, AttackType the first key past CloudMsgKey's range.
    /// </summary>
    public enum ParameterCode : byte
    {
        HashCode = CloudMsgKey.HashCode,
        Position = CloudMsgKey.Position,
        Rotation = CloudMsgKey.Rotation,
        Damage = CloudMsgKey.Damage,
        HitType = CloudMsgKey.DamageSource,
        AttackType = 225,
        SendTime = CloudMsgKey.ClientTime,
        ServerTimestamp = CloudMsgKey.ServerTimestamp,
        DieCount = CloudMsgKey.DieCount,
        UniqIndex = CloudMsgKey.UniqueIndex,
        Important = CloudMsgKey.NeedResponse,
        FireId = CloudMsgKey.FireId,
        CannonFireDuration = CloudMsgKey.CannonLeftTime,
        IsFiring = CloudMsgKey.IsCannonPressed,
    }
}
