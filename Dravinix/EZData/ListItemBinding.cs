/*
 * Mirrors a data collection into a list view. Bind subscribes to the collection's insert, remove
 * and center events and replays the existing items as inserts into itemsMap. When the list view
 * initializes an item slot, the context stored for that real index is assigned to it, and center
 * requests scroll the view to a position after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using EZData;
using UnityEngine;


namespace EZData
{
    public class ListItemBinding : BaseBinding
    {
        private Collection collection;
        /// <summary>
        /// Maps each position reported by the collection to its item context, and is looked up by
        /// realIndex when a slot is initialized.
        /// </summary>
        private Dictionary<int, Context> itemsMap = new Dictionary<int, Context>();
        public ListItemContent listItemContent;

        private void Awake()
        {
            // The component is looked up on the same object when it is not set in the inspector;
            // if none is found, no item-initialization callback is installed.
            if (listItemContent == null)
            {
                listItemContent = GetComponent<ListItemContent>();
            }
            if (listItemContent != null)
            {
                listItemContent.onInitializeItem = onInitializeItem;
            }
        }

        private void onInitializeItem(ItemDataContext itemDataContext, int index, int realIndex)
        {
            // Slots whose index has no stored context are left without a context.
            if (itemsMap.ContainsKey(realIndex))
            {
                itemDataContext.SetContext(itemsMap[realIndex], realIndex);
            }
        }
        
        protected override void Unbind()
        {
            if (collection != null)
            {
                collection.OnItemInsert -= OnItemInsert;
                collection.OnItemRemove -= OnItemRemove;
                collection.OnCenterItem -= OnCenterItem;
                collection = null;
            }
        }
        
        protected override void Bind()
        {
            NguiDataContext context = GetContext(Path);
            if (context == null)
                return;

            collection = context.FindCollection(Path);
            if (collection == null)
                return;
            
            collection.OnItemInsert += OnItemInsert;
            collection.OnItemRemove += OnItemRemove;
            collection.OnCenterItem += OnCenterItem;
            // Replays items that already exist, so itemsMap matches the collection from the moment
            // of binding and not only after later inserts.
            for (int i = 0; i < collection.ItemsCount; i ++)
            {
                OnItemInsert(i, collection.GetBaseItem(i));
            }
        }

        protected virtual void OnItemInsert(int position, Context item)
        {
            itemsMap[position] = item;
        }

        protected virtual void OnItemRemove(int position)
        {
            itemsMap.Remove(position);
        }

        protected virtual void OnCenterItem(int position, float delay)
        {
            // Unity cannot start a coroutine on an inactive object, so a center request made while
            // it is inactive is dropped.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CenterItem_Coroutine(position, delay));
            }
        }

        private IEnumerator CenterItem_Coroutine(int position, float delay)
        {
            yield return Yielders.GetWaitForSeconds(delay);
            // Runs after the delay and relies on listItemContent being set; it is the one path
            // that uses it without a null check.
            listItemContent.RestrictWithinView_Panel(position);
        }
    }
}
