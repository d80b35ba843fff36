using System;

namespace Host
{
    // Placeholder until stubs/GameServer lands.
    public sealed class Servers : IDisposable
    {
        public static Servers Start(string assets, string player) { return new Servers(); }
        public void Dispose() { }
    }
}
