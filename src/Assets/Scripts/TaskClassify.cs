/*
 * A serializable task row (id, desc) and a list of them that is loaded once, lazily, from the
 * Resources asset "table/TaskClassify" using JsonUtility. If the asset is missing or empty, the
 * list is empty rather than null, so callers can always iterate it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class TaskClassify
{
    public int id;
    public string desc;
}

[System.Serializable]
public class TaskClassifyList {
    public List<TaskClassify> list;

    static TaskClassifyList _inst;
    public static TaskClassifyList inst {
        get {
            if (_inst == null) {
                var json = Resources.Load<TextAsset>("table/TaskClassify");
                if (json != null && !string.IsNullOrEmpty(json.text)) {
                    // The JSON must be an object with a "list" array of {id, desc} entries,
                    // because JsonUtility cannot parse a bare top-level array.
                    _inst = JsonUtility.FromJson<TaskClassifyList>(json.text);
                } else {
                    _inst = new TaskClassifyList();
                    _inst.list = new List<TaskClassify>();
                }
            }
            return _inst;
        }
    }
}
