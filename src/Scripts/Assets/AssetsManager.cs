/*
 * Loads assets by path, trying Resources first and then an AssetBundle file under
 * persistentDataPath, and can instantiate the result; LoadText and GC build on this.
 */
using UnityEngine;
using System.IO;

public class AssetsManager : SingerObject<AssetsManager>{

	public T Load<T>(string path,bool instantiate_ = false) where T:Object{
		var ret = Resources.Load<T> (path);
		if (ret == null) {
			ret = LoadAb<T>(path);
		}
		if (ret == null) {
			return null;
		}
		if (instantiate_) {
			ret = GameObject.Instantiate(ret) as T;
		}
		return ret ;
	}

	//加载文本文件
	public string LoadText(string path,string defaultValue=null){
		var tmp = Load<TextAsset> (path);
		if (tmp != null) {
			return tmp.text;
		}
		return defaultValue;
	}

	//清空NGUI资源
	public void GC(){
		Resources.UnloadUnusedAssets ();
	}
	private T LoadAb<T>(string path) where T: Object{
		// For path "Bowns/bown3" this opens persistentDataPath/resources/Bowns/bown3 and loads the
		// asset named bown3; Unload(false) frees the bundle but keeps that loaded asset.
		var ab = AssetBundle.LoadFromFile (Application.persistentDataPath+"/"+"resources/"+path);
		if (ab != null) {
			var asset = ab.LoadAsset<T>(Path.GetFileName(path));
			ab.Unload(false);
			return asset;
		}
		return null;
	}
}
