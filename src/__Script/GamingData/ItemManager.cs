/*
 * Holds the item table from ItemList and the player's item counts, saved under productName_Items.
 * It broadcasts count changes both through its own Actions and through EventDispatcher. Init loads
 * the table and then the counts, and counts are written back only when Save is called. Ids fall
 * into ranges set by the ItemType bounds: at or below 10000 are normal items, 10001 to 20000 are
 * skins, and 20001 to 30000 are money.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemManager : SingerObject<ItemManager> {

	public Action<int,int> OnItemCountChange;
	public Action<int,int> OnUseItem;

	public enum ItemType{
		Normal = 10000,
		Skin = 20000,
		Money = 30000
	}

	private string CacheName=Application.productName+"_Items";
	private Dictionary<int,Item> items=new Dictionary<int, Item> ();
	private Dictionary<int ,int > itemCounts=new Dictionary<int, int> ();

	public bool IsNormalItem(int id){
		return id <= (int)ItemType.Normal;
	}

	public bool IsSkin(int id){
		// For example, 11003 is a skin: it is not at or below 10000, but it is at or below 20000.
		return id <= (int)ItemType.Skin && !IsNormalItem (id);
	}

	public bool IsMoney(int id){
		return id <= (int)ItemType.Money && id > (int)ItemType.Skin;
	}

	//根据道具的类型获取道具Id列表
	public List<int> GetItemIdsByType(ItemType type){
		List<int> ids = new List<int> ();
		int intType = (int)type;
		UtilsCollections.DicDoSomething<int, Item> (items,delegate(int k, Item v) {
			if(k<=intType){
				ids.Add(k);
			}
		});
		return ids;
	}

	public void Init(){
		ReloadTable ();
		ReloadUserData();
	}

	//获取道具数量
	public int GetItemCount(int id){
		int count = 0;
		// Ids with no entry read as 0, because TryGetValue leaves count at its default.
		itemCounts.TryGetValue (id, out count);
		return count;
	}

	//获取道具名
	public string GetItemName(int id){
		Item item = GetItem (id);
		if (item != null) {
			return item.name;
		}
		return string.Empty;
	}

	//获取道具描述
	public string GetItemDesc(int id){
		Item item = GetItem (id);
		if (item != null) {
			return item.desc;
		}
		return string.Empty;
	}

	//根据Id获取道具对象
	public Item GetItem(int id){
		if (items.ContainsKey (id)) {
			return items [id];
		}
		return null;
	}

	//增加道具
	public void AddItem(int id,int count){
		if (itemCounts.ContainsKey(id)) {
			// The count is added as given, so a negative count lowers the total; listeners receive
			// {id, count}.
			itemCounts [id] = itemCounts [id] + count;
		} else {
			itemCounts[id]=count;
		}
		//发送数量变化的事件
		UtilsEvent.Excute (OnItemCountChange, id, count);
		SingerObject<EventDispatcher>.inst.DispatchEvent (EventKey.OnItemCountChange,new int[]{id,count});
	}

	//使用道具
	public void UseItem(int id,int count){
		// Only ids already present are changed, and the count is reduced as given. Listeners get
		// -count for the change and count for the use.
		if (itemCounts.ContainsKey (id)) {
			itemCounts [id] = itemCounts [id] - count;
			UtilsEvent.Excute (OnItemCountChange,id , -count);
			SingerObject<EventDispatcher>.inst.DispatchEvent (EventKey.OnItemCountChange,new int[]{id,-count});
			UtilsEvent.Excute (OnUseItem,id,count);
			SingerObject<EventDispatcher>.inst.DispatchEvent (EventKey.OnUseItem,new int[]{id,count});
		}
	}

	//存储
	public void Save(){
		UtilsTableData.SaveDatas<int,int>(CacheName,itemCounts);
	}

	//加载数据表到内存中
	public void ReloadTable(){
		items.Clear ();
		ItemList list =ItemList.inst;
		if (list != null) {
			UtilsCollections.ListDoSomething<Item>(list.list,delegate(Item it, int ind) {
				if(it!=null){
					// A later entry with the same id overwrites an earlier one.
					items[it.id]=it;
				}
			});
		}
	}

	//加载用户数据
	public void ReloadUserData(){
		itemCounts=UtilsTableData.GetIntIntDatasFromCache (CacheName);
	}
}
