/*
 * One row in a ListView. The view calls DoInit a single time, when it clones the row, to wire the
 * click and the display and init events. OnDisplay then stores each new data object and raises the
 * display event. Rows also carry a per-row dictionary of extra named objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListItem:MonoBehaviour
{
    private object data;
    private ListView view;
    private Dictionary<string, object> customObjs = new Dictionary<string, object>();

    public Action<ListItem, object> OnDisplayEvent;// 当显示时候，需要设置数据进来
    public Action<ListItem> OnInitEvent;// 当初始化时候


    // view使用的变量
    public GameObject beSelected;// 选中的那个按钮;

    public void AddCustomObj(string key, object obj)
    {
        if (key != null)
        {
            // A null key is ignored, and an existing key is overwritten.
            customObjs[key] = obj;
        }
    }

    public void RemoveCustomObj(string key)
    {
        if (key != null && customObjs.ContainsKey(key))
        {
            customObjs.Remove(key);
        }
    }

    public T GetCustomObj<T>(string key)
    {
        object obj = UtilsCollections.GetByKey(customObjs, key);
        return UtilsObjectTransform.TransformObj<object, T>(obj);
    }

    /// <summary>
    /// 获取显示的数据
    /// </summary>
    public T GetData<T>()
    {
        if (data == null)
        {
            return default(T);
        }
        // A data object of another type throws an InvalidCastException; null data returns
        // default(T).
        return (T)data;
    }

    /// <summary>
    /// 进行显示
    /// </summary>
    /// <param name="_data">需要显示的数据</param>
    public virtual void OnDisplay(object _data)
    {
        data = _data;
        UtilsEvent.Excute(OnDisplayEvent, this, _data);
    }

    public void SetBeSelected(bool flag)
    {
        UtilsGameObject.SetActive(beSelected,flag);
    }

    // 当进行一次初始化
    public virtual void DoInit(ListView _view)
    {
        view = _view;
        UtilsGameObject.SetActive(beSelected, false);

        UtilsNGUI.SetOnClick(this.gameObject, delegate (GameObject go) {
            if (view != null)
            {
                view.ClickItem(this);
            }
        });
        // The view's display event is read at each call, so later changes to it reach this row.
        this.OnDisplayEvent = delegate (ListItem it, object obj) {
            UtilsEvent.Excute(view.OnDisplayItemEvent, it, obj);
        };
        // The init event is copied once here, so later changes to the view's OnInitItemEvent do
        // not reach this row.
        this.OnInitEvent = view.OnInitItemEvent;
        UtilsEvent.Excute(this.OnInitEvent, this);
    }
}
