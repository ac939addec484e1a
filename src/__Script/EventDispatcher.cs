/*
 * Maps string keys to lists of Action<object> handlers, letting code register, remove and fire
 * them by key; EventKey holds the key names used by the money, item and task managers. Every
 * public method takes the same lock, so dispatch runs the handlers while that lock is held on the
 * calling thread. Publishers here pass int[] payloads such as {id, count}, which handlers cast
 * back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Event dispatcher. 事件派发器
/// 		//派发
///     	EventDispatcher.inst.DispatchEvent("fk001");
///		
///			//监听
///         EventDispatcher.inst.AddEvent("fk001", DoSomeThing);
///         
///         void DoSomeThing(){
///				print("This is what you want");
///		}
/// </summary>
public class EventDispatcher : SingerObject<EventDispatcher>
{
    private Dictionary<string, List<Action<object>>> events = new Dictionary<string, List<Action<object>>>();

    private object locker = new object();

    public void AddEvent(string key, Action<object> eve)
    {
        lock (locker)
        {
            // Null keys or handlers are ignored, and a handler already on a key's list is not
            // added twice, so a single dispatch calls it only once.
            if (key != null && eve != null)
            {
                if (!events.ContainsKey(key))
                {
                    events.Add(key, new List<Action<object>>());
                }
                if (!events[key].Contains(eve))
                {
                    events[key].Add(eve);
                }
            }
        }
    }

    public void RemoveEvent(string key, Action<object> eve)
    {
        lock (locker)
        {
            if (key != null && eve != null && events.ContainsKey(key) && events[key].Contains(eve))
            {
                events[key].Remove(eve);
            }
        }
    }

    public void DispatchEvent(string key, object param = null)
    {
        lock (locker)
        {
            if (key != null && events.ContainsKey(key))
            {
                UtilsCollections.ListDoSomething<Action<object>>(events[key], delegate(Action<object> eve, int ind)
                {
                    if (eve != null)
                    {
                        eve(param);
                    }
                });
            }
        }
    }

    public void ClearEvent(string key)
    {
        lock (locker)
        {
            // ClearEvent drops every handler for one key, while RemoveEvent drops a single handler
            // and leaves the key in place, possibly with an empty list.
            if (key != null && events.ContainsKey(key))
            {
                events.Remove(key);
            }
        }
    }

    public void CleanEvent()
    {
        lock (locker)
        {
            events.Clear();
        }
    }
}

public class EventKey
{
    public static string OnMoneyChange = "OnMoneyChange";
    public static string OnItemCountChange = "OnItemCountChange";
    public static string OnUseItem = "OnUseItem";
    public static string CheckTaskCanComplete = "CheckTaskCanComplete";
    public static string NotifyTaskComplete = "NotifyTaskComplete";
}
