/*
 * Lazily created purchase component that persists across scenes. OnPurchaseClicked reports success
 * for the given product id straight away through OnBuySuccess, RestorePurchases only logs, and
 * Init stores a flag.
 */
using System;
using UnityEngine;

public class PurchaseManager : MonoBehaviour 
{
	public Action OnInit;
	public Action<string> OnInitFailed;
	public Action<string> OnBuyFailed;
	public Action<string> OnBuySuccess;

	public string PackageId = string.Empty;

	private static PurchaseManager _inst;
	public static PurchaseManager inst
	{
		get 
		{
			// The first access creates a GameObject and keeps it through scene loads with
			// DontDestroyOnLoad.
			if(_inst == null)
			{
				GameObject go = new GameObject("PurchaseManager");
				_inst = go.AddComponent<PurchaseManager>();
				DontDestroyOnLoad(go);
			}
			return _inst;
		}
	}
	private bool isDefaultSet;
	public void Init(bool _isDefaultSet = true)
	{
		isDefaultSet = _isDefaultSet;
	}

	public void OnPurchaseClicked(string _productId)
	{
		if (OnBuySuccess != null) {
			OnBuySuccess (_productId);
		}
	}

	public void RestorePurchases()
	{
		Debug.LogError ("恢复购买");
	}
}
