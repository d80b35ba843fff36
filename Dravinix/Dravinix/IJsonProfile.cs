/*
 * Profiles that round-trip through one JSON string, read by LoadProfile and produced by
 * GetJsonContent.
 */
using System;

namespace Dravinix
{
    public interface IJsonProfile
    {
        void LoadProfile(String json);
        String GetJsonContent();
    }
}
