using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace UIBinding
{
	/// <summary>
	/// Makes one item object from the prefab per item of the bound collection, under Grid in the
	/// collection's order, each with the item as its context; removes it when the item goes. A tap
	/// on an item object's button clicks its item.
	/// </summary>
	public class UGUIItemCollectionBinding : AbstractBinding
	{
		public static Func<string, GameObject> PrefabLoader;
		public string PrefabPath = "";
		public Transform Grid;
		Collection _collection;
		GameObject _prefab;
		readonly List<GameObject> _itemObjects = new List<GameObject> ();
		protected override void Bind (object target)
		{
			_collection = target as Collection;
			_prefab = _collection != null && PrefabLoader != null ? PrefabLoader (PrefabPath) : null;
			if (_prefab != null) {
				_collection.OnItemInsert += OnItemInsert;
				_collection.OnItemRemove += OnItemRemove;
				for (int i = 0; i < _collection.ItemsCount; i++) {
					OnItemInsert (i, _collection.GetBaseItem (i));
				}
			}
		}
		protected override void Unbind ()
		{
			if (_prefab != null) {
				_collection.OnItemInsert -= OnItemInsert;
				_collection.OnItemRemove -= OnItemRemove;
				RemoveItemObjects ();
			}
			_collection = null;
			_prefab = null;
		}
		void OnItemInsert (int index, ItemContext item)
		{
			Transform parent = Grid != null ? Grid : transform;
			GameObject itemObject = Instantiate (_prefab, parent, false);
			itemObject.transform.SetSiblingIndex (index);
			_itemObjects.Insert (index, itemObject);
			MonoBehaviourContext context = itemObject.GetComponent<MonoBehaviourContext> ();
			if (context == null) {
				context = itemObject.AddComponent<MonoBehaviourContext> ();
			}
			context.SetContext (item);
			Button button = itemObject.GetComponent<Button> ();
			if (button != null) {
				button.onClick.AddListener (item.Click);
			}
		}
		void OnItemRemove (int index)
		{
			if (index < _itemObjects.Count) {
				Destroy (_itemObjects [index]);
				_itemObjects.RemoveAt (index);
			}
		}
		void RemoveItemObjects ()
		{
			foreach (GameObject itemObject in _itemObjects) {
				Destroy (itemObject);
			}
			_itemObjects.Clear ();
		}
	}
}
