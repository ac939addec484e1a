// Stand-in for the Utils DLL: game object, collection, event, time, saved-table and cast helpers.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class UtilsGameObject
{
    public static void SetActive(GameObject go, bool isActive)
    {
        if (go != null) go.SetActive(isActive);
    }

    public static void SetActive(Component com, bool isActive)
    {
        if (com != null) com.gameObject.SetActive(isActive);
    }

    public static void SetEnabled(Behaviour be, bool isEnabled)
    {
        if (be != null) be.enabled = isEnabled;
    }

    // keeps the child's local position and scale; resetTransform zeroes them as NGUI's AddChild
    public static void SetParent(GameObject child, GameObject parent, bool resetTransform = false)
    {
        if (child == null) return;
        child.transform.SetParent(parent != null ? parent.transform : null, false);
        if (resetTransform)
        {
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;
        }
    }

    public static void SetPosition(GameObject go, Vector3 pos, bool isLocal = true)
    {
        if (go == null) return;
        if (isLocal) go.transform.localPosition = pos;
        else go.transform.position = pos;
    }

    // keepParent: the clone sits beside its source with the same local position and scale
    public static GameObject Clone(GameObject source, bool keepParent = true)
    {
        Transform parent = source.transform.parent;
        return keepParent && parent != null ? Object.Instantiate(source, parent) : Object.Instantiate(source);
    }

    public static T MayComponent<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if (com == null) com = go.AddComponent<T>();
        return com;
    }
}

public static class UtilsCollections
{
    public static void ListDoSomething<T>(IList<T> list, Action<T, int> action)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++) action(list[i], i);
    }

    public static void DoSomething<T>(this IList<T> list, Action<T, int> action)
    {
        ListDoSomething(list, action);
    }

    public static void DicDoSomething<K, V>(this Dictionary<K, V> dic, Action<K, V> action)
    {
        if (dic == null) return;
        foreach (var kv in dic) action(kv.Key, kv.Value);
    }

    public static T GetByIndex<T>(IList<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count) return default(T);
        return list[index];
    }

    public static V GetByKey<K, V>(this Dictionary<K, V> dic, K key)
    {
        V v;
        if (dic == null || key == null || !dic.TryGetValue(key, out v)) return default(V);
        return v;
    }
}

public static class UtilsEvent
{
    public static void Excute(Action action)
    {
        if (action != null) action();
    }

    public static void Excute<T>(Action<T> action, T arg)
    {
        if (action != null) action(arg);
    }

    public static void Excute<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2)
    {
        if (action != null) action(arg1, arg2);
    }
}

// Not static, so that UtilsDLL.UtilsTime can name the same members.
public class UtilsTime
{
    public static long GetNowSecond()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static string GetMMSSString(int second)
    {
        return string.Format("{0:D2}:{1:D2}", second / 60, second % 60);
    }

    public static string GetHHMMSSString(int second)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
    }
}

namespace UtilsDLL
{
    public class UtilsTime : global::UtilsTime
    {
    }
}

// Lists are kept in PlayerPrefs as "a,b,c", int maps as "k:v,k:v".
public static class UtilsTableData
{
    public static List<int> GetIntListFromCache(string key)
    {
        var list = new List<int>();
        string s = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(s))
            foreach (var part in s.Split(',')) list.Add(int.Parse(part));
        return list;
    }

    public static Dictionary<int, int> GetIntIntDatasFromCache(string key)
    {
        var dic = new Dictionary<int, int>();
        string s = PlayerPrefs.GetString(key);
        if (!string.IsNullOrEmpty(s))
            foreach (var part in s.Split(','))
            {
                var kv = part.Split(':');
                dic[int.Parse(kv[0])] = int.Parse(kv[1]);
            }
        return dic;
    }

    public static void SaveDatas<T>(string key, List<T> list)
    {
        PlayerPrefs.SetString(key, string.Join(",", list));
    }

    public static void SaveDatas<K, V>(string key, Dictionary<K, V> dic)
    {
        var parts = new List<string>();
        foreach (var kv in dic) parts.Add(kv.Key + ":" + kv.Value);
        PlayerPrefs.SetString(key, string.Join(",", parts));
    }
}

public static class UtilsObjectTransform
{
    public static T2 TransformObj<T1, T2>(this T1 obj)
    {
        return obj is T2 ? (T2)(object)obj : default(T2);
    }
}
