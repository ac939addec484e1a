/*
 * Caches the sign page's list view, item template and Ok button by child path for Page_Sign to
 * wire.
 */
using UnityEngine;

public class Page_SignAutoProduce : Window 
{
	public ListView listView;

	public ListItem item;

	public CKButton Ok;

	protected override void DoInit()
	{
		listView = transform.Find("listView").GetComponent<ListView>();

		item = transform.Find("listView/item").GetComponent<ListItem>();

		Ok = transform.Find("Ok").GetComponent<CKButton>();
	}
}
