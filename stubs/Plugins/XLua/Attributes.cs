// Stand-in for xLua's code-generation attributes: markers read only by xLua's generator, so they carry nothing at run time.
using System;

namespace XLua
{
    // Marks a type whose methods a Lua script may replace; the flag (a HotfixFlag) only steers the generator.
    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute() { }

        public HotfixAttribute(object flag) { }
    }

    // Marks a generated delegate type that carries a Lua replacement of a method.
    public class HotfixDelegateAttribute : Attribute { }

    // Marks a type that Lua may call; the flag (a GenFlag) only steers the generator.
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute() { }

        public LuaCallCSharpAttribute(object flag) { }
    }

    // Marks a delegate or interface that C# calls into Lua through.
    public class CSharpCallLuaAttribute : Attribute { }

    // Marks a type that Lua reaches by reflection.
    public class ReflectionUseAttribute : Attribute { }
}
