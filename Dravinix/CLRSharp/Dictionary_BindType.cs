/*
 * Lets a script object stand in where native code expects IDisposable or non-generic IEnumerable.
 * Each ICrossBind reports the interface it serves through Type, and CreateBind wraps a
 * CLRSharp_Instance in a private adapter class. On every call the adapter resolves the matching
 * script method by the interface's full name plus the member name, and invokes it on the thread's
 * active context.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CLRSharp 
{
	public class CrossBind_IDisposable : ICrossBind
	{
		public CrossBind_IDisposable ()
		{
		}

		public Type Type {
			get
			{
				return typeof(IDisposable);
			}
		}

		public object CreateBind(CLRSharp_Instance inst)
		{
			return new Base_IDisposable (inst);
		}

		class Base_IDisposable : IDisposable 
		{
			CLRSharp_Instance inst;
			public Base_IDisposable(CLRSharp_Instance inst)
			{
				this.inst = inst;
			}


			public void Dispose ()
			{
				var domain = ThreadContext.activeContext;
				ICLRType type = domain.environment.GetType(typeof(System.IDisposable));
				// The name has the form an explicit interface implementation gets, such as
				// System.IDisposable.Dispose, looked up with an empty parameter list.
				IMethod m = inst.type.GetMethod(type.FullName + ".Dispose", MethodParamList.constEmpty());
				var res = (m.Invoke(domain, inst, null));
			}
		}

	}
	public class CrossBind_IEnumerable : ICrossBind
	{
		public CrossBind_IEnumerable ()
		{
		}

		public Type Type {
			get
			{
				return typeof(System.Collections.IEnumerable);
			}
		}

		public object CreateBind(CLRSharp_Instance inst)
		{
			return new Base_IEnumerable (inst);
		}

		class Base_IEnumerable : System.Collections.IEnumerable 
		{
			CLRSharp_Instance inst;
			public Base_IEnumerable(CLRSharp_Instance inst)
			{
				this.inst = inst;
			}
				
			public System.Collections.IEnumerator GetEnumerator ()
			{
				var domain = ThreadContext.activeContext;
				ICLRType type = domain.environment.GetType(typeof(System.Collections.IEnumerable));
				IMethod m = inst.type.GetMethod(type.FullName + ".GetEnumerator", MethodParamList.constEmpty());
				var res = (m.Invoke(domain, inst, null));
				// The as cast yields null when the script method returns something that is not an
				// IEnumerator.
				return res as System.Collections.IEnumerator;
			}
		}

	}
}
