/*
 * Shows a list of data as NGUI rows cloned from a template ListItem and kept in a pool for reuse.
 * SetData sends every current row to the pool, then for each element takes a pooled row or clones
 * a new one, displays the element and refreshes the grid and scroll view. Clicking a row reaches
 * ClickItem, which marks it selected and raises OnClickEvent with its index. Awake fills in the
 * scroll view, grid, template and row parent when they are not set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ListView : MonoBehaviour
{
    /// <summary>
    /// 当点击
    /// </summary>
    public Action<int> OnClickEvent;//index

    /// <summary>
    /// 当进行初始化而需要进行一些设置
    /// </summary>
    public Action<ListItem> OnInitItemEvent;

    /// <summary>
    /// 当进行数据显示而需要进行一些设置
    /// </summary>
    public Action<ListItem,object> OnDisplayItemEvent;

    public UIScrollView sv;
    public UIGrid grid;
    // 如果有setdata传进来，那么必须要指定一个item资源
    public ListItem itemSources;
    private Transform itemParent;
    private List<ListItem> items = new List<ListItem>();
    /// <summary>
    /// Inactive rows waiting for reuse; rows are never destroyed.
    /// </summary>
    private List<ListItem> pools = new List<ListItem>();

    /// <summary>
    /// 当前选中的那一项
    /// </summary>
    public int curIndex = -1;
    public void SetData<T>(List<T> list)
    {
        // The rows return to the pool in display order, and GetNewItem takes from the front, so
        // the same rows come back in the same order. For example, with 3 rows and new data of 2
        // items, the first two are reused and the third stays hidden.
        ReturnPools();
        UtilsCollections.ListDoSomething(list, delegate (T d, int ind) {
            ListItem ite = GetNewItem();
            AddItem(ite);
            ite.OnDisplay(d);
        });
        Fresh();
    }

    public void SetSelected(int index)
    {
        curIndex = index;
        UtilsCollections.ListDoSomething(items, delegate (ListItem it, int ind) {
            if(it != null)
            {
                // Exactly the row at curIndex is marked; an index of -1 or out of range clears
                // every marker.
                it.SetBeSelected(curIndex == ind);
            }
        });
    }

    /// <summary>
    /// 通过i获取ListItem的 index
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int GetItemIndex(ListItem item)
    {
        if(item == null)
        {
            return -1;
        }
        return items.IndexOf(item);
    }

    /// <summary>
    /// 获取单个listitem
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public ListItem GetListItem(int index)
    {
        return UtilsCollections.GetByIndex(items, index);
    }

    /// <summary>
    /// 刷新，当SetData的数据量变化时，需要进行刷新界面
    /// </summary>
    public void Fresh()
    {
        UtilsNGUI.FreshGrid(grid);
        UtilsNGUI.FreshScrollView(sv);
    }

    void AddItem(ListItem item,bool needFresh = false)
    {
        if(item != null)
        {
            items.Add(item);
            UtilsGameObject.SetActive(item, true);
            if (itemParent != null)
            {
                // Moving the row to the last child makes the hierarchy order follow the order rows
                // were added, including pooled rows that were children before.
                item.transform.SetSiblingIndex(itemParent.childCount - 1);
            }
        }
        if(needFresh)
        {
            Fresh();
        }
    }

    void RemoveItem(ListItem item,bool needFresh = false)
    {
        ReturnPool(item);
        if(needFresh)
        {
            Fresh();
        }
    }

    void ReturnPools()
    {
        var len = items.Count;
        for(int i = 0;i < len;i ++)
        {
            // The Contains check keeps a row from entering the pool twice.
            if(pools.Contains(items[i])==false)
            {
                pools.Add(items[i]);
            }
            UtilsGameObject.SetActive(items[i], false);
        }
        items.Clear();
    }

    void ReturnPool(ListItem item)
    {
        if(item != null)
        {
            if(pools.Contains(item)==false)
            {
                pools.Add(item);
            }
            if(items.Contains(item))
            {
                items.Remove(item);
            }
            UtilsGameObject.SetActive(item, false);
        }
    }

    ListItem GetNewItem()
    {
        ListItem rt = null;
        // Without a template, null is returned and no row is made.
        if(itemSources ==null)
        {
            return rt;
        }
        if (pools.Count == 0)
        {
            // Only new clones get DoInit; pooled rows keep the wiring from their first init.
            rt = UtilsGameObject.Clone(itemSources.gameObject).GetComponent<ListItem>();
            UtilsGameObject.SetParent(rt.gameObject, itemParent.gameObject);
            rt.DoInit(this);
        }
        else
        {
            rt = pools[0];
            pools.RemoveAt(0);
        }
        return rt;
    }

    public void ClickItem(ListItem item)
    {  
        // A row that is not in the list gives -1, which clears the selection and still raises the
        // event with -1.
        int ind = GetItemIndex(item);
        SetSelected(ind);
        UtilsEvent.Excute(OnClickEvent, ind);
    }

    void Awake()
    {
        if(sv == null)
        {
            sv = this.gameObject.GetComponentInChildren<UIScrollView>(true);
        }
        if(grid == null)
        {
            grid = this.gameObject.GetComponentInChildren<UIGrid>(true);
        }
        if(itemSources == null)
        {
            // A template found among the children is turned off so that it never shows as a row
            // itself.
            itemSources = this.gameObject.GetComponentInChildren<ListItem>(true);
            if (itemSources != null)
            {
                itemSources.gameObject.SetActive(false);
            }
        }
        // Rows go under the grid when there is one, otherwise under the template's own parent.
        if(grid != null)
        {
            itemParent = grid.transform;
        }
        else if(itemSources != null)
        {
            itemParent = itemSources.transform.parent;
        }
    }
}
