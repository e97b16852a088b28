// Stand-in for the store's billing (IAPManagerAndroid): answers unpaid unless a test sets testAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPManagerAndroid
{
	private static IAPManagerAndroid _instance;
	public static IAPManagerAndroid instance
	{
		get
		{
			if (_instance == null)
				_instance = new IAPManagerAndroid();
			return _instance;
		}
	}

	public List<string> products = new List<string>();
	// Only a test sets this; then purchases answer paid.
	public bool testAnswersPaid;

	// Answers with the product list: 12 products, ids 0..11.
	public void requestProductData(Action onSuccess, Action onFail, bool b)
	{
		products.Clear();
		for (int i = 0; i < 12; i++)
			products.Add(i.ToString());
		if (onSuccess != null)
			onSuccess();
	}

	public void buyProduct(int productId, Action onSuccess = null)
	{
		if (!testAnswersPaid)
		{
			Debug.Log("purchase " + productId + ": not paid");
			return;
		}
		Debug.Log("purchase " + productId + ": paid");
		if (onSuccess != null)
			onSuccess();
	}
}
