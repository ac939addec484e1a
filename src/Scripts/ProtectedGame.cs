/*
 * Runs one play session. It adds score from the protected girl's speed on a fixed clock, raises
 * the difficulty and background levels as models are launched, and relays status changes as
 * GameStatusChange events that Knight listens to. Init must run once to hook the girl's hp, buff
 * expiry and launch callbacks; DoStartGame then resets the counters and actors for each run. The
 * first death offers a revive, and later deaths show the restart page.
 */
using System;
using UnityEngine;
using UtilsDLL;

public class ProtectedGame : CKGame {
    public Action<int> DoMoneyChange;
    public Action<float> DoScoreChange;
    public Action<int> DoLvlChange;
    public BeProtectedGirl girl;
    public Knight knight;
    public ModelManager modelManager;
    public BgManager bgManager;
    public BuffManager buffManager;
    public FingerController fingerController;

    [Header("分数和速度比例")]
    public float ScoreSpeedRate = 1f;
    [Header("每次增加分数的时间")]
    public float AddScorePerTime = 0.1f;

    public int money;
    private float curScore;
    private float curTime;
    private bool isFirstDead;
    public int curLvl, curLvlBg;
    private int curModelCount, curModelCountBg;
    private int maxLvl, upLvlModelNumber, upLvlModelNumberBg;

    /// <summary>
    /// 当前等级造成的伤害
    /// </summary>
    public int lvlHurt {
        get {
            // Uses integer steps: with curLvl 7, LVCount 3 and incDamageValue 5, (6/3)*5 = 10.
            // LVCount must be nonzero.
            return (curLvl - 1) / ProtectedEntry.gameSetting.LVCount * ProtectedEntry.gameSetting.incDamageValue;
        }
    }

    public void AddScore(float _s) {
        curScore += _s;
        // score keeps only the whole part of the float total.
        score = (int) curScore;
        UtilsEvent.Excute(DoScoreChange, _s);
    }

    public void AddMoney(int _m) {
        // The wallet gets the money at once; money only tracks this run's total.
        SingerObject<MoneyManager>.inst.AddMoney(_m, MoneyManager.MoneyType.Money1);
        money += _m;
        UtilsEvent.Excute(DoMoneyChange, _m);
    }

    protected override void DoFixedUpdate() {
        curTime += Time.fixedDeltaTime;
        // Gives at most one award per physics step. Subtracting the interval keeps the leftover
        // time, so fixedDeltaTime 0.02 with an interval of 0.1 gives roughly one award every five
        // steps.
        if (curTime >= AddScorePerTime) {
            curTime -= AddScorePerTime;
            AddScore(girl.speed * ScoreSpeedRate);
        }
    }

    protected override void DoStop() {
        girl.Stop();
        bgManager.ChangeSpeed(girl.speed);
        SingerObject<EventDispatcher>.inst.DispatchEvent("GameStatusChange", GameStatus.Stop);
    }

    protected override void DoOver() {
        girl.Stop();
        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Dead);
        bgManager.ChangeSpeed(girl.speed);
        SingerObject<EventDispatcher>.inst.DispatchEvent("GameStatusChange", GameStatus.Over);
        // isFirstDead is cleared only in DoStartGame, so each run allows one revive.
        if (!isFirstDead) {
            Page_Revive.inst.Show();
            isFirstDead = true;
        } else {
            Page_Restart.inst.Show();
        }
    }

    protected override void DoConinue() {
        girl.Continue();
        bgManager.ChangeSpeed(girl.speed);
        GameWindow.inst.IsActiveClick = false;
        SingerObject<EventDispatcher>.inst.DispatchEvent("GameStatusChange", GameStatus.Gaming);
    }

    public void Init(BgManager _bgManager, BeProtectedGirl _girl) {
        maxLvl = ProtectedEntry.gameSetting.LVMax;
        upLvlModelNumber = ProtectedEntry.gameSetting.incDifModelCount;
        upLvlModelNumberBg = ProtectedEntry.gameSetting.bgChangeModelCount;
        bgManager = _bgManager;
        girl = _girl;
        // The handler is added with +=, so calling Init again would attach a second handler.
        girl.OnHpChange += (_hp) => {
            if (_hp <= 0) {
                // isOver is set first so the knight can't pick up buffs during the death tween;
                // topGo stays active until the tween ends and Over runs.
                fingerController.isOver = true;
                UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, true);
                girl.TweenDead(() => {
                    UtilsGameObject.SetActive(SingerObject<WindowTransformManager>.inst.topGo, false);
                    Over();
                });
            }
            bgManager.ChangeSpeed(girl.speed);
        };
        // When the buff manager reports that the buff has ended, the knight drops its protection
        // effect.
        buffManager.Init(this, (cd) => {
            knight.RemoveBuff_Protected();
        });
        modelManager.OnLaunchModel = () => {
            curModelCount++;
            curModelCountBg++;
            // The test is strictly greater, so a level takes incDifModelCount + 1 launches: with
            // 10, the eleventh launch raises curLvl and resets the count.
            if (curModelCount > upLvlModelNumber) {
                curModelCount = 0;
                curLvl++;
                UtilsEvent.Excute(DoLvlChange, curLvl);
            }
            if (curModelCountBg > upLvlModelNumberBg) {
                curModelCountBg = 0;
                curLvlBg++;
                bgManager.ChangeBg();
            }
        };
    }

    protected override void DoStartGame() {
        curLvl = 1;
        curLvlBg = 1;
        curModelCount = 0;
        curModelCountBg = 0;
        isFirstDead = false;
        money = 0;
        curScore = 0;
        curTime = 0;
        girl.Init(this);
        knight.Init(this);
        FoodProductManager.inst.CollecteFoods();
        modelManager.CollectedAllGuns();
        modelManager.StartNewModel(true);
        buffManager.Stop();
        fingerController.isOver = false;
        fingerController.SetProCheck();

        // Adding zero still fires the change callbacks, so listeners show the reset totals.
        AddMoney(0);
        AddScore(0);
        // Broadcasting Gaming lets Knight restore its saved velocity, which its Init has just
        // cleared.
        SingerObject<EventDispatcher>.inst.DispatchEvent("GameStatusChange", GameStatus.Gaming);
        UtilsEvent.Excute(DoLvlChange, curLvl);
    }
    [ContextMenu("复活")]
    public void Revive() {
        status = GameStatus.Gaming;
        modelManager.Revive();
        FoodProductManager.inst.CollecteFoods();
        girl.Init(this);
        // Reset rather than Init: the knight keeps its drag hook and listener and only returns to
        // its start position and base scale.
        knight.Reset();
        buffManager.Stop();
        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Revive);
        SingerObject<EventDispatcher>.inst.DispatchEvent("GameStatusChange", GameStatus.Gaming);
        fingerController.isOver = false;
    }

    protected override void DoResetGame() {
    }
}
