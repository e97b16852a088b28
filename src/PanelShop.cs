/*
 * Shows a tower-point store window over the main menu and turns its button clicks into in-app
 * purchases. Opening takes two steps: show asks the purchase manager for product data, and only
 * the success callback builds and slides in the window, while failure clears the shown flag. A
 * click stores the pressed button, starts a purchase for its list index and closes the window. The
 * success callback looks that button up again to credit points, save, and refresh the upgrade
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class PanelShop : MonoBehaviour
{
	public Transform			btSelector;
	public exButton				btClose;
	public exButton				btCloseX;

	/// <summary>
	/// A button's position in this list is both the product id it buys and the bundle credited on
	/// success, for indexes 0 to 3.
	/// </summary>
	public List<exButton>		btTps;		// TowerPoints
	
	
	MainMenu					mainMenu;
	bool						_isShow;
	public bool isShow
	{
		get
		{
			return _isShow;
		}
	}
	
	/// <summary>
	/// buyTps sets this and onSuccesPurchase reads it again, so it must still hold the clicked
	/// button when the purchase completes.
	/// </summary>
	exButton					exButtonToBuy;	// Покупка

	
	
	void Start()
	{
		btSelector.gameObject.SetActive(false);
		btClose.onClick += this.hide;
		btCloseX.onClick += this.hide;
		
		for(int i=0; i<btTps.Count; i++)
		{
			btTps[i].onClick += this.buyTps;
			btTps[i].onMouseDown += this.showGlow;
			btTps[i].onMouseOut += this.hideGlow;
		}
	}
	
	
	
	/// <summary>
	/// Реинициализировать интерфейс
	/// </summary>
	void initializeGUI()
	{
		initBT(btTps[0], 0);
		initBT(btTps[1], 1);
		initBT(btTps[2], 2);
		initBT(btTps[3], 3);
	}
	void initBT(exButton bt, int productID)
	{
	}
	void hideGlow(object sender, EventArgs e)
	{
		btSelector.gameObject.SetActive(false);
	}
	void showGlow(object sender, EventArgs e)
	{
		btSelector.gameObject.SetActive(true);
		Vector3 pos = (sender as exButton).transform.localPosition;
		pos.y -= 5.0f;
		btSelector.localPosition = pos;
	}
	
	
	void buyTps(object sender, EventArgs e)
	{
		this.exButtonToBuy = sender as exButton;
		// An index outside 0 to 3, including -1 for a button not in the list, starts no purchase,
		// but the window is still closed below.
		int idx = btTps.IndexOf(exButtonToBuy);
		if(idx==0)
		{
			IAPManagerAndroid.instance.buyProduct(0, onSuccesPurchase);
		}
		if(idx==1)
		{
			IAPManagerAndroid.instance.buyProduct(1, onSuccesPurchase);
		}
		if(idx==2)
		{
			IAPManagerAndroid.instance.buyProduct(2, onSuccesPurchase);
		}
		if(idx==3)
		{
			IAPManagerAndroid.instance.buyProduct(3, onSuccesPurchase);
		}
		this.hide(this, null);
	}
	void onSuccesPurchase()
	{
		// Bundles by index are 0 for 2500, 1 for 5500, 2 for 8000 and 3 for 18000 tower points.
		// Any other index credits nothing but still saves and refreshes.
		int idx = btTps.IndexOf(exButtonToBuy);
		if(idx==0)
		{
			Saves.curSaves.towerPointsAdd += 2500;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.towerpoints_bundle1");
		}
		if(idx==1)
		{
			Saves.curSaves.towerPointsAdd += 5500;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.towerpoints_bundle2");
		}
		if(idx==2)
		{
			Saves.curSaves.towerPointsAdd += 8000;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.towerpoints_bundle3");
		}
		if(idx==3)
		{
			Saves.curSaves.towerPointsAdd += 18000;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.towerpoints_bundle4");
		}
		
		Utilites.onUserBoughtSomething();
		Saves.save();
		mainMenu.map.panelUpgrade.updateCurItem();
		mainMenu.map.panelUpgrade.updateGUI();
	}

	public void hide(object sender, EventArgs e)
	{
		SoundManager.playWindow();
		// Slides the window 800 units up in world space over 0.7 s, the same time as the shadow
		// fade. The object is only deactivated when the tween completes.
		Vector3 to = new Vector3(0.0f, transform.position.y+800.0f, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms ().Prop (
			"position", to).OnComplete(this.hideOnComplete));
		mainMenu.backBg.hideShadow(0.7f);
	}
	void hideOnComplete()
	{
		_isShow = false;
		gameObject.SetActive(false);
	}
	
	public void show(MainMenu mainMenu)
	{
		_isShow = true;
		this.mainMenu = mainMenu;
		IAPManagerAndroid.instance.requestProductData(this.onIAPSuccess, this.onIAPFail, true);
	}
	void onIAPSuccess()
	{
		initializeGUI();
		showWindow();
	}
	void onIAPFail()
	{
		_isShow = false;
	}
	void showWindow()
	{
		gameObject.SetActive(true);
		
		mainMenu.backBg.showShadow();
		SoundManager.playWindow();
		
		// Starts the window 800 units above the camera and aligned with it on x, then eases it
		// down to the camera's height with an overshoot.
		Utilites.setLocalPosY(transform, mainMenu.camera.transform.localPosition.y+800.0f);
		Utilites.setLocalPosX(transform, mainMenu.camera.transform.localPosition.x);
		Vector3 to = transform.localPosition;
		to.y  = mainMenu.camera.transform.localPosition.y;
		HOTween.To (transform, 0.7f, new TweenParms().Prop ("localPosition", to).Ease(EaseType.EaseOutBack));
		Utilites.setPosZ(mainMenu.backBg.transform, transform.position.z + 1.0f);
	}
}
