// Stand-in for the L# (CLRSharp) script runtime: no script module is ever loaded, so only plain .NET types are found and called (by reflection).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Cecil.Cil;

namespace CLRSharp
{
    public interface ICLRSharp_Logger
    {
        void Log(string str);
        void Log_Warning(string str);
        void Log_Error(string str);
    }

    public interface ICLRType
    {
        string FullName { get; }
        IMethod GetMethod(string funcname, MethodParamList types);
    }

    public interface IMethod
    {
        object Invoke(ThreadContext context, object _this, object[] _params);
    }

    // Binds a script instance to a .NET interface.
    public interface ICrossBind
    {
        Type Type { get; }
        object CreateBind(CLRSharp_Instance inst);
    }

    // An object made by a script type.
    public class CLRSharp_Instance
    {
        public ICLRType type;
    }

    // A value-type result handed back by a script.
    public class VBox
    {
        private readonly object _value;

        public VBox(object value)
        {
            _value = value;
        }

        public float ToFloat() { return Convert.ToSingle(_value); }

        public bool ToBool() { return Convert.ToBoolean(_value); }

        public int ToInt() { return Convert.ToInt32(_value); }
    }

    public class MethodParamList : List<ICLRType>
    {
        public static MethodParamList constEmpty()
        {
            return new MethodParamList();
        }

        public static MethodParamList Make(params ICLRType[] types)
        {
            var list = new MethodParamList();
            list.AddRange(types);
            return list;
        }
    }

    public class CLRSharp_Environment
    {
        private readonly ICLRSharp_Logger _logger;

        public CLRSharp_Environment(ICLRSharp_Logger logger)
        {
            _logger = logger;
        }

        // Script modules are not interpreted here; the module is left unloaded.
        public void LoadModule(Stream dllStream, Stream pdbStream, ISymbolReaderProvider debugInfoLoader)
        {
            _logger.Log_Warning("L# script modules are not loaded");
        }

        // Finds a .NET type by name; null when there is none (script types included).
        public ICLRType GetType(string fullname)
        {
            Type type = Type.GetType(fullname);
            return type == null ? null : new SystemType(type);
        }

        public ICLRType GetType(Type type)
        {
            return new SystemType(type);
        }

        private class SystemType : ICLRType
        {
            private readonly Type _type;

            public SystemType(Type type)
            {
                _type = type;
            }

            public string FullName { get { return _type.FullName; } }

            public IMethod GetMethod(string funcname, MethodParamList types)
            {
                Type[] paramTypes = types.ConvertAll(t => ((SystemType)t)._type).ToArray();
                if (funcname == ".ctor")
                {
                    ConstructorInfo ctor = _type.GetConstructor(paramTypes);
                    return ctor == null ? null : new SystemMethod(ctor);
                }
                MethodInfo method = _type.GetMethod(funcname, paramTypes);
                return method == null ? null : new SystemMethod(method);
            }
        }

        private class SystemMethod : IMethod
        {
            private readonly MethodBase _method;

            public SystemMethod(MethodBase method)
            {
                _method = method;
            }

            public object Invoke(ThreadContext context, object _this, object[] _params)
            {
                var ctor = _method as ConstructorInfo;
                return ctor != null ? ctor.Invoke(_params) : _method.Invoke(_this, _params);
            }
        }
    }

    // The interpreter state of one thread; the last one made is the active one.
    public class ThreadContext
    {
        [ThreadStatic]
        public static ThreadContext activeContext;

        public CLRSharp_Environment environment { get; private set; }

        public ThreadContext(CLRSharp_Environment env)
        {
            environment = env;
            activeContext = this;
        }
    }

    // Marker of the tools that turn a script method into a .NET delegate of one signature.
    public interface IDelegate_BindTool { }

    public class Delegate_BindTool<T1> : IDelegate_BindTool { }

    public class Delegate_BindTool<T1, T2> : IDelegate_BindTool { }

    public class Delegate_BindTool<T1, T2, T3> : IDelegate_BindTool { }

    public class Delegate_BindTool_Ret<T1, T2, TRet> : IDelegate_BindTool { }

    public static class Delegate_Binder
    {
        // No script delegate is ever made, so the binding tool is not kept.
        public static void RegBind(Type deleType, IDelegate_BindTool bindTool) { }
    }
}
