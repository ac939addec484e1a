/*
 * Holds the game tuning rows, loaded on first access from the table/GameSetting JSON. Field names
 * must match the JSON keys for JsonUtility to fill them. A missing or empty asset gives an empty
 * list, which is cached.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameSetting {
    public int shieldTime;
    public int shapeCount;//形状数
    public int minSpeedPre;
    /// <summary>
    /// ProtectedGame raises curLvl after more than this many launches.
    /// </summary>
    public int incDifModelCount;//没多少个刷新一下难度
    public int LVMax;//最大形状多少次，变化最大刷新速度，子弹物块比
    public float incLaunchPro;
    public int bgChangeModelCount;
    /// <summary>
    /// Added once for every LVCount levels in ProtectedGame.lvlHurt.
    /// </summary>
    public int incDamageValue;
    public int maxDamageValue;
    public int LVCount;
    public float moveSpeed;
    /// <summary>
    /// Divided by 100 and added to the shield scale during the buff, so 20 gives +0.2.
    /// </summary>
    public int incShiled;//比例

}

[System.Serializable]
public class GameSettingList {
    public List<GameSetting> list;

    private static GameSettingList _inst;

    public static GameSettingList inst {
        get {
            if (_inst == null) {
                var text = Resources.Load<TextAsset>("table/GameSetting");
                if (text != null && !string.IsNullOrEmpty(text.text)) {
                    _inst = JsonUtility.FromJson<GameSettingList>(text.text);
                } else {
                    _inst = new GameSettingList();
                    _inst.list = new List<GameSetting>();
                }
            }
            return _inst;
        }
    }
}
