/*
 * Xunit tests that drive the game's singleton managers and UI pages in the test process, asserting
 * on coins, items, skins, tasks, sign-in days and saved values. InProcess resets culture and the
 * persistent data path before each test, and its helpers initialise the singletons and the page
 * scene. Tests share SingerObject singletons, static page instances and PlayerPrefs, so event
 * handlers are removed before a test ends. Scene, Items and Money are called in that order
 * wherever a page is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// In-process tests share the game's static state: each starts with its own empty PlayerPrefs folder.
public abstract class InProcess
{
    /// <summary>
    /// Runs once when the test assembly loads, before any test class is built. The constructor
    /// repeats it for every test instance, so each test gets a new data folder.
    /// </summary>
    [ModuleInitializer]
    internal static void Fresh()
    {
        // Fixes number and date formatting to the invariant culture, so label text such as "250"
        // and the "yyyy-MM-dd" dates compare the same on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // CreateTempSubdirectory makes a new, uniquely named folder under the temp path with the
        // "pg" prefix on every call.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("pg").FullName);
    }

    protected InProcess() { Fresh(); }

    /// <summary>
    /// The balance after this call is whatever Init leaves plus coins. The Saving test relies on
    /// Init reloading the last saved balance.
    /// </summary>
    protected static MoneyManager Money(int coins)
    {
        var m = SingerObject<MoneyManager>.inst;
        m.Init();
        m.AddMoney(coins);
        return m;
    }

    protected static void Items()
    {
        // Also used as a reload step: calling it again after Save makes both managers read back
        // their saved state.
        SingerObject<ItemManager>.inst.Init();
        SingerObject<SkinManager>.inst.Init();
    }

    // The UI root and the two scripts the pages ask for, as ProtectedEntry's object holds them (not awake, so no Test()).
    protected static void Scene()
    {
        SingerObject<UIManager>.inst.Init();
        // Only the first call builds the object; later tests reuse the same ProtectedEntry and
        // CacheDate.
        if (ProtectedEntry.inst != null) return;
        var go = new GameObject("ProtectedEntry");
        go.SetActive(false);
        ProtectedEntry.inst = go.AddComponent<ProtectedEntry>();
        // Assigned directly to the static because the inactive object never ran the component's
        // own startup.
        CacheDate.instance = go.AddComponent<CacheDate>();
    }

    /// <summary>
    /// SendMessage calls OnClick on the object's components directly and ignores colliders, so a
    /// disabled collider does not block it. DontRequireReceiver keeps a missing handler from
    /// logging an error.
    /// </summary>
    protected static void Click(Component c) { c.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
    protected static string Sprite(Component c) { return c.GetComponent<UISprite>().spriteName; }
}

public class RuleTests : InProcess
{
    /// <summary>
    /// The Theme skin type is the one these tests treat as shield skins, with item ids from 11000.
    /// </summary>
    static readonly SkinClassify.SkinType Shield = SkinClassify.SkinType.Theme;

    [Fact]
    public void Coins_EnoughNotEnoughSpentAdded()
    {
        var m = Money(0);
        var changes = new List<int>();
        // Records the signed amount of each change. A failed UseMoney must add nothing, so the
        // list is expected to be {100, -60}: 41 is refused when only 40 remains.
        Action<MoneyManager.MoneyType, int> seen = (t, v) => changes.Add(v);
        m.OnMoneyChange += seen;
        Assert.False(m.IsEnoughMoney(1));
        Assert.False(m.UseMoney(1));
        m.AddMoney(100);
        Assert.True(m.IsEnoughMoney(100));
        Assert.True(m.UseMoney(60));
        Assert.False(m.UseMoney(41));
        Assert.Equal(40, m.GetMoney());
        Assert.Equal(new[] { 100, -60 }, changes);
        // The manager outlives this test, so the handler is removed.
        m.OnMoneyChange -= seen;
    }

    [Fact]
    public void SkinAndItemIds_AndUnlockByOwnedItem()
    {
        Items();
        var skins = SingerObject<SkinManager>.inst;
        var items = SingerObject<ItemManager>.inst;
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, skins.skins[SkinClassify.SkinType.None]);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, skins.skins[Shield]);
        // Item id is a per-type base plus the skin index: Theme 11000 + 3 = 11003, None 10000 + 2
        // = 10002. The next two asserts map 11003 back to its type and index.
        Assert.Equal(11003, skins.GetSkinItemId(Shield, 3));
        Assert.Equal(10002, skins.GetSkinItemId(SkinClassify.SkinType.None, 2));
        Assert.Equal(Shield, skins.GetItemSkinType(11003));
        Assert.Equal(3, skins.GetItemSkinId(11003));
        // Skin 0 counts as unlocked without owning an item.
        Assert.True(skins.IsUnlock(Shield, 0));
        Assert.False(skins.IsUnlock(Shield, 3));
        var changed = new List<int>();
        Action<int, int> seen = (id, n) => changed.Add(id);
        items.OnItemCountChange += seen;
        items.AddItem(11003, 1);
        items.AddItem(11003, 1);
        items.OnItemCountChange -= seen;
        // The event fires on every AddItem, including repeats of the same id.
        Assert.Equal(new[] { 11003, 11003 }, changed);
        Assert.Equal(2, items.GetItemCount(11003));
        // Owning item 11003 unlocks Theme skin 3. The None skin 3 stays locked because item 10003
        // is not owned.
        Assert.True(skins.IsUnlock(Shield, 3));
        Assert.False(skins.IsUnlock(SkinClassify.SkinType.None, 3));
    }

    [Fact]
    public void Upgrades_NotEnoughCoinsShowsUpNotAndBuysNothing()
    {
        Scene();
        Items();
        var m = Money(120);
        // At speed level 4 the next upgrade costs 250, which is more than 120, so the button shows
        // "upNot" and the click must leave the coins and the level unchanged.
        CacheDate.instance.Speed = 4;
        var p = Page_Level.inst;
        p.Show();
        Assert.Equal("250", p.SpeedConsume.text);
        Assert.Equal("upNot", Sprite(p.Speed));
        Assert.False(p.Speed.GetComponent<BoxCollider>().enabled);
        Click(p.Speed);
        Assert.Equal(120, m.GetMoney());
        Assert.Equal("4", p.SpeedLevel.text);
        Assert.Equal(4, CacheDate.instance.Speed);
        p.Hide();
    }

    [Fact]
    public void SkinPage_LockedSkinShowsPriceAndBuyUnlocksAndChoosesIt()
    {
        Scene();
        Items();
        var m = Money(150);
        CacheDate.instance.ShieldSkin = 11000;
        var s = Page_Skin.inst;
        s.Show();
        // One frame lets the shield row build. row[2] is the selected slot ("shield"), and row[3]
        // holds skin 11001, shown locked with its "1_1" picture.
        UnityHost.Frame();
        var row = MoveShield.instance._list;
        Assert.Equal("11001", row[3].name);
        Assert.Equal("lock", Sprite(row[3]));
        Assert.Equal("1_1", Sprite(row[3].Find("Skin")));
        Assert.Equal("shield", Sprite(row[2]));
        Click(row[3]);
        // Twenty frames let the row scroll until 11001 sits in the selected slot.
        UnityHost.Frames(20);
        Assert.Equal("11001", row[2].name);
        Assert.True(s.ShieldBuy.gameObject.activeSelf);
        Assert.False(s.ShieldSelect.activeSelf);
        Assert.Equal("100", s.ShieldLabel.text);
        Assert.Equal("buy", Sprite(s.ShieldBuy));
        // Showing a skin does not select it until it is bought.
        Assert.Equal(11000, CacheDate.instance.ShieldSkin);
        Click(s.ShieldBuy);
        // 150 - 100 = 50. Buying unlocks the skin, selects it and hides the buy button.
        Assert.Equal(50, m.GetMoney());
        Assert.True(SingerObject<SkinManager>.inst.IsUnlock(Shield, 1));
        Assert.Equal(11001, CacheDate.instance.ShieldSkin);
        Assert.False(s.ShieldBuy.gameObject.activeSelf);
        Assert.Equal("50", s.Money.text);
        Click(row[3]);
        UnityHost.Frames(20);
        // The next skin costs 200, which is more than 50, so the button shows "nobuy" and the
        // click buys nothing.
        Assert.Equal("200", s.ShieldLabel.text);
        Assert.Equal("nobuy", Sprite(s.ShieldBuy));
        Click(s.ShieldBuy);
        Assert.Equal(50, m.GetMoney());
        Assert.False(SingerObject<SkinManager>.inst.IsUnlock(Shield, 2));
        s.Hide();
    }

    [Fact]
    public void Tasks_LoginAndGamesCompleteEachTaskOnceWithItsReward()
    {
        Items();
        var t = SingerObject<TaskManager>.inst;
        var items = SingerObject<ItemManager>.inst;
        t.Init();
        var done = new List<int>();
        Action<object> seen = o => done.Add(((Task)o).id);
        SingerObject<EventDispatcher>.inst.AddEvent(EventKey.NotifyTaskComplete, seen);
        // Type 1 with value 0 completes no task.
        t.NotifyCheckCanComplete(1, 0);
        SingerObject<LoginManager>.inst.Init();
        SingerObject<LoginManager>.inst.Login();
        SingerObject<LoginManager>.inst.Login();
        // The dispatched event carries the same pair of task type and value that
        // NotifyCheckCanComplete takes as arguments.
        SingerObject<EventDispatcher>.inst.DispatchEvent(EventKey.CheckTaskCanComplete, new[] { 1, 1 });
        t.NotifyCheckCanComplete(1, 2);
        t.NotifyCheckCanComplete(1, 3);
        t.NotifyCheckCanComplete(1, 5);
        SingerObject<EventDispatcher>.inst.RemoveEvent(EventKey.NotifyTaskComplete, seen);
        // Only three task ids complete, each once, although values 3 and 5 are reported again
        // later. Each task adds its reward item once.
        Assert.Equal(new[] { 1, 2, 3 }, done);
        Assert.Equal(1, items.GetItemCount(10001));
        Assert.Equal(1, items.GetItemCount(11001));
        Assert.Equal(1, items.GetItemCount(10002));
        // The type value keeps the last reported number, 5.
        Assert.Equal(5, t.GetTypeValue(1));
        Assert.True(t.IsCompleted(TaskList.inst.list[2]));
        var m = Money(0);
        // A reward id of 20001 pays coins of MoneyType 1 rather than adding an item.
        t.CompleteTask(new Task { id = 4, rewardId = 20001, rewardCount = 100 });
        Assert.Equal(100, m.GetMoney((MoneyManager.MoneyType)1));
    }

    [Fact]
    public void Vibration_OnlyWhenOnAndKept()
    {
        var shake = SingerObject<ShakeManager>.inst;
        shake.Init();
        int before = UnityHost.vibrations;
        shake.Shake();
        shake.IsOpenShake = false;
        shake.Shake();
        // UnityHost.vibrations counts device vibrations; the Shake call made while off adds none.
        Assert.Equal(before + 1, UnityHost.vibrations);
        shake.Init();
        // After Init reloads, the switch is still off, although Save was never called.
        Assert.False(shake.IsOpenShake);
    }

    [Fact]
    public void IconAd_PlaysWithNoPageListening()
    {
        var go = new GameObject("AlgorAdsMain");
        go.SetActive(false);
        var ads = go.AddComponent<AlgorAdsMain>();
        ads.iconAdC = go.AddComponent<IconAdComponent>();
        ads.iconAdC.vp = go.AddComponent<UnityEngine.Video.VideoPlayer>();
        // The fields are wired while the object is inactive, so the components see them once it is
        // activated.
        ads.eve = go.AddComponent<AlgorPauseEvent>();
        var errors = new List<string>();
        // Collects exceptions logged from any thread during the two frames the ad runs.
        Application.LogCallback seen = (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
        Application.logMessageReceivedThreaded += seen;
        go.SetActive(true);
        UnityHost.Frames(2);
        Application.logMessageReceivedThreaded -= seen;
        Assert.Empty(errors);
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void DynamicFood_FollowsTheGameStatusUntilDestroyed()
    {
        var food = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Foods/food_0")).GetComponent<FoodDynamic>();
        food.Init();
        var events = SingerObject<EventDispatcher>.inst;
        food.rbody.isKinematic = true;
        events.DispatchEvent("GameStatusChange", CKGame.GameStatus.Gaming);
        // A Gaming status turns the food's rigidbody from kinematic to dynamic.
        Assert.False(food.rbody.isKinematic);
        UnityEngine.Object.Destroy(food.gameObject);
        food.rbody.isKinematic = true;
        events.DispatchEvent("GameStatusChange", CKGame.GameStatus.Gaming);
        // Once the food is destroyed, the same event must leave the body untouched.
        Assert.True(food.rbody.isKinematic);
    }

    static CacheDate Launch()
    {
        var go = new GameObject("CacheDate");
        // On an active object, AddComponent runs the component's startup at once. The object is
        // then deactivated so no frame updates follow.
        var c = go.AddComponent<CacheDate>();
        go.SetActive(false);
        return c;
    }

    [Fact]
    public void SignIn_CountsADayAtTheFirstLaunchOfEachDayAndPaysTheRowsInTurn()
    {
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        var c = Launch();
        // With empty prefs, the first launch signs in, counts day 1 and stores today's date.
        Assert.True(c.isSign);
        Assert.Equal(1, c.Days);
        Assert.Equal(today, PlayerPrefs.GetString("Date"));
        c = Launch();
        Assert.False(c.isSign);
        Assert.Equal(1, c.Days);
        // Backdating the stored date makes the next launch count a new day.
        PlayerPrefs.SetString("Date", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        c = Launch();
        Assert.True(c.isSign);
        Assert.Equal(2, c.Days);
        Assert.Equal(today, PlayerPrefs.GetString("Date"));
        Scene();
        var m = Money(0);
        foreach (var day in new[] { 7, 8 })
        {
            // Days is set one short with yesterday's date, so this launch reaches day 7 or day 8.
            PlayerPrefs.SetInt("Days", day - 1);
            PlayerPrefs.SetString("Date", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
            Launch();
            var page = Page_Sign.inst;
            page.Show();
            page.Show();
            // The rows cycle through seven days: day 7 uses row 6 and day 8 uses row 0. The
            // current row shows "day2", earlier rows "day3" and later rows "day1", which row 3
            // checks.
            int row = day == 7 ? 6 : 0;
            Assert.Equal("day2", Sprite(page.listView.GetListItem(row).transform.Find("bg")));
            Assert.Equal(day == 7 ? "day3" : "day1", Sprite(page.listView.GetListItem(3).transform.Find("bg")));
            Click(page.Ok);
            // Day 7 pays 500 and day 8 pays 50 more, giving 550.
            Assert.Equal(day == 7 ? 500 : 550, m.GetMoney());
            Assert.False(page.gameObject.activeSelf);
            UnityEngine.Object.Destroy(page.gameObject);
        }
    }

    [Fact]
    public void Saving_ManagersReadBackWhatWasSavedOnly()
    {
        Items();
        var items = SingerObject<ItemManager>.inst;
        var skins = SingerObject<SkinManager>.inst;
        var tasks = SingerObject<TaskManager>.inst;
        tasks.Init();
        var m = Money(70);
        items.AddItem(11002, 1);
        // Index 1 holds the Theme skin, which GetCurSkinId(Shield) reads back.
        skins.curSkins[1] = 2;
        tasks.NotifyCheckCanComplete(1, 1);
        m.Save();
        items.Save();
        skins.Save();
        tasks.Save();
        // These three changes come after the saves and must be lost on reload.
        m.AddMoney(5);
        items.AddItem(11003, 1);
        tasks.NotifyCheckCanComplete(1, 3);
        Items();
        tasks.Init();
        m.Init();
        Assert.Equal(70, m.GetMoney());
        Assert.Equal(1, items.GetItemCount(11002));
        Assert.Equal(0, items.GetItemCount(11003));
        Assert.Equal(2, skins.GetCurSkinId(Shield));
        Assert.True(tasks.IsCompleted(TaskList.inst.list[1]));
        Assert.False(tasks.IsCompleted(TaskList.inst.list[2]));
        Assert.Equal(1, tasks.GetTypeValue(1));
    }
}
