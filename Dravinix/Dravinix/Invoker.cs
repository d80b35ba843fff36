/*
 * Runs callbacks on a later frame once a condition holds. Callers register a callback and
 * condition and get back an id. Update polls each pending entry every frame, fires its callback
 * when the condition returns true, and removes it. Cancel and immediate-invoke calls only mark
 * entries with id -1; Update removes marked entries on its next pass. The delay helpers build
 * conditions from a time snapshot taken at registration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;

namespace Dravinix
{
    [LuaCallCSharp(GenFlag.No)]
    public class Invoker : MonoSingletonAC<Invoker>
    {
        /// <summary>
        /// Entries stay in registration order. Entries whose id is -1 are spent and wait for Update
        /// to remove them.
        /// </summary>
        private List<InvokEvent> eventList = new List<InvokEvent>();
        /// <summary>
        /// Pre-incremented before use, so the first id issued is 2. Live ids are always positive,
        /// which keeps them apart from the -1 spent marker.
        /// </summary>
        private int eventID = 1;

        class InvokEvent
        {
            public int id;
            public int groupId;
            public Action callback;
            public Func<bool> cond;
        }

        protected override void Construct()
        {
            // Keeps the object, and its pending events, alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        public override void Release()
        {
        }

        void Update()
        {
            if (eventList.Count > 0)
            {
                int index = 0;
                // Count is re-read each pass, so an entry added by a callback during this loop is
                // also checked this frame. Index advances only when the entry stays, because
                // RemoveAt shifts the next entry into the current slot.
                while (index < eventList.Count)
                {
                    try
                    {
                        var item = eventList[index];
                        if (item.id < 0)
                        {
                            eventList.RemoveAt(index);
                            continue;
                        }
                        // An exception from cond or callback, including a null cond, lands in the
                        // catch. There the stack trace is logged and the entry is dropped, so it
                        // is never retried.
                        if (item.cond())
                        {
                            if (item.callback != null)
                                item.callback();
                            item.id = -1;
                            eventList.RemoveAt(index);
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.StackTrace);
                        eventList.RemoveAt(index);
                        continue;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// 等待指定条件满足后执行事件
        /// </summary>
        /// <returns>事件handle Id</returns>
        /// <param name="callback">事件回调</param>
        /// <param name="cond">条件</param>
        public int InvokeEventWhile(Action callback, Func<bool> cond, int groupId)
        {
            // Ids only grow and are never reused within a session.
            eventID++;
            var e = new InvokEvent();
            e.id = eventID;
            e.groupId = groupId;
            e.callback = callback;
            e.cond = cond;
            eventList.Add(e);
            return eventID;
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="evtId">事件ID</param>
        /// <returns>是否成功（false代表没有找到相应的事件ID）</returns>
        public bool CancelInvokeEvent(int evtId)
        {
            bool found = false;
            for (int i = 0; i < eventList.Count; i++)
            {
                if (eventList[i].id == evtId)
                {
                    // Cancelling an entry that has already fired or been cancelled returns false,
                    // though it is marked again.
                    if (eventList[i].id > 0)
                        found = true;
                    eventList[i].id = -1;
                }
            }
            return found;
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="groupId">事件组ID</param>
        /// <returns>是否成功（false代表没有找到相应的事件组ID）</returns>
        public bool CancelInvokeEventByGroupId(int groupId)
        {
            bool found = false;
            for (int i = 0; i < eventList.Count; i++)
            {
                if (eventList[i].groupId == groupId)
                {
                    if (eventList[i].id > 0)
                        found = true;
                    eventList[i].id = -1;
                }
            }
            return found;
        }

        /// <summary>
        /// 执行指定事件
        /// </summary>
        /// <param name="evtId">事件ID</param>
        /// <returns>是否成功（false代表没有找到相应的事件ID）</returns>
        public bool ImmediatelyInvokeEvent(int evtId)
        {
            bool found = false;
            for (int i = 0; i < eventList.Count; i++)
            {
                var item = eventList[i];
                // Stops at the first match because ids are unique. The callback runs synchronously
                // here, and the entry is left for Update to remove.
                if (item.id > 0 && item.id == evtId)
                {
                    found = true;
                    if (item.callback != null)
                        item.callback();
                    item.id = -1;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// 执行指定事件
        /// </summary>
        /// <param name="groupId">事件组ID</param>
        /// <returns>是否成功（false代表没有找到相应的事件组ID）</returns>
        public bool ImmediatelyInvokeEventByGroupId(int groupId)
        {
            bool found = false;
            for (int i = 0; i < eventList.Count; i++)
            {
                var item = eventList[i];
                // Unlike the single-id version, this runs every live entry in the group in list
                // order.
                if (item.id > 0 && item.groupId == groupId)
                {
                    found = true;
                    if (item.callback != null)
                        item.callback();
                    item.id = -1;
                }
            }
            return found;
        }

        /// <summary>
        /// 延迟执行某事（依据真实时间计算）
        /// </summary>
        /// <param name="callback">事件回调</param>
        /// <param name="delayRealTime">延迟的真实时间（单位：秒）</param>
        public int InvokeDelayRealTime(Action callback, float delayRealTime, int groupId = 0)
        {
            // The strict > fires the callback on the first frame after the delay has fully passed.
            // For example, with delayRealTime 2 registered at 10.0s, it fires once
            // realtimeSinceStartup exceeds 12.0. Real time ignores Time.timeScale.
            var nowTime = Time.realtimeSinceStartup;
            var eventId = InvokeEventWhile(callback,
                () => { return Time.realtimeSinceStartup - nowTime > delayRealTime; }, groupId);
            return eventId;
        }

        /// <summary>
        /// 延迟执行某事（依据游戏时间计算）
        /// </summary>
        /// <param name="callback">事件回调</param>
        /// <param name="delay">延迟的游戏时间（单位：秒）</param>
        public int InvokeDelay(Action callback, float delay, int groupId = 0)
        {
            // Time.time follows Time.timeScale, so while timeScale is 0 this never fires. Both
            // delay helpers default groupId to 0, so CancelInvokeEventByGroupId(0) cancels all of
            // those ungrouped events at once.
            float nowTime = Time.time;
            var eventId = InvokeEventWhile(callback,
                () => { return Time.time - nowTime > delay; }, groupId);
            return eventId;
        }
    }
}
