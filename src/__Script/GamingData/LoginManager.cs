/*
 * Detects the first login of each calendar day by comparing today's short date string with the one
 * stored in PlayerPrefs. On a new day it raises the LoginDay task count by one and saves the date
 * at once.
 */
using UnityEngine;
using System;

public class LoginManager :SingerObject<LoginManager>{

	private string CacheName=Application.productName+"_Login";
	private string prevTimeStr;
	private string nowStr;

	//初始化
	public void Init(){
		prevTimeStr = PlayerPrefs.GetString (CacheName);
	}

	public void Login(){
        //每天第一次登录
		if (Check ()) {
			prevTimeStr=nowStr;
			//是否第一日登陆
			SingerObject<TaskManager>.inst.NotifyCheckCanComplete ((int)TaskManagerDriver.TaskType.LoginDay, SingerObject<TaskManager>.inst.GetTypeValue ((int)TaskManagerDriver.TaskType.LoginDay) + 1);
			Save ();
		}
	}

	private bool Check(){
		nowStr = DateTime.Now.ToString("d");
		return nowStr != prevTimeStr;
	}

	private void Save(){
		PlayerPrefs.SetString (CacheName, prevTimeStr);
	}
}
