/*
 * Drives the protected princess's HP and run animation. Init must run first, because it binds the
 * game that collisions check. It sets max HP from the first upgrade setting, starts running at the
 * level manager's current speed and reports HP through OnHpChange. Each hit on the Food layer
 * during play costs the food's hurt plus the game's level hurt, with HP floored at zero. The hit
 * also plays the hit sound, destroys and collects the food, and shows the hurt face.
 */
using System;
using UnityEngine;

//被保护的公主
public class BeProtectedGirl : MonoBehaviour
{
    public int hp;
    public int maxHp;
    public float speed;
    public int curRoleId;
    public Action<int> OnHpChange;

    [Header("跑步动画")]
    public UISpriteAnimation runAni;
    [Header("每单位速度的帧率")]
    public float runFps = 5;
    [Header("死亡动画")]
    public UITweener deadTw;

    private ProtectedGame pGame;

    public void Init(ProtectedGame _game)
    {
        pGame = _game;
        UpgradeSetting setting = UpgradeSettingList.inst.list[0];
        // For example, initial value 100 with HP level 3 and increment 20 gives 160. The int cast
        // drops any fraction.
        maxHp = (int)(setting.initialValue + SingerObject<LevelManager>.inst.GetLevel(LevelManager.LevelType.Hp) * setting.incValue);
        hp = maxHp;
        Continue();
        UtilsEvent.Excute(OnHpChange, hp);
    }

    public void Stop()
    {
        speed = 0;
        runAni.framesPerSecond = 0;
    }

    public void Continue()
    {
        speed = SingerObject<LevelManager>.inst.GetCurSpeed();
        PlayRun(speed);
    }

    public void ReplayHp()
    {
        hp = maxHp;
        UtilsEvent.Excute(OnHpChange, hp);
    }

    public void PlayRun(float _speed)
    {
        // The sprite prefix is the skin id plus one followed by _run, so skin id 0 gives the
        // prefix 1_run. The list is rebuilt so the animation picks up the new prefix.
        curRoleId = SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.PrincessSkin) + 1;
        deadTw.ResetToBeginning();
        deadTw.enabled = false;
        runAni.namePrefix = curRoleId + "_run";
        runAni.RebuildSpriteList();
        // Frame rate scales with speed, so speed 2 at runFps 5 runs at 10 frames per second. Stop
        // sets the rate to zero to freeze the animation.
        runAni.framesPerSecond = Mathf.RoundToInt(_speed * runFps);
        runAni.Play();
    }

    public void TweenDead(Action onEnd)
    {
        Stop();
        UtilsNGUI.SetTweenFinishEvent(deadTw, _tw => { onEnd(); });
        deadTw.ResetToBeginning();
        deadTw.PlayForward();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Hits are ignored before Init, outside play, once HP is zero, or from objects on any
        // layer other than Food.
        if (pGame == null || !pGame.isGaming || hp <= 0 || col.gameObject.layer != LayerMask.NameToLayer("Food"))
            return;
        FoodBase food = col.gameObject.GetComponent<FoodBase>();
        hp = Mathf.Max(0, hp - food.hurt - pGame.lvlHurt);
        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Hit);
        food.PlayDestroyEff();
        food.BeCollecte();
        UtilsEvent.Excute(OnHpChange, hp);
        GameWindow.inst.PlayHpDownFace();
    }
}
