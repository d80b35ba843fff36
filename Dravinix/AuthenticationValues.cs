    /// <summary>
    /// Container for all keys, which have special meaning for Authentication encryption.
    /// </summary>
    public static class EncryptionDataParameters
    {
        public const byte Mode = 0;
        public const byte Secret1 = 1;
        public const byte Secret2 = 2;
    }

    /// <summary>
    /// DatagramEncryption is 10, not 1, so a value of 1 is not a defined mode.
    /// </summary>
    public enum EncryptionMode
    {
        PayloadEncryption,
        DatagramEncryption = 10
    }
