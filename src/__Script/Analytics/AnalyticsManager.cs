using UnityEngine;

public class AnalyticsManager : SingerObject<AnalyticsManager> {

	/// <summary>
	/// Each type is sent with a value, e.g. CKGame sends GameTimes with 1 per start.
	/// </summary>
	public enum AnalyticsType{
		Install,//安装
		EnterApp,//进入游戏
		ClickBanner,//点击横幅广告
		ClickVideo,//点击插屏广告
		Score,//记录得分
		GameTime,//游戏时长（用于播放视频广告）
		GameTimes,//游戏次数
		StopTimes//游戏暂停次数（观看BUG自动暂停）
	}

	public void SendAnalytics(AnalyticsManager.AnalyticsType type,int value){
	}
}
