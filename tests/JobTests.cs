/*
 * Plays the example end to end through Game.Run scripts and checks the flattened screens and the
 * standard-error log, one scenario per player-facing feature. Scripts are built from the shared
 * Play, Hit and Die pieces so hits land at known frames, at 50 frames per second. A save folder
 * made by Saved, or reused through Dir, carries coins and settings into a run and from one run
 * into the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// One test per job of the design, each through the example as a player plays it.
public class JobTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test and disposes it afterwards, so every save folder of the
    /// test is deleted then.
    /// </summary>
    public void Dispose() { Game.Clean(); }

    // First run of the day: sign in, tap the background, close the three guide pictures.
    const string Play = "frames 5;click Ok;frames 30;click BG;frames 30;click btn;click btn;click btn;";
    // A food of the running template (its id is random after the first) hits the princess.
    const string Hit = "collide girl food_0(Clone);collide girl food_1(Clone);collide girl food_2(Clone);";
    // One hit at 1 s, 6.2 s and 11.2 s of a run (the first food of each template): the third kills.
    const string Die = "frames 50;" + Hit + "frames 260;" + Hit + "frames 250;" + Hit + "frames 30;";
    /// <summary>
    /// The hits of Die, 5 frames sooner; it always follows a step that has already run 5 frames, so
    /// the first hit still comes 50 frames into the resumed or new run.
    /// </summary>
    const string DieAgain = "frames 45;" + Hit + "frames 260;" + Hit + "frames 250;" + Hit + "frames 30;";

    static int Num(string screen, string label)
    {
        // Reads the digits quoted after the label and a space: Money/Label "100" gives 100; with
        // no match the group is empty and int.Parse throws.
        return int.Parse(Regex.Match(screen, Regex.Escape(label) + " \"(\\d+)\"").Groups[1].Value);
    }

    // A save folder holding coins earned in earlier games.
    static string Saved(int coins)
    {
        var dir = Game.NewDir();
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"strings\":{\"ProtectedGirl_Moneys\":\"0:" + coins + "\"}}");
        return dir;
    }

    static int Count(string text, string part)
    {
        // Escaping makes dots, brackets and parentheses in the part count literally.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void Launch_ShowsMainPageCoinsMusicAndSignIn()
    {
        var g = Game.Run("frames 5;show");
        Assert.Contains("UIEngine(Clone)/windows/Page_Main(Clone)/BG (button)", g[0]);
        Assert.Contains("right_parent/Money/Label \"0\"", g[0]);
        Assert.Contains("audio: bgm0 (loop)", g[0]);
        Assert.Contains("windows/Page_Sign(Clone)/Ok (button)", g[0]);
        Assert.Contains("AlgorSdk: Init", g.Log);
        Assert.Contains("GooglePlay: signed in", g.Log);
    }

    [Fact]
    public void SignIn_MarksTodayAndOkAddsItsCoins()
    {
        var dir = Game.NewDir();
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), "{\"ints\":{\"Days\":1},\"strings\":{\"Date\":\"2000-01-01\"}}");
        // The save holds one signed day under an earlier date; the rows checked below are the
        // sprites this record gives the seven-day page.
        var g = Game.Run("frames 5;show;click Ok;frames 30;show", dir);
        var rows = Regex.Matches(g[0], @"item\(Clone\)/bg \[(\w+)\]").Select(m => m.Groups[1].Value);
        var days = Regex.Matches(g[0], @"item\(Clone\)/day \[(\w+)\]").Select(m => m.Groups[1].Value);
        Assert.Equal("day3,day2,day1,day1,day1,day1,day1", string.Join(",", rows));
        Assert.Equal("1,2,3,4,5,6,7", string.Join(",", days));
        // Ok adds 100 coins and closes the sign page.
        Assert.Equal(100, Num(g[1], "Money/Label") - Num(g[0], "Money/Label"));
        Assert.DoesNotContain("Page_Sign", g[1]);
    }

    [Fact]
    public void Play_TweensToGameWindowAndRunsTemplates()
    {
        var g = Game.Run("frames 5;click Ok;frames 30;click BG;frames 5;show;frames 30;show;click btn;click btn;click btn;frames 600;show");
        // 5 frames after BG the main page is still up and the game window is not; 30 frames later
        // the game window has replaced it, with zeroed labels and the guide.
        Assert.Contains("Page_Main(Clone)/BG", g[0]);
        Assert.DoesNotContain("GameWindow", g[0]);
        Assert.DoesNotContain("Page_Main", g[1]);
        foreach (var s in new[] { "score/Label \"0\"", "lvl/Label \"1/10\"", "hp/Label \"0/3\"", "money/Label \"0\"", "Page_Guide(Clone)" })
            Assert.Contains(s, g[1]);
        Assert.Contains("game/foodPool/food_", g[2]);
        // 600 frames after the guide closes the run is on level 2 of 10, with a score between 150
        // and 190.
        Assert.Contains("lvl/Label \"2/10\"", g[2]);
        Assert.InRange(Num(g[2], "score/Label"), 150, 190);
        Assert.EndsWith("UPLTV: banner shown cr_banner\n", g.Log);
    }

    [Fact]
    public void Guide_TapsThroughPicturesThenRunGoesOn()
    {
        var g = Game.Run("frames 5;click Ok;frames 30;click BG;frames 30;show;click btn;show;click btn;frames 50;show;click btn;frames 50;show;" +
            "click btn_stop;frames 5;send AlgorAdsMain BtnEvent 1;frames 30;click BG;frames 30;show");
        // Each btn tap moves the guide to its next picture, and the score stays 0 while the guide
        // is up.
        Assert.Contains("Page_Guide(Clone)/sp [guide_1]", g[0]);
        Assert.Contains("Page_Guide(Clone)/sp2 [guide_text_1]", g[0]);
        Assert.Contains("sp [guide_2]", g[1]);
        Assert.Contains("sp2 [guide_text_3]", g[2]);
        Assert.Contains("score/Label \"0\"", g[2]);
        Assert.DoesNotContain("Page_Guide", g[3]);
        Assert.True(Num(g[3], "score/Label") > 0);
        // The stop button's ad answered with BtnEvent 1 returns to the main page, and the run
        // started again from BG shows no guide.
        Assert.DoesNotContain("Page_Guide", g[4]);
    }

    [Fact]
    public void Shield_MovesInBoxKnocksFoodsAndUsesBuffs()
    {
        var g = Game.Run(Play + "frames 50;touch began 270 480;touch moved 370 380;collide knight food_0(Clone);frames 10;show;" +
            "touch moved 2000 -1000;show;frames 125;collide knight food_4(Clone);collide knight food_5(Clone);frames 1;show;" +
            "frames 121;" + Hit + "frames 270;collide knight food_3(Clone);frames 1;show");
        // The drag puts the knight at 100,-300, and the food it hits ends right of x = 50, with
        // sound 7.
        Assert.Contains("game/knight @100,-300", g[0]);
        var food = Regex.Match(g[0], @"food_0\(Clone\) \[food_0\] @(-?\d+),");
        Assert.True(int.Parse(food.Groups[1].Value) > 50);
        Assert.Contains("CKSoundManager: play 7.mp3", g.Log);
        // A drag far off screen leaves the knight at its box edge, 270,-480.
        Assert.Contains("game/knight @270,-480", g[1]);
        // After foods 4 and 5 come an effect, 10 coins and sounds 4 and 6; the hit that follows
        // still leaves hp at 0/3.
        Assert.Contains("tipEffParent/bown3(Clone)", g[2]);
        Assert.Contains("money/Label \"10\"", g[2]);
        Assert.Contains("CKSoundManager: play 4.mp3", g.Log);
        Assert.Contains("CKSoundManager: play 6.mp3", g.Log);
        Assert.Contains("hp/Label \"0/3\"", g[3]);
    }

    [Fact]
    public void Damage_LowersHpThenDeathOpensReviveOnceThenRestart()
    {
        var g = Game.Run(Play + "frames 50;" + Hit + "show;frames 260;" + Hit + "frames 250;" + Hit + "frames 30;show;" +
            "click Countinue;frames 5;show;" + DieAgain + "show");
        // Each hit raises hp: after the first it reads 1/3, with the face, effect and sound 3
        // shown.
        Assert.Contains("hp/Label \"1/3\"", g[0]);
        Assert.Contains("hp/face [1_1a]", g[0]);
        Assert.Contains("effParent/bown10(Clone)", g[0]);
        Assert.Contains("audio: 3", g[0]);
        // The third hit fills hp to 3/3 and opens the revive page.
        Assert.Contains("hp/Label \"3/3\"", g[1]);
        Assert.Contains("Page_Revive(Clone)/Countinue (button)", g[1]);
        // Countinue logs the cr_respawn video, closes the page and resets hp; the next death opens
        // the restart page directly.
        Assert.DoesNotContain("Page_Revive", g[2]);
        Assert.Contains("hp/Label \"0/3\"", g[2]);
        Assert.Contains("UPLTV: rewarded video watched cr_respawn", g.Log);
        Assert.Contains("Page_Restart(Clone)", g[3]);
        Assert.DoesNotContain("Page_Revive", g[3]);
    }

    [Fact]
    public void Revive_CountsDownNoThanksAndTimeOutOpenRestartInterstitialEveryThird()
    {
        var g = Game.Run(Play + Die + "frames 150;show;click NoTanks;frames 30;show;click Restart;frames 5;show;" +
            DieAgain + "frames 320;show;click Restart;click btn_stop;frames 5;send AlgorAdsMain BtnEvent 2;" + DieAgain + "click NoTanks;frames 30;show");
        // 150 frames into the revive page its countdown shows 3.
        Assert.Contains("Page_Revive(Clone)/Cutdown \"3\"", g[0]);
        Assert.Contains("Page_Revive(Clone)/bread [3]", g[0]);
        // No thanks opens the restart page; Restart starts a new run.
        Assert.Contains("Page_Restart(Clone)", g[1]);
        Assert.DoesNotContain("Page_Revive", g[1]);
        Assert.DoesNotContain("Page_Restart", g[2]);
        // Left alone for 320 frames the countdown runs out and opens the restart page too.
        Assert.Contains("Page_Restart(Clone)", g[3]);
        Assert.DoesNotContain("Page_Revive", g[3]);
        Assert.Contains("Page_Restart(Clone)", g[4]);
        // Only one restart in this run logs the cr_chaping interstitial, after the interstitial
        // from the stop button.
        Assert.Equal(1, Count(g.Log, "UPLTV: interstitial shown cr_chaping"));
        Assert.InRange(g.Log.IndexOf("AlgorSdk: interstitial shown 5"), 0, g.Log.IndexOf("cr_chaping"));
    }

    [Fact]
    public void Restart_ShowsScoresCoinsUpgradesDoubleOnceRestartAndReturn()
    {
        var g = Game.Run(Play + "frames 50;" + Hit + "frames 150;collide knight food_5(Clone);frames 110;" + Hit + "frames 390;" + Hit +
            "frames 30;click NoTanks;frames 30;show;click Award;click Award;click Shield/Consume/sprite;frames 2;show;" +
            "click Restart;frames 5;show;" + DieAgain + "click NoTanks;frames 30;show;click Return;frames 30;show", Saved(100));
        // The run gets 10 game coins from food 5 before its death.
        int best = Num(g[0], "Page_Restart(Clone)/Score");
        Assert.Equal(best, Num(g[0], "Page_Restart(Clone)/BestScore"));
        Assert.Contains("GameMoney/Label \"10\"", g[0]);
        Assert.Contains("Award [ads1]", g[0]);
        // The first Award doubles the 10 game coins (+10), the second adds nothing, and the Shield
        // upgrade costs 100: 10 - 100 = -90.
        Assert.Equal(-90, Num(g[1], "Page_Restart(Clone)/Money/Label") - Num(g[0], "Page_Restart(Clone)/Money/Label"));
        Assert.Equal(1, Count(g.Log, "rewarded video watched cr_double"));
        Assert.Contains("Award [ads2]", g[1]);
        Assert.Contains("Shield/Level \"2\"", g[1]);
        Assert.Contains("Shield/Consume \"150\"", g[1]);
        Assert.DoesNotContain("Page_Restart", g[2]);
        // The run started by Restart is still under 5 points after 5 frames.
        Assert.True(Num(g[2], "score/Label") < 5);
        // The weaker second game leaves the best score as it was, and that best was posted.
        Assert.True(Num(g[3], "Page_Restart(Clone)/Score") < best);
        Assert.Equal(best, Num(g[3], "Page_Restart(Clone)/BestScore"));
        Assert.Contains("GooglePlay: score " + best + " posted", g.Log);
        Assert.Contains("Page_Main(Clone)/BG (button)", g[4]);
        Assert.DoesNotContain("GameWindow", g[4]);
        Assert.DoesNotContain("Page_Restart", g[4]);
    }

    [Fact]
    public void Pause_StopButtonShowsAlgorAdThenPausePageAndBackgroundPauses()
    {
        var g = Game.Run(Play + "frames 20;click btn_stop;frames 50;show;frames 50;show;send AlgorAdsMain BtnEvent 2;frames 60;show;" +
            "click btn_stop;frames 5;show;frames 50;show;click Resume;frames 50;show;pause;resume;frames 5;show;click Menu;frames 30;show");
        Assert.Contains("AlgorSdk: interstitial shown 5 style 1", g.Log);
        // The first stop tap shows a style 1 interstitial instead of the pause page, and the score
        // stays frozen while it is up; BtnEvent 2 lets the run go on.
        Assert.DoesNotContain("Page_Pause", g[0]);
        Assert.Equal(Num(g[0], "score/Label"), Num(g[1], "score/Label"));
        Assert.True(Num(g[2], "score/Label") > Num(g[1], "score/Label"));
        // A second stop tap in the same run opens the pause page directly, also freezing the
        // score.
        Assert.Contains("Page_Pause(Clone)/Resume (button)", g[3]);
        Assert.Contains("Page_Pause(Clone)/Menu (button)", g[3]);
        Assert.Equal(Num(g[3], "score/Label"), Num(g[4], "score/Label"));
        // After Resume the run goes on; sending the app to the background and back brings the
        // pause page up, and Menu goes to the main page.
        Assert.DoesNotContain("Page_Pause", g[5]);
        Assert.True(Num(g[5], "score/Label") > Num(g[4], "score/Label"));
        Assert.Contains("Page_Pause(Clone)/Resume (button)", g[6]);
        Assert.Contains("Page_Main(Clone)/BG (button)", g[7]);
        Assert.DoesNotContain("GameWindow", g[7]);
    }

    [Fact]
    public void Upgrades_BuyWithCoinsUpToMaxAndFreeCoinsCountDown()
    {
        const string w = "click Weight/Consume/sprite;";
        var g = Game.Run("frames 5;click Ok;frames 30;click Level;frames 5;show;" + w + "frames 5;show;" + w + w + w +
            "frames 30;show;click Award;frames 60;show;click Close;frames 20;click BG;frames 30;show", Saved(700));
        Assert.Contains("Weight/Level \"1\"", g[0]);
        Assert.Contains("Weight/Consume \"100\"", g[0]);
        Assert.Contains("Weight/Consume/sprite [up] (button)", g[0]);
        Assert.Contains("Weight/Level \"2\"", g[1]);
        Assert.Contains("Weight/Consume \"150\"", g[1]);
        Assert.Contains("LevelEffect/effect [levelup_", g[1]);
        // Weight starts at level 1 costing 100 and each level costs 50 more: 100 + 150 + 200 + 250
        // = 700, exactly the saved coins, reaches Max and turns the button off.
        Assert.Equal(-100, Num(g[1], "Money/Label") - Num(g[0], "Money/Label"));
        Assert.Contains("Weight/Level \"Max\"", g[2]);
        Assert.Contains("Weight/Consume \"Max\"", g[2]);
        Assert.Contains("Weight/Consume/sprite [upNot] (button off)", g[2]);
        Assert.Contains("Speed/Level \"1\"", g[2]);
        Assert.DoesNotContain("LevelEffect/effect", g[2]);
        Assert.Equal(-700, Num(g[2], "Money/Label") - Num(g[0], "Money/Label"));
        // The free Award pays 50 coins and gives way to a NoAward countdown at 09:59.
        Assert.Contains("NoAward/Label \"09:59\"", g[3]);
        Assert.DoesNotContain("Award (button)", g[3]);
        Assert.Equal(50, Num(g[3], "Money/Label") - Num(g[2], "Money/Label"));
        // With Weight at Max the run has 11 hit points instead of 3.
        Assert.Contains("hp/Label \"0/11\"", g[4]);
    }

    [Fact]
    public void Skins_BrowseByDragOrTapAndChosenSkinIsUsed()
    {
        var g = Game.Run("frames 5;click Ok;frames 30;click Skin;frames 5;show;drag ShieldTitle/Container -10 0;frames 30;click ShieldTitle/Buy;show;" +
            "click Princess/10004;frames 30;show;click PrincessTitle/Buy;click Close;frames 20;show;click Level;frames 5;show;click Close;frames 20;click BG;frames 30;show", Saved(1000));
        Assert.Contains("Shield/11000/Select [select]", g[0]);
        Assert.Contains("ShieldTitle/Select/Sprite [shield1]", g[0]);
        Assert.Contains("PrincessTitle/Select/Sprite [princess1]", g[0]);
        // After dragging the shield list left and pressing Buy, shield 11001 is the one marked.
        Assert.Contains("ShieldTitle/Select/Sprite [shield2]", g[1]);
        Assert.Contains("Shield/11001/Select [select]", g[1]);
        Assert.DoesNotContain("Shield/11000/Select", g[1]);
        // Tapping princess 10004 shows its 500 price and leaves it unmarked until bought.
        Assert.Contains("PrincessTitle/Buy/Label \"500\"", g[2]);
        Assert.DoesNotContain("Princess/10004/Select", g[2]);
        // Once bought, the girl's sprites switch to set 5, and the Level page and the run show the
        // chosen princess and shield.
        Assert.Contains("girl [5_run", g[3]);
        Assert.Contains("Princess/Sprite [5_1]", g[4]);
        Assert.Contains("Shield/Sprite [1]", g[4]);
        Assert.Contains("knight/icon [1]", g[5]);
        Assert.Contains("knight/ball_eff [ball1_", g[5]);
        Assert.Contains("girl [5_run", g[5]);
    }

    [Fact]
    public void Settings_SwitchesAreKeptAndButtonsReachServices()
    {
        var g = Game.Run("frames 5;click Ok;frames 30;click Setting;frames 5;show;click Sound/Switch;click Shock/Switch;frames 2;show;" +
            "click Rank;click Fb;click Extension;click Sound/Switch;frames 2;show;click Close;frames 5;show");
        Assert.Contains("Sound/Switch [on] (button)", g[0]);
        Assert.Contains("Shock/Switch [on] (button)", g[0]);
        // Sound off stops the looping music; turning it back on restarts it.
        Assert.Contains("Sound/Switch [off]", g[1]);
        Assert.Contains("Shock/Switch [off]", g[1]);
        Assert.DoesNotContain("audio: bgm0", g[1]);
        Assert.Contains("Sound/Switch [on]", g[2]);
        Assert.Contains("audio: bgm0 (loop)", g[2]);
        Assert.Contains("GooglePlay: leaderboard LEADERBOARD_ID_PLACEHOLDER shown", g.Log);
        Assert.Contains("Facebook: shared ProtectedGirl", g.Log);
        Assert.Matches("AlgorSdk: icon ad clicked 6-\\d+", g.Log);
        Assert.Contains("Page_Main(Clone)/BG (button)", g[3]);
        // A second run on the same folder finds the switches as they were left.
        var again = Game.Run("frames 5;click Setting;frames 5;show", g.Dir);
        Assert.Contains("Shock/Switch [off]", again[0]);
        Assert.Contains("Sound/Switch [on]", again[0]);
    }

    [Fact]
    public void BackKey_DoesEachPagesOwnBackAction()
    {
        // Escape, 30 frames, then a screen; the seven screens are checked in order below.
        const string k = "key escape;frames 30;show;";
        var g = Game.Run("frames 5;" + k + "click Ok;frames 30;click Level;frames 5;" + k + "click Skin;frames 5;" + k +
            "click Setting;frames 5;" + k + "click BG;frames 30;" + k + "click btn;click btn;click btn;frames 10;click btn_stop;frames 5;click btn_stop;frames 5;" + k +
            Die + "click NoTanks;frames 30;" + k);
        // Escape does nothing on the sign page, and on the Level, Skin and Setting pages it
        // returns to the main page.
        Assert.Contains("Page_Sign(Clone)", g[0]);
        for (int i = 1; i <= 3; i++)
        {
            Assert.Contains("Page_Main(Clone)/BG (button)", g[i]);
            Assert.DoesNotContain("Page_Level", g[i]);
            Assert.DoesNotContain("Page_Skin", g[i]);
            Assert.DoesNotContain("Page_Setting", g[i]);
        }
        // In the guide it moves on to the second picture; on the pause page it resumes the run; on
        // the restart page it returns to the main page.
        Assert.Contains("Page_Guide(Clone)/sp [guide_2]", g[4]);
        Assert.DoesNotContain("Page_Pause", g[5]);
        Assert.True(Num(g[5], "score/Label") > 0);
        Assert.Contains("Page_Main(Clone)/BG (button)", g[6]);
        Assert.DoesNotContain("Page_Restart", g[6]);
        Assert.DoesNotContain("GameWindow", g[6]);
    }

    [Fact]
    public void Saving_KeepsCoinsLevelsSkinsSettingsBestScoreAndSignDay()
    {
        // First run: a game is lost, a Weight level bought for 100, shield 11001 picked, both
        // switches turned off and the free 50 coins taken, on top of the saved 100.
        var dir = Game.Run(Play + Die + "click NoTanks;frames 30;show;click Return;frames 30;click Level;frames 5;click Weight/Consume/sprite;show;" +
            "click Close;frames 5;click Skin;frames 5;drag ShieldTitle/Container -10 0;frames 30;click Close;frames 5;" +
            "click Setting;frames 5;click Sound/Switch;click Shock/Switch;click Close;frames 5;pause;click Level;frames 5;click Award", Saved(100)).Dir;
        var g = Game.Run("frames 5;show;click Level;frames 5;show;click Close;frames 5;click Skin;frames 5;show;click Close;frames 5;" +
            "click Setting;frames 5;show;click Close;frames 5;click BG;frames 30;show", dir);
        Assert.DoesNotContain("Page_Sign", g[0]);
        // No sign page, as today's sign is done, and no audio, as Sound is off.
        Assert.DoesNotContain("audio:", g[0]);
        Assert.Contains("Weight/Level \"2\"", g[1]);
        Assert.Contains("Speed/Level \"1\"", g[1]);
        // 100 saved + 50 free - 100 for Weight = 50; the lost game adds no coins.
        Assert.Equal(100 + 50 - 100, Num(g[1], "Money/Label"));
        Assert.Contains("Shield/11001/Select [select]", g[2]);
        Assert.Contains("Sound/Switch [off]", g[3]);
        Assert.Contains("Shock/Switch [off]", g[3]);
        Assert.DoesNotContain("Page_Guide", g[4]);
        // The guide is skipped and the saved best score shows as a positive number with an m
        // suffix.
        Assert.Matches("hightScore \"[1-9]\\d*m\"", g[4]);
        Assert.Contains("knight/icon [1]", g[4]);
    }

    [Fact]
    public void Tasks_LoginAndGamesCompleteTasksOnceAndGiveRewards()
    {
        const string menu = "frames 30;click BG;frames 30;click btn_stop;frames 5;";
        var g = Game.Run("frames 5;click Ok;frames 30;click BG;frames 30;click btn;click btn;click btn;click btn_stop;frames 5;send AlgorAdsMain BtnEvent 1;" +
            menu + "click Menu;" + menu + "click Menu;frames 30;pause");
        var prefs = File.ReadAllText(Path.Combine(g.Dir, "PlayerPrefs.json"));
        // After the first run three tasks are done, record 1 is 3 and their rewards sit in Items.
        Assert.Contains("\"ProtectedGirl_TaskStatus\":\"1:1,2:1,3:1\"", prefs);
        Assert.Contains("\"ProtectedGirl_TaskRecordValue\":\"0:1,1:3\"", prefs);
        Assert.Contains("\"ProtectedGirl_Items\":\"10001:1,11001:1,10002:1\"", prefs);
        // A further game on the same save moves record 1 to 4 but leaves status and items as they
        // were, so tasks complete and pay only once.
        Game.Run("frames 5;click BG;frames 30;click btn_stop;frames 5;click Menu;frames 30;pause", g.Dir);
        prefs = File.ReadAllText(Path.Combine(g.Dir, "PlayerPrefs.json"));
        Assert.Contains("\"ProtectedGirl_TaskStatus\":\"1:1,2:1,3:1\"", prefs);
        Assert.Contains("\"ProtectedGirl_TaskRecordValue\":\"0:1,1:4\"", prefs);
        Assert.Contains("\"ProtectedGirl_Items\":\"10001:1,11001:1,10002:1\"", prefs);
    }

    [Fact]
    public void Ads_BannerInRunIconAdOnPagesRewardedVideoPaysAsker()
    {
        var g = Game.Run("frames 5;click Ok;frames 30;show;click Extension;click BG;frames 30;click btn;click btn;click btn;click btn_stop;frames 5;" +
            "send AlgorAdsMain BtnEvent 1;frames 30;show;click Setting;frames 30;show;click Close;frames 5;click Skin;frames 5;show;click Award;frames 5;show");
        Assert.Matches("Extension/Label \"Algor ad 6-\\d+\"", g[0]);
        Assert.Contains("Extension/Label2 \"Install\"", g[0]);
        Assert.Matches("AlgorSdk: icon ad clicked 6-\\d+", g.Log);
        var banner = Regex.Matches(g.Log, "UPLTV: banner (\\w+)").Select(m => m.Groups[1].Value).ToList();
        // Banner order in the log: shown twice, then hidden twice.
        Assert.Equal("shown,shown,hidden,hidden", string.Join(",", banner.Take(4)));
        Assert.Contains("Page_Main(Clone)/BG (button)", g[1]);
        Assert.Matches("Page_Setting\\(Clone\\)/Extension/Label \"Algor ad 6-\\d+\"", g[2]);
        Assert.Contains("Page_Setting(Clone)/Extension/Label2 \"Install\"", g[2]);
        Assert.Contains("UPLTV: rewarded video watched cr_50coins", g.Log);
        // On the skin page Award logs the cr_50coins video, pays 50 coins and gives way to the
        // NoAward countdown.
        Assert.Equal(50, Num(g[4], "Page_Skin(Clone)/Money/Label") - Num(g[3], "Page_Skin(Clone)/Money/Label"));
        Assert.Contains("Page_Skin(Clone)/NoAward/Label", g[4]);
    }

    [Fact]
    public void AlgorDemo_EachButtonWorks()
    {
        // The demo argument opens the SDK demo screen instead of the game.
        var g = Game.Run("frames 2;show;click ShowNormalAdsBtn;click InitAdsBtn;click ShowNormalAdsBtn;click ShowStyleAdsBtn;click InitAdsBtn;" +
            "click ShowStyleAdsBtn;click HideIconBtn;click InitIconBtn;click ShowIconBtn;frames 3;show;click HideIconBtn;frames 3;show;" +
            "click imgBtn;click txtBtn;send AlgorAdsMain BtnEvent 1;show;send AlgorAdsMain BtnEvent 2;show", null, "demo");
        Assert.Matches("Canvas/title \"Algor ad 6-\\d+\"", g[0]);
        Assert.Contains("Canvas/title2 \"Install\"", g[0]);
        // Two normal and two styled show taps leave two normal interstitials and one styled one in
        // the log.
        Assert.Equal(2, Count(g.Log, "AlgorSdk: interstitial shown 5 style 0"));
        Assert.Equal(1, Count(g.Log, "AlgorSdk: interstitial shown 5 style 1"));
        // Hiding the icon ad changes the title line.
        Assert.NotEqual(g[1].Split('\n').First(l => l.Contains("Canvas/title ")), g[2].Split('\n').First(l => l.Contains("Canvas/title ")));
        Assert.Matches("AlgorSdk: icon ad clicked 6-\\d+", g.Log);
        Assert.Matches("AlgorSdk: icon ad install 6-\\d+", g.Log);
        Assert.Contains("Canvas/testTxt \"点击菜单\"", g[3]);
        Assert.Contains("Canvas/testTxt \"点击返回\"", g[4]);
    }

    [Fact]
    public void Framework_EffectsAndFaceEndByTweenAndCountdownInARun()
    {
        var g = Game.Run(Play + "frames 50;" + Hit + "frames 10;show;frames 20;show");
        // Shown 10 frames after a hit, the effect and face are gone 20 frames later.
        Assert.Contains("effParent/bown10(Clone) [bown10_", g[0]);
        Assert.Contains("hp/face [1_1a]", g[0]);
        Assert.DoesNotContain("bown10", g[1]);
        Assert.DoesNotContain("hp/face", g[1]);
    }
}
