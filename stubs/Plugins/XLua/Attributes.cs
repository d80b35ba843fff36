// Stand-in for xLua's marker attributes (code generation, hotfix, native callbacks): read by xLua's generator and the AOT compiler, they carry nothing at run time.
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

    // Marks a method handed to Lua as a native callback of the given delegate type.
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type delegateType) { }
    }
}
