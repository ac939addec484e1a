/*
 * Tracks upgrade levels. Init loads the lvls list from cache, and Save writes it back under the
 * same key. GetLevel reads the current Hp, Speed and shield values from CacheDate. UpgradeLevel
 * charges coins using the upgrade table row whose index equals the LevelType, then announces the
 * upgrade by event.
 */
using System.Collections.Generic;
using UnityEngine;
using UtilsDLL;

public class LevelManager : SingerObject<LevelManager> {
    public List<int> lvls;

    public void Init() {
        lvls = UtilsTableData.GetIntListFromCache(Application.productName + "_lvls");
        while (lvls.Count < (int) LevelType.Max) lvls.Add(0);
    }

    public int GetLevel(LevelType lvlType) {
        switch (lvlType) {
            case LevelType.Hp:
                return CacheDate.instance.Weight;
            case LevelType.Speed:
                return CacheDate.instance.Speed;
            case LevelType.ProtectorSize:
                return CacheDate.instance.Shield;
        }
        // Max, or any other value, gives level 0.
        return  0;
    }

    public bool UpgradeLevel(LevelType lvlType) {
        var setting = UpgradeSettingList.inst.list[(int) lvlType];
        // Cost = coins + current level * incCoins, e.g. 50 + 3*20 = 110.
        var curMoney = setting.coins + GetLevel(lvlType) * setting.incCoins;
        if (SingerObject<MoneyManager>.inst.UseMoney(curMoney, MoneyManager.MoneyType.Money1)) {
            // The level rises only when UseMoney reports success.
            lvls[(int) lvlType]++;
            SingerObject<EventDispatcher>.inst.DispatchEvent("UpgradeLevel", lvlType);
            return true;
        }
        return false;
    }

    public float GetCurSpeed() {
        var speedSet = UpgradeSettingList.inst.list[1];
        return speedSet.initialValue + SingerObject<LevelManager>.inst.GetLevel(LevelManager.LevelType.Speed) * speedSet.incValue;
    }

    public void Save() {
        UtilsTableData.SaveDatas(Application.productName + "_lvls", lvls);
    }

    public enum LevelType {
        Hp,
        Speed,
        ProtectorSize,
        Max
    }
}
