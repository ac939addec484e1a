/*
 * Shows the daily sign-in reward list and pays the current day's reward. DoInit fixes the current
 * day and sets item handlers that mark past, current and future days. DoShow fills the list with
 * each DailySettingList value. Ok credits that day's value to Money1, clears CacheDate.isSign and
 * hides the page.
 */
using System.Collections.Generic;
using UnityEngine;


#region 自动生成
public class Page_Sign : Page_SignAutoProduce
{
    # region Singleton
    static Page_Sign _inst;
    private static string UIPath
    {
        get
        {
            return "Page_Sign";
        }
    }
    public static Page_Sign inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = obj.AddComponent<Page_Sign>();
            }
            return _inst;
        }
    }
    #endregion

    protected override void DoInit()
    {
        base.DoInit();
        int day = CacheDate.instance.Days;
        // Wraps the stored day count onto the reward list, 1-based: with 7 entries, day 9 gives (8
        // % 7) + 1 = 2. The value is computed once here and captured by both handlers.
        day = (day - 1) % DailySettingList.inst.list.Count + 1;
        Ok.OnClick = (go) =>
        {
            SingerObject<MoneyManager>.inst.AddMoney(DailySettingList.inst.list[day - 1].value, MoneyManager.MoneyType.Money1);
            CacheDate.instance.isSign = false;
            Hide();
        };

        listView.OnInitItemEvent = it =>
        {
            it.AddCustomObj("bg", it.transform.Find("bg").GetComponent<UISprite>());
            it.AddCustomObj("day", it.transform.Find("day").GetComponent<UISprite>());
        };
        listView.OnDisplayItemEvent = (it, obj) =>
        {
            int num = listView.GetItemIndex(it) + 1;
            // bg is "day2" for the current day, "day3" for earlier days and "day1" for later ones.
            SetSprite(it.GetCustomObj<UISprite>("bg"), day == num ? "day2" : day > num ? "day3" : "day1");
            SetSprite(it.GetCustomObj<UISprite>("day"), num.ToString());
        };

    }

    protected override void DoShow()
    {
        List<int> list = new List<int>();
        for(int i = 0; i < DailySettingList.inst.list.Count;i++)
        {
            list.Add(DailySettingList.inst.list[i].value);
        }
        listView.SetData(list);
    }

	protected override void ReLoad()
	{
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}

    public override void DoPauseKey()
    {
    }
}
#endregion
