/*
 * Hosts the script runtime. On config load it creates one environment and thread context and loads
 * the HotFixCode assembly with its symbols from config assets. It also resolves a set of generic
 * and array types and registers delegate binders. Callers then resolve a type with getWantType,
 * create an object with buildScriptInstance and call a method with dofunc. The last type and
 * instance are kept in fields, and later calls that omit them use those, so call order matters.
 */
using System.Collections;
using CLRSharp;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using MyDebug;
using Mono.Cecil.Pdb;
using Debug = MyDebug.Debug;

public class LSharpManager : DataMgrSingleton<LSharpManager> {
	private  CLRSharp_Environment env;
	private ThreadContext context;
	private ICLRType wantType;  //CLRType
	private object  typeinstance; // CLR 创建的对象
	protected override void LoadConfig(){
		ReloadEnv ();   
	}

	void ReloadEnv(){
		// The environment and context are created once; later reloads only rerun Init against the
		// same environment.
		if (env == null) {
			env = new CLRSharp_Environment (new LSharpLogger ());
			context = new ThreadContext (env);
		}
		Init ();
		Debug.Log ("Create ThreadContext for L#.");
	}

	public ICLRType getWantType(string typeName){
		// wantType is overwritten even when lookup fails, so an unknown name clears the remembered
		// type.
		wantType = env.GetType(typeName);
		if(wantType == null){
			Debug.LogError ("is null!!!");
			return null;
		}
		return wantType; 
	}
		
	public object buildScriptInstance(ICLRType type = null){
		ICLRType tmp = type != null ? type : wantType;
		// Calls the parameterless constructor with no target; the new object also becomes the
		// default target for later dofunc calls.
		IMethod constructor = tmp.GetMethod(".ctor", MethodParamList.constEmpty());
		typeinstance = constructor.Invoke(context,null,null);   //创建对象
		return typeinstance;
	}

	public object dofunc(string funName, lsharpFunParam[] param = null, ICLRType type = null, object instance=null){
		MethodParamList paramList = MethodParamList.constEmpty();
		object[] callParam= null;
		// With param null the method is looked up with an empty signature and invoked with null
		// arguments. Otherwise each entry's System.Type is mapped to the environment's type so
		// overloads match; for example, an int and a string entry select a method taking (int,
		// string).
		if(param != null) {
			var count = param.Length;
			ICLRType[] types = new ICLRType[count];
			callParam = new object[count];
			for(int i= 0;i<count;i++)
			{
				types[i] = env.GetType(param[i].type);
				callParam[i] = param[i].param;
			}
			paramList = MethodParamList.Make(types);
		}
		ICLRType tmp = type != null ? type : wantType;
		var method = tmp.GetMethod(funName, paramList);
		var target = instance != null ? instance : typeinstance;
		return method.Invoke (context, target, callParam);
	}
	//    获取dll二进制数据
	private byte[] ReadFileContent(string _fileName)
	{
		// Drops the last extension: HotFixCode.dll.bytes becomes HotFixCode.dll, the name passed
		// to the asset loader. A name with no dot makes Substring throw.
		int i = _fileName.LastIndexOf('.');
		string name = _fileName.Substring(0, i);
		return MonoSingleton<ConfigFileAssetManager>.inst.LoadBytes(name);
	}

	void Init()
	{
		byte[] dll = ReadFileContent("HotFixCode.dll.bytes");
		byte[] pdb = ReadFileContent("HotFixCode.dll.mdb.bytes");
		MemoryStream fs = new MemoryStream(dll);
		MemoryStream p = new MemoryStream(pdb);
		try
		{
			//load assembly
			env.LoadModule(fs, p,new PdbReaderProvider());
		}
		catch (System.Exception ex)
		{
			// A failed load is only logged; Init still goes on to resolve types and register
			// binders.
			Debug.LogError(ex.ToString());
			Debug.LogError("模块未加载完成，请检查错误");
		}
		// Each call asks the environment to resolve a host type; the returned type objects are
		// discarded.
		env.GetType (typeof(System.Collections.Generic.Dictionary<int, string>));
		env.GetType(typeof(System.Collections.Generic.Dictionary<int, object>));
		env.GetType(typeof(System.Collections.Generic.Dictionary<int, CLRSharp.CLRSharp_Instance>));
		env.GetType(typeof(System.Collections.Generic.Dictionary<int, System.Action>));
		env.GetType(typeof(System.Collections.Generic.Dictionary<float, UnityEngine.Vector2>));
		env.GetType(typeof(System.Collections.Generic.Dictionary<short, System.Action>));
		env.GetType(typeof(System.Collections.Generic.LinkedList<int>));
		env.GetType(typeof(int[,]));
		env.GetType(typeof(System.Collections.Generic.List<int>[]));
		env.GetType(typeof(System.Collections.Generic.List<System.Collections.Generic.List<int>>));
		env.GetType(typeof(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<int>>>));
		env.GetType(typeof(System.Collections.Generic.IEnumerable<int>));
		env.GetType (typeof(System.Action));
		// Registers a bind tool per delegate type: Func<int,int,int> gets the
		// Delegate_BindTool_Ret form, the Action types the plain form.
		Delegate_Binder.RegBind(typeof(System.Action<int>), new Delegate_BindTool<int>());
		Delegate_Binder.RegBind(typeof(System.Action<int,int>), new Delegate_BindTool<int,int>());
		Delegate_Binder.RegBind(typeof(System.Action<int,int,int>), new Delegate_BindTool<int,int,int>());
		Delegate_Binder.RegBind(typeof(System.Func<int,int,int>), new Delegate_BindTool_Ret<int,int,int>());
		Delegate_Binder.RegBind(typeof(System.Action<int, string>), new Delegate_BindTool<int, string>()); 
		Delegate_Binder.RegBind(typeof(System.Action<string>), new Delegate_BindTool<string>()); 
	}



	/// <summary>
	/// Describes one dofunc argument: type selects the parameter type for method lookup, and param
	/// is the value passed.
	/// </summary>
	public struct lsharpFunParam
	{
		public System.Type type;
		public object param;
	}
}
