/*
 * Groups skin item ids by SkinType and keeps the selected skin for each type, saved as an int list
 * indexed by (int)type. A skin item id encodes both parts as 10000 + 1000*type + skinId.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinManager : SingerObject<SkinManager> {

	private string CacheName=Application.productName+"_CurSkins";
	public Dictionary<SkinClassify.SkinType,List<int>> skins;
	public List<int> curSkins;

	//初始化
	public void Init(){
		List<int> ids = SingerObject<ItemManager>.inst.GetItemIdsByType (ItemManager.ItemType.Skin);
		skins=new Dictionary<SkinClassify.SkinType, List<int>> ();
		curSkins = UtilsTableData.GetIntListFromCache (CacheName);
		// With no saved selection, two zero entries are added for the slots read by GetCurSkinId;
		// skin id 0 always counts as unlocked.
		if (curSkins.Count == 0) {
			for(int i=0;i<2;i++){
				curSkins.Add(0);
			}
		}
		int baseId = (int)ItemManager.ItemType.Normal;
		//分类皮肤
		UtilsCollections.ListDoSomething<int> (ids, delegate(int id, int ind) {
			SkinClassify.SkinType type = GetItemSkinType(id);
			if(!skins.ContainsKey(type)){
				skins[type]=new List<int>();
			}
			// Only the skin id is stored, so item 11003 goes into type 1's list as 3.
			skins[type].Add(id%(baseId/10));
		});
	}

	//当前选择的皮肤
	public int GetCurSkinId(SkinClassify.SkinType type){
		return UtilsCollections.GetByIndex (curSkins, (int)type);
	}

	//是否已经解锁
	public bool IsUnlock(SkinClassify.SkinType type,int id){
		if (id == 0) {
			return true;
		}
		return SingerObject<ItemManager>.inst.GetItemCount (GetSkinItemId(type,id)) > 0;
	}

	//根绝皮肤类型和Id，获取道具Id
	public int GetSkinItemId(SkinClassify.SkinType type,int id){
		int baseId = (int)ItemManager.ItemType.Normal;
		// For example, type 1 and id 3 give 10000 + 1000 + 3 = 11003, the reverse of
		// GetItemSkinType and GetItemSkinId.
		return baseId + baseId / 10*(int)type + id;
	}

	//根据道具id，获取皮肤类型
	public SkinClassify.SkinType GetItemSkinType(int itemId){
		itemId = (itemId - (int)ItemManager.ItemType.Normal) / 1000;
		return (SkinClassify.SkinType)itemId;
	}

	//根绝道具id，获取皮肤id
	public int GetItemSkinId(int itemId){
		return itemId % 1000;
	}

	//存储
	public void Save(){
		UtilsTableData.SaveDatas<int> (CacheName, curSkins);
	}

}
