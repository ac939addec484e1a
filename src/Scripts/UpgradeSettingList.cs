/*
 * Loads the upgrade rows from the table/UpgradeSetting JSON on first access, falling back to a
 * cached empty list if the asset is missing or empty. Rows are read by index, 0 for Hp, 1 for
 * speed and 2 for shield size, matching LevelManager.LevelType.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UpgradeSetting {
    public int id;
    public string attribute;
    /// <summary>
    /// Base cost; each current level adds incCoins to it.
    /// </summary>
    public int coins;
    public int incCoins;
    public int lVLimits;
    /// <summary>
    /// Stat value at level 0; each level adds incValue to it.
    /// </summary>
    public float initialValue;
    public float incValue;
}

[System.Serializable]
public class UpgradeSettingList {
    public List<UpgradeSetting> list;

    private static UpgradeSettingList _inst;

    public static UpgradeSettingList inst {
        get {
            if (_inst == null) {
                var text = Resources.Load<TextAsset>("table/UpgradeSetting");
                if (text != null && !string.IsNullOrEmpty(text.text)) {
                    _inst = JsonUtility.FromJson<UpgradeSettingList>(text.text);
                } else {
                    _inst = new UpgradeSettingList();
                    _inst.list = new List<UpgradeSetting>();
                }
            }
            return _inst;
        }
    }
}
