/*
 * A singleton object pool keyed by string. pools[key] queues inactive spare objects, and
 * useds[key] lists the objects currently handed out; the two dictionaries always gain and lose a
 * key together. The component methods use typeof(T).ToString() as the key, while the GameObject
 * methods take the caller's key. Getting reuses a queued object and activates it, or clones the
 * source when the queue is empty. Returning enqueues the object once, removes it from the used
 * list and deactivates it. ReturnAllObjes sends every used object back, and CleanAllObjs drops a
 * key's bookkeeping without destroying any objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameObjectPoolManager : SingerMonoObject<GameObjectPoolManager> {

    Dictionary<string, Queue<GameObject>> pools = new Dictionary<string, Queue<GameObject>>();
    Dictionary<string, List<GameObject>> useds = new Dictionary<string, List<GameObject>>();

    #region Component
    public T GetFromPool<T>(T sources) where T : MonoBehaviour {
        // The key comes from the type alone, so every source sharing component type T shares one
        // pool, and the source passed in matters only when a new clone has to be made.
        string key = typeof(T).ToString();
        if (string.IsNullOrEmpty(key) || sources == null)
            return null;
        if (!pools.ContainsKey(key)) {
            pools.Add(key, new Queue<GameObject>());
            useds.Add(key, new List<GameObject>());
        }

        if (pools[key].Count == 0) {
            // With an empty queue, a new clone is made, activated and recorded as used.
            GameObject go = UtilsGameObject.Clone(sources.gameObject, false);
            UtilsGameObject.SetActive(go, true);
            useds[key].Add(go);
            return go.GetComponent<T>();
        }
        try {
            GameObject go_ = pools[key].Dequeue();
            UtilsGameObject.SetActive(go_, true);
            // An entry destroyed while it sat in the queue compares equal to null under Unity's
            // check. It is dropped and the call recurses, and each recursion dequeues one more
            // entry, so it ends at a live object or a fresh clone.
            if (go_ != null) {
                useds[key].Add(go_);
                return go_.GetComponent<T>();
            }
            else {
                return GetFromPool(sources);
            }
        }
        catch (Exception) {

            // Any exception gives null, so callers must handle a null result.
            return null;
        }
    }

    public void ReturnPool<T>(T obj) where T : MonoBehaviour {
        if (obj == null)
            return;
        string key = typeof(T).ToString();
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("key == null");
            return;
        }
        // Returning an object that never came from the pool creates the key and adopts the object.
        if (!pools.ContainsKey(key)) {
            pools.Add(key, new Queue<GameObject>());
            useds.Add(key, new List<GameObject>());
        }
        GameObject go = obj.gameObject;

        // The Contains check stops an object that is returned twice from being queued twice and
        // later handed to two callers at once.
        if (!pools[key].Contains(go)) {
            pools[key].Enqueue(go);
        }
        if (useds[key].Contains(go)) {
            useds[key].Remove(go);
        }

        UtilsGameObject.SetActive(go, false);
    }

    #endregion

    #region GameObject

    public GameObject GetGameObjectFromPool(GameObject source, string key) {
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("key == null");
            // With an empty key, a plain clone is returned that neither pool list tracks.
            return UtilsGameObject.Clone(source, false);
        }
        if (!pools.ContainsKey(key)) {
            pools.Add(key, new Queue<GameObject>());
            useds.Add(key, new List<GameObject>());
        }

        if (pools[key].Count == 0) {
            GameObject go = UtilsGameObject.Clone(source, false);
            UtilsGameObject.SetActive(go, true);
            useds[key].Add(go);
            return go;
        }
        try {
            GameObject go_ = pools[key].Dequeue();
            UtilsGameObject.SetActive(go_, true);
            if (go_ != null) {
                useds[key].Add(go_);
                return go_;
            } else {
                // As in GetFromPool, a destroyed queued entry is skipped by recursing to the next
                // entry or to a new clone.
                return GetGameObjectFromPool(source, key);
            }
        } catch (Exception) {
            return null;
        }
    }

    public void ReturnGameObjectPool(GameObject obj, string key) {
        if (obj == null)
            return;
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("key == null");
            return;
        }
        if (!pools.ContainsKey(key)) {
            pools.Add(key, new Queue<GameObject>());
            useds.Add(key, new List<GameObject>());
        }
        // For a GameObject, .gameObject returns the object itself, so go and obj are the same.
        GameObject go = obj.gameObject;
        if (!pools[key].Contains(go)) {
            pools[key].Enqueue(go);
        }
        if (useds[key].Contains(go)) {
            useds[key].Remove(go);
        }
        UtilsGameObject.SetActive(go, false);
    }

    #endregion

    #region ClearAll
    public void ReturnAllObjes<T>() where T : MonoBehaviour {
        string key = typeof(T).ToString();
        // This uses the same type-name key as GetFromPool, so it affects objects fetched through
        // the component methods.
        ReturnAllObjes(key);
    }

    public void ReturnAllObjes(string key) {
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("key == null");
            return;
        }
        if (!pools.ContainsKey(key))
            return;
        UtilsCollections.ListDoSomething(useds[key], (obj, ind) => {
            // Entries destroyed in the meantime are skipped, and the Contains check keeps any
            // object from being queued twice.
            if (obj != null && !pools[key].Contains(obj)) {
                pools[key].Enqueue(obj);
                UtilsGameObject.SetActive(obj, false);
            }
        });
        // The used list is cleared after the loop rather than inside it, so the iteration is not
        // disturbed.
        useds[key].Clear();
    }
    public void CleanAllObjs<T>() where T : MonoBehaviour {
        string key = typeof(T).ToString();
        CleanAllObjs(key);
    }

    public void CleanAllObjs(string key) {
        if (string.IsNullOrEmpty(key)) {
            Debug.LogError("key == null");
            return;
        }
        if (!pools.ContainsKey(key))
            return;
        // Only the bookkeeping is removed. Pooled and in-use objects stay in the scene, and later
        // requests for this key create fresh clones.
        pools.Remove(key);
        useds.Remove(key);
    }
    #endregion

}
