/*
 * Pools plain objects by type name: pools holds idle instances in a queue, and useds lists the
 * ones handed out. GetFromPool reuses an idle instance or creates one with new T(). ReturnPool
 * moves one object back, ReturnAllObjes moves every handed-out object back, and CleanAllObjs
 * discards both collections for a key.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class ObjectPoolManager:SingerObject<ObjectPoolManager> {

	private Dictionary<string,Queue<object>> pools=new Dictionary<string,Queue<object>>();
	private Dictionary<string,List<object>> useds=new Dictionary<string ,List<object>>();

	public ObjectPoolManager (){

	}

	//取出一个对象
	public T GetFromPool<T>()where T:new(){
		string key=typeof(T).ToString();
		if (string.IsNullOrEmpty(key)) {
			return default(T);
		}
		if (!pools.ContainsKey(key)) {
			pools.Add(key,new Queue<object>());
			useds.Add (key, new List<object> ());
		}
		T t;
		if (pools[key].Count==0) {
			t=new T();
			useds[key].Add(t);
			return t;
		}
		try{
			t=(T)pools[key].Dequeue();
			useds[key].Add(t);
			return t;
		}catch(Exception){
			t=new T();
			useds[key].Add(t);
			return t;
		}
	}

	//归还一个对象
	public void ReturnPool<T>(T obj){
		if (obj==null) {
			return ;
		}
		// The key comes from the static type T, so an object returned through a base-typed
		// variable lands in a different pool from the one it came from.
		string key=typeof(T).ToString();
		if (string.IsNullOrEmpty(key)) {
			return;
		}
		if (!pools.ContainsKey(key)) {
			pools.Add(key,new Queue<object>());
			useds.Add (key, new List<object> ());
		}
		// These checks keep an object from sitting in the idle queue twice or staying listed as
		// handed out.
		if (!pools[key].Contains(obj)) {
			pools[key].Enqueue(obj);
		}
		if (useds[key].Contains (obj)) {
			useds[key].Remove(obj);
		}
	}

	//归还所有对象
	public void ReturnAllObjes<T>(){
		string key=typeof(T).ToString();
		ReturnAllObjes(key);
	}

	public void ReturnAllObjes(string key){
		if (string.IsNullOrEmpty (key)) {
			Debug.LogError("key == null");
			return;
		}
		if (!pools.ContainsKey (key)) {
			return;
		}
		UtilsCollections.ListDoSomething<object> (useds [key], delegate(object obj, int ind) {
			if(obj!=null&&!pools[key].Contains(obj)){
				pools [key].Enqueue (obj);
			}
		});
		useds [key].Clear ();
	}

	//清空特定对象池中的对象
	public void CleanAllObjs<T>(){
		string key=typeof(T).ToString();
		CleanAllObjs (key);
	}

	public void CleanAllObjs(string key){
		if (string.IsNullOrEmpty (key)) {
			Debug.LogError("key == null");
			return;
		}
		if (!pools.ContainsKey (key)) {
			return;
		}
		pools.Remove (key);
		useds.Remove (key);
	}
}
