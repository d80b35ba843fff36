using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A language table asset of the "languages" bundle, named after its SystemLanguage.
/// </summary>
public class Language : ScriptableObject
{
    public Dictionary<string, string> Dict = new Dictionary<string, string>();
}
