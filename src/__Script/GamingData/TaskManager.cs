/*
 * Completes table-driven tasks from progress reports and hands out their rewards. Each report is
 * int[]{type, value} and arrives either through NotifyCheckCanComplete or through the
 * CheckTaskCanComplete event that Init registers. Every task of that type that is not yet
 * completed and whose threshold is at most value gets completed, and then the highest value seen
 * for the type is recorded. Completion status and recorded values are loaded from cached data on
 * Init and written only by Save. Callers report GetTypeValue(type) + 1, so each report moves that
 * type forward by one.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskManager : SingerObject<TaskManager> {

	//数据表数据
	private Dictionary<int,Task> tasks=new Dictionary<int, Task>();
	//任务类型
	private Dictionary<int,TaskClassify> taskTypes=new Dictionary<int, TaskClassify>();

	//完成情况（0*未完成，1*已完成，2*已领取
	private Dictionary<int ,int > taskStatus=new Dictionary<int, int>();

	//任务类型的最大进度值
	private Dictionary <int,int> taskTypeValue=new Dictionary<int,int>();

	//存储任务完成情况的KEY
	private string CacheStatusName = Application.productName + "_TaskStatus";
	//存储任务最大进度的KEY
	private string CacheMaxValueName = Application.productName + "_TaskRecordValue";

	//加载数据
	public void Init(){
		ReloadFromTable ();
		SingerObject<EventDispatcher>.inst.AddEvent (EventKey.CheckTaskCanComplete,CheckTaskCanComplete);
	}

	//获取一个任务的描述
	public string GetDesc(Task task){
		if (task == null) {
			return string.Empty;
		}
		TaskClassify tc= UtilsCollections.GetByKey(taskTypes,task.type);
		if (tc == null) {
			return string.Empty;
		}
		// The task type's desc is a format string, and the task's value fills {0}.
		return string.Format (tc.desc,task.value);
	}

	//任务是否已经完成
	public bool IsCompleted(Task task){
		if (task == null) {
			return false;
		}
		int complete = UtilsCollections.GetByKey (taskStatus,task.id);
		return complete == 1;
	}

	//事件派发
	//通知判断任务是否可以完成
	public void NotifyCheckCanComplete(int type,int val){
		CheckTaskCanComplete (new int[]{type,val});
	}

	//最大进度值
	public int GetTypeValue(int type){
		return UtilsCollections.GetByKey (taskTypeValue,type);
	}

	//完成一个任务
	public void CompleteTask(Task t){
		// Status is set before rewards are handed out, so a report fired from a reward listener
		// will not complete this task a second time.
		taskStatus[t.id] = 1;
		//给玩家奖励
		SingerObject<EventDispatcher>.inst.DispatchEvent(EventKey.NotifyTaskComplete,t);
		// A money reward is turned into a MoneyType by subtracting the Skin bound from rewardId;
		// any other rewardId is granted as an item.
		if (SingerObject<ItemManager>.inst.IsMoney (t.rewardId)) {
			//玩家获得金币
			SingerObject<MoneyManager>.inst.AddMoney (t.rewardCount, (MoneyManager.MoneyType)(t.rewardId - (int)ItemManager.ItemType.Skin));
		} else {
			SingerObject<ItemManager>.inst.AddItem (t.rewardId, t.rewardCount);
		}
	}

	//回调主体-------------
	//检查任务是否可以完成
	private void CheckTaskCanComplete(object obj){
		if (obj != null) {
			int[] param = (int[])obj;
			if(param!=null&&param.Length >= 2){
				int type=param[0];
				int value=param[1];
				List<Task> _tasks=SingerObject<TaskManager>.inst.GetTypeAllTask(type);
				UtilsCollections.ListDoSomething<Task>(_tasks,delegate(Task t, int ind) {
					if((t.value <= value)&&!IsCompleted(t)){
						CompleteTask(t);
					}
				});

				// Recording after the loop keeps GetTypeValue at the highest value seen, so
				// reports of 5 and then 3 leave it at 5.
				RecordType(type, value);
			}
		}
	}

	//以某个type查询该type的所有任务
	private List<Task> GetTypeAllTask(int type){
		List<Task> _tasks= new List<Task>();
		UtilsCollections.DicDoSomething<int,Task> (tasks,delegate(int k, Task v) {
			if(v!=null&&v.type ==type){
				_tasks.Add(v);
			}
		});
		return _tasks;
	}

	//获取数据表数据
	private void ReloadFromTable(){
		tasks.Clear ();
		taskTypes.Clear ();
		TaskList list =TaskList.inst;
		if (list != null) {
			UtilsCollections.ListDoSomething<Task>(list.list,delegate(Task t, int ind) {
				if(t!=null){
					tasks[t.id]=t;
				}
			});
		}

		TaskClassifyList tpList= TaskClassifyList.inst;
		if (tpList != null) {
			UtilsCollections.ListDoSomething<TaskClassify>(tpList.list,delegate(TaskClassify t, int ind) {
				if(t!=null){
					taskTypes[t.id]=t;
				}
			});
		}

		// Status and progress are reloaded along with the tables, which replaces any in-memory
		// changes that were not saved.
		taskStatus= UtilsTableData.GetIntIntDatasFromCache (CacheStatusName);
		taskTypeValue= UtilsTableData.GetIntIntDatasFromCache (CacheMaxValueName);
	}

	//记录某项type的最大value
	private void RecordType(int type,int value){
		int prevVal = GetTypeValue (type);
		if (prevVal >= value) {
			return;
		}
		taskTypeValue [type] = value;
	}

	//存储
	public void Save(){
		UtilsTableData.SaveDatas<int,int> (CacheStatusName,taskStatus);
		UtilsTableData.SaveDatas<int,int> (CacheMaxValueName,taskTypeValue);
	}
}
