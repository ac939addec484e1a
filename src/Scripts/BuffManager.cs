/*
 * Times the shield buff on a CutDown bound to the game. Every buff type restarts the countdown for
 * the configured shield time, and onEnd receives the CutDown when the time runs out.
 */
using System;
using UnityEngine;

//保护罩BUFF计时，随游戏暂停
public class BuffManager : MonoBehaviour
{
    CutDown cd;

    public void Init(ProtectedGame _game, Action<CutDown> onEnd)
    {
        cd = gameObject.MayComponent<CutDown>();
        cd.game = _game;
        cd.OnTimeEnd = onEnd;
    }

    public void AddBuff(FoodBuff.BuffType type)
    {
        cd.StartCutDown(ProtectedEntry.gameSetting.shieldTime);
    }

    public void Stop()
    {
        cd.Stop();
    }
}
