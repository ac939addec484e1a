/*
 * A singleton that destroys registered GameObjects after a delay counted down in FixedUpdate.
 * go_dic and sec_dic are parallel lists: entry i of sec_dic is the time left for entry i of
 * go_dic, and every add or remove touches both lists. Each fixed step subtracts fixedDeltaTime
 * from every timer, collects the indices that have expired and then removes and destroys them.
 * Timers freeze while the assigned game engine reports isStop.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自动销毁
/// </summary>
public class AutoDestroyManager : SingerMonoObject<AutoDestroyManager> {
    public CKGame gameEngine;

    //物体  对应 销毁字典
    List<GameObject> go_dic = new List<GameObject>();
    //销毁时间 对应 销毁字典
    List<float> sec_dic = new List<float>();

    //待销毁 列表
    List<int> waitToAutoDestroy = new List<int>();

    public void Add(float second, GameObject go) {
        if (go != null) {
            // Registering an object again replaces its remaining time instead of adding a second
            // entry, so each object appears at most once.
            if (go_dic.Contains(go)) {
                int ind = go_dic.IndexOf(go);
                sec_dic[ind] = second;
            } else {
                go_dic.Add(go);
                sec_dic.Add(second);
            }
        }
    }
    public void Add(float second, Component com) {
        if (com != null) {
            Add(second, com.gameObject);
        }
    }
    // Update is called once per frame
    void FixedUpdate() {
        if (isStop)
            return;
        UtilsCollections.ListDoSomething(sec_dic, (float s, int ind) => {
            // Expired indices are only collected here, because removing entries while iterating
            // would shift the indices still to be visited.
            sec_dic[ind] -= Time.fixedDeltaTime;
            if (sec_dic[ind] <= 0) {
                waitToAutoDestroy.Add(ind);
            }
        });
        if (waitToAutoDestroy.Count > 0) {
            // Reversing the collected indices makes removal run from the back. For example, with
            // expired indices [1, 3], removing 3 and then 1 hits the right entries, while removing
            // 1 first would shift the entry at 3 down to 2.
            waitToAutoDestroy.Reverse();
            UtilsCollections.ListDoSomething(waitToAutoDestroy, (int cInd, int ind) => {
                sec_dic.RemoveAt(cInd);
                GameObject go = go_dic[cInd];
                go_dic.RemoveAt(cInd);
                Destroy(go);
            });
            waitToAutoDestroy.Clear();
        }

    }

    bool isStop {
        get {
            // With no engine assigned this is false, so the timers always run.
            return gameEngine != null && gameEngine.isStop;
        }
    }
}
