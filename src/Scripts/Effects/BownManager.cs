/*
 * Spawns explosion effects from prefabs at Bowns/bown{id} through the GameObject pool, then
 * parents, positions and plays them. Init must set the parent before GetBown is called. Pool keys
 * are "bown"+id, the same keys BownEffect uses when it returns itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BownManager : SingerObject<BownManager> {
	private Transform parent;
	private int effDepth;
	private string path ="Bowns/bown";
	private List<int> ids=new List<int>();

	public void Init(Transform _parent,int _effDepth){
		parent = _parent;
		effDepth = _effDepth;
	}

	public GameObject GetBown(int id,Vector3 pos,bool isLocal=true){
		// Every id ever requested is remembered so ReturnEffectsToPool can reach each of its
		// pools.
		if (!ids.Contains (id)) {
			ids.Add (id);
		}
		var source = GetSource (id);
		var go = SingerMonoObject<GameObjectPoolManager>.inst.GetGameObjectFromPool (source,"bown"+id);
		if (go==null) {
			Debug.LogError("没有对应ID的爆炸效果");
		} else {
			UtilsGameObject.SetParent (go, parent.gameObject, true);
			UtilsGameObject.SetPosition (go, pos, isLocal);
			var ef = go.GetComponent<BownEffect>();
			if (ef != null) {
				// The id is set before Play so the tween-finish callback returns the object to the
				// matching "bown"+id pool.
				ef.id=id;
				ef.Play (effDepth);
			}
		}
		return go;
	}

	public void ReturnEffectsToPool(){
		UtilsCollections.ListDoSomething<int> (ids, delegate(int id, int ind) {
			SingerMonoObject<GameObjectPoolManager>.inst.ReturnAllObjes ("bown" + id);
		});
	}

	public void ReturnPool(BownEffect ef){
		if (ef != null) {
			SingerMonoObject<GameObjectPoolManager>.inst.ReturnGameObjectPool(ef.gameObject,"bown"+ef.id);
		}
	}

	private GameObject GetSource(int id){
		return SingerObject<AssetsManager>.inst.Load<GameObject>(path+id, false);
	}
}
