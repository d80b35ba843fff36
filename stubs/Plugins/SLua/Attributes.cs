// Stand-in for slua's export attributes: markers read only by slua's binding generator.
using System;

// Marks a class to be exported to Lua.
public class CustomLuaClassAttribute : Attribute { }

// Marks a member to be left out of the Lua export.
public class DoNotToLuaAttribute : Attribute { }
