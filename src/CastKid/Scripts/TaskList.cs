/*
 * A serializable task row (id, type, target value, reward id and count) and a list of them loaded
 * once, lazily, from the Resources asset "table/Task" using JsonUtility. If the asset is missing
 * or empty, the list is empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Task
{
    public int id;
    public int type;
    public int value;
    public int rewardId;
    public int rewardCount;
}
[System.Serializable]
public class TaskList
{
    public List<Task> list;
    static TaskList _inst;
    public static TaskList inst {
        get {
            if (_inst == null) {
                var json = Resources.Load<TextAsset>("table/Task");
                if (json != null && !string.IsNullOrEmpty(json.text)) {
                    // The JSON must be an object with a "list" array of task objects whose field
                    // names match this class's public fields.
                    _inst = JsonUtility.FromJson<TaskList>(json.text);
                } else {
                    _inst = new TaskList();
                    _inst.list = new List<Task>();
                }
            }
            return _inst;
        }
    }
}
