/*
 * Tracks currency balances per MoneyType in a dictionary saved under productName_Moneys. Init must
 * load it before balances are read or changed, because moneys is null until then. Every change
 * fires OnMoneyChange and an EventDispatcher event carrying {type, delta}, and Save writes the
 * balances back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MoneyManager :SingerObject<MoneyManager>{

	public Action<MoneyType,int> OnMoneyChange;
	public enum MoneyType{
		Money1 = 0
	}

	private string CacheName=Application.productName+"_Moneys";
	private Dictionary<int,int> moneys;

	//获取货币
	public int GetMoney(MoneyType typ=MoneyType.Money1){
		int ret=0;
		moneys.TryGetValue ((int)typ, out ret);
		return ret;
	}

	//消费
	public bool UseMoney(int value,MoneyType typ=MoneyType.Money1){
		// Spending fails with no change when the balance is short: with 50 owned, asking for 80
		// returns false, while with 80 owned, spending 80 leaves 0.
		if (IsEnoughMoney (value,typ)) {
			int money = GetMoney (typ);
			moneys[(int)typ] = money - value;
			UtilsEvent.Excute (OnMoneyChange,typ, -value);
			SingerObject<EventDispatcher>.inst.DispatchEvent (EventKey.OnMoneyChange,new int[]{(int)typ,-value});
			return true;
		}
		return false;
	}

	//增加货币
	public void AddMoney(int value,MoneyType typ=MoneyType.Money1){
		int money = GetMoney (typ);
		moneys [(int)typ] = money + value;
		UtilsEvent.Excute (OnMoneyChange,typ, value);
		//通知金币改变
		SingerObject<EventDispatcher>.inst.DispatchEvent (EventKey.OnMoneyChange,new int[]{(int)typ,value});
	}

	//判断是否足够
	public bool IsEnoughMoney(int value,MoneyType typ=MoneyType.Money1){
		return GetMoney (typ) >= value;
	}

	//存储
	public void Save(){
		UtilsTableData.SaveDatas<int,int> (CacheName, moneys);
	}

	//初始化
	public void Init(){
		moneys=UtilsTableData.GetIntIntDatasFromCache (CacheName);
	}
}
