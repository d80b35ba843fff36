using System;
using System.Reflection;
using UnityEngine;
namespace UIBinding
{
	public static class UIBindingHelper
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Returns the item at index, first adding new items until the collection is long enough.
		/// </summary>
		public static T GetItem<T> (int index, Collection<T> collection) where T : ItemContext, new()
		{
			while (collection.Count <= index) {
				collection.Add (new T ());
			}
			return collection.GetItem (index);
		}
		/// <summary>
		/// Follows a path of member names joined by dots, e.g. "Model.Title". The last name is read
		/// first as its backing property (_privateTitleProperty or TitleProperty), then as the
		/// member itself (a collection, a property or a value), then as a method without
		/// parameters, returned as an Action. Null when a name is not found.
		/// </summary>
		public static object Resolve (object source, string path)
		{
			if (string.IsNullOrEmpty (path)) {
				return null;
			}
			string[] names = path.Split ('.');
			for (int i = 0; i < names.Length && source != null; i++) {
				string name = names [i];
				if (i < names.Length - 1) {
					source = Member (source, name);
					continue;
				}
				source = Member (source, "_private" + name + "Property") ?? Member (source, name + "Property")
					?? Member (source, name) ?? Member (source, "_private" + name) ?? Command (source, name);
			}
			return source;
		}
		static object Member (object source, string name)
		{
			for (Type t = source.GetType (); t != null; t = t.BaseType) {
				FieldInfo field = t.GetField (name, Members);
				if (field != null) {
					return field.GetValue (source);
				}
				PropertyInfo property = t.GetProperty (name, Members);
				if (property != null && property.GetIndexParameters ().Length == 0 && property.CanRead) {
					return property.GetValue (source, null);
				}
			}
			return null;
		}
		static object Command (object source, string name)
		{
			for (Type t = source.GetType (); t != null; t = t.BaseType) {
				MethodInfo method = t.GetMethod (name, Members, null, Type.EmptyTypes, null);
				if (method != null) {
					return (Action)Delegate.CreateDelegate (typeof(Action), source, method, false);
				}
			}
			return null;
		}
		/// <summary>
		/// Converts a bound value to another value type, e.g. a double to an int or a Vector2 to a
		/// Vector3.
		/// </summary>
		public static object ChangeType (object value, Type type)
		{
			if (value == null) {
				return type.IsValueType ? Activator.CreateInstance (type) : null;
			}
			if (type.IsInstanceOfType (value)) {
				return value;
			}
			if (value is Vector2 && type == typeof(Vector3)) {
				return (Vector3)(Vector2)value;
			}
			if (value is Vector3 && type == typeof(Vector2)) {
				return (Vector2)(Vector3)value;
			}
			return Convert.ChangeType (value, type);
		}
	}
}
