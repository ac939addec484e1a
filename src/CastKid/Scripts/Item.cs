/*
 * A serializable item row (id, name, description, coin value) and a list of them loaded once,
 * lazily, from the Resources asset "table/Item" using JsonUtility. If the asset is missing or
 * empty, the list is empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Item
{
    /// <summary>
    /// 物品id
    /// </summary>
    public int id;
    /// <summary>
    /// 物品名
    /// </summary>
    public string name;
    /// <summary>
    /// 描述
    /// </summary>
    public string desc;
    /// <summary>
    /// 转换金币数
    /// </summary>
    public int coins;
}
[System.Serializable]
public class ItemList {
    public List<Item> list;
    static ItemList _inst;
    public static ItemList inst {
        get {
            // The asset is read only on first access; every later access returns the same
            // instance.
            if (_inst == null) {
                var json = Resources.Load<TextAsset>("table/Item");
                if (json != null && !string.IsNullOrEmpty(json.text)) {
                    // The JSON must be an object whose "list" array holds objects with id, name,
                    // desc and coins; JsonUtility fills only these public fields.
                    _inst = JsonUtility.FromJson<ItemList>(json.text);
                } else {
                    _inst = new ItemList();
                    _inst.list = new List<Item>();
                }
            }
            return _inst;
        }
    }
}
