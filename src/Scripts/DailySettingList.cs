/*
 * Loads the daily table as JSON through JsonUtility from the Resources text asset
 * table/DailySetting, on the first access to inst. A missing or empty asset yields an empty list,
 * and either result is cached, so the asset is read only once.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DailySetting {
    public int day;
    public int value;
}

[System.Serializable]
public class DailySettingList {
    public List<DailySetting> list;

    private static DailySettingList _inst;

    public static DailySettingList inst {
        get {
            if (_inst == null) {
                var text = Resources.Load<TextAsset>("table/DailySetting");
                if (text != null && !string.IsNullOrEmpty(text.text)) {
                    _inst = JsonUtility.FromJson<DailySettingList>(text.text);
                } else {
                    _inst = new DailySettingList();
                    _inst.list = new List<DailySetting>();
                }
            }
            return _inst;
        }
    }
}
