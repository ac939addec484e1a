/*
 * Base game driver that holds a status state machine (UnStart, Gaming, Stop, Over), the score and
 * the start time. Subclasses override the Do* hooks. Stop, Over, Continue, StartGame and
 * RestartGame each set status first, then call the hook, then invoke the matching public Action.
 * Update and FixedUpdate forward to DoUpdate and DoFixedUpdate only while Gaming, so stopping or
 * ending freezes subclass per-frame logic.
 */
using UnityEngine;
using System;

//一个游戏的抽象类
public class CKGame : MonoBehaviour {

	//游戏状态
	public enum GameStatus{
		UnStart,
		Gaming,
		Stop,
		Over
	}

	public Action OnStop;
	public Action OnStart;
	public Action OnContinue;
	public Action OnOver;
	public Action OnReset;

	//游戏开始时间
	public long gameStartTime;

	public GameStatus status;

	public int score;

	protected virtual void DoOver(){}
	protected virtual void DoResetGame(){}
	protected virtual void DoStartGame(){}
	protected virtual void DoConinue(){}
	protected virtual void DoStop(){}
	protected virtual void DoUpdate(){}
	protected virtual void  DoFixedUpdate(){}

	public void Stop(){
		if (status == GameStatus.Gaming) {
			status = GameStatus.Stop;
			DoStop ();
			UtilsEvent.Excute (OnStop);
			SendStatistics(AnalyticsManager.AnalyticsType.StopTimes,1);
		}
	}

	/// <summary>
	/// Over has no guard, so it runs from any status, including on repeated calls.
	/// </summary>
	public void Over(){
		status = GameStatus.Over;
		DoOver();
		UtilsEvent.Excute (OnOver);
	}

	public void RestartGame(){
		status = GameStatus.UnStart;
		DoResetGame ();
		UtilsEvent.Excute (OnReset);
		// RestartGame has just set status to UnStart, so this StartGame call always passes its
		// guard.
		StartGame ();
	}

	public void StartGame(){
		// Starting is allowed only from UnStart or Over; a stopped game has to use Continue
		// instead.
		if (status == GameStatus.UnStart||status==GameStatus.Over) {
			status = GameStatus.Gaming;
			gameStartTime=UtilsTime.GetNowSecond();
			score=0;
			DoStartGame();
			UtilsEvent.Excute (OnStart);
			// The task check below reports the recorded GameTimes value plus one, so a stored 4
			// becomes 5, which can complete any task that needs 5 games.
			SendStatistics(AnalyticsManager.AnalyticsType.GameTimes,1);
			//通知判断任务是否完成（尝试游戏任务）
			SingerObject<TaskManager>.inst.NotifyCheckCanComplete((int)TaskManagerDriver.TaskType.GameTimes,SingerObject<TaskManager>.inst.GetTypeValue((int)TaskManagerDriver.TaskType.GameTimes)+1);
		}
	}



	public void Continue(){
		if (status == GameStatus.Stop) {
			status = GameStatus.Gaming;
			DoConinue ();
			UtilsEvent.Excute (OnContinue);
		}
	}

	public void UnStart(){
		status = GameStatus.UnStart;
	}

	public bool isStop{get{ return status == GameStatus.Stop; }}
	public bool isGaming{get{ return status == GameStatus.Gaming; }}
	// Update is called once per frame
	void Update () {
		if (status != GameStatus.Gaming) {
			return;
		}
		DoUpdate ();
	}

	void FixedUpdate(){
		if (status != GameStatus.Gaming) {
			return;
		}
		DoFixedUpdate ();
	}

	protected void SendStatistics(AnalyticsManager.AnalyticsType type,int value){
		SingerObject<AnalyticsManager>.inst.SendAnalytics (type, value);
	}
}
