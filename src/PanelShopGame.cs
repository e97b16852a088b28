/*
 * Runs the in-level store for the four ether kinds and keeps the level in MENU state while the
 * store is open. show stores the level's current state and switches it to MENU, then asks the
 * purchase manager for product data. continueShow builds and slides in the window, while
 * requestFailed puts the stored state back. Each color has a small and a large button that share
 * one buy method and one success callback. That callback credits both the running level and the
 * saved game, then finishes in onBuy.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class PanelShopGame : MonoBehaviour
{
	public GameObject			imgBlue;
	public GameObject			imgYellow;
	public BackBg				backBg;
	public Transform			btSelector;
	
	public exButton				btClose;
	public exButton				btCloseX;
	public exButton				btEtherRed1;
	public exButton				btEtherRed2;
	public exButton				btEtherBlue1;
	public exButton				btEtherBlue2;
	public exButton				btEtherYellow1;
	public exButton				btEtherYellow2;
	public exButton				btEtherRandom1;
	public exButton				btEtherRandom2;
	
	private Level				level;
	/// <summary>
	/// All four buy methods share this field. Each success callback compares it with the large
	/// button of its color to pick the bundle size, so it must still hold the clicked button when
	/// the purchase completes.
	/// </summary>
	private exButton			senderBuyButton;
	private GameState			prevState;
	
	/// <summary>
	/// count1 and count2 are the small and large single-color bundle sizes; count21 and count22 are
	/// the small and large random bundle sizes.
	/// </summary>
	private int					count1 = 3;
	private int					count2 = 12;
	private int					count21 = 4;
	private int					count22 = 15;
	
	
	
	void Start()
	{
		btSelector.gameObject.SetActive(false);
		btClose.onClick += this.hide;
		btCloseX.onClick += this.hide;
		btEtherRed1.onClick += this.buyRed;
		btEtherRed2.onClick += this.buyRed;
		btEtherBlue1.onClick += this.buyBlue;
		btEtherBlue2.onClick += this.buyBlue;
		btEtherYellow1.onClick += this.buyYellow;
		btEtherYellow2.onClick += this.buyYellow;
		btEtherRandom1.onClick += this.buyRandom;
		btEtherRandom2.onClick += this.buyRandom;
	}
	public void initializeGUI()
	{
		initBT(btEtherRed1, 	4);
		initBT(btEtherRed2, 	5);
		initBT(btEtherYellow1, 	6);
		initBT(btEtherYellow2, 	7);
		initBT(btEtherBlue1, 	8);
		initBT(btEtherBlue2, 	9);
		initBT(btEtherRandom1,	10);
		initBT(btEtherRandom2,	11);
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
	
	
	void buyRed(object sender, EventArgs e)
	{
		senderBuyButton = sender as exButton;
		// The large red button buys product 5 and any other sender buys product 4. Yellow uses
		// products 6 and 7, blue 8 and 9, and random 10 and 11, in the same pattern.
		if(sender == btEtherRed2)
		{
			IAPManagerAndroid.instance.buyProduct(5, buyRedSuccess);
		}
		else
		{
			IAPManagerAndroid.instance.buyProduct(4, buyRedSuccess);
		}
	}
	void buyRedSuccess()
	{
		int rashCount = count1;
		if(senderBuyButton==btEtherRed2)
		{
			rashCount = count2;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.red_bundle2");
		}
		else
		{
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.red_bundle1");
		}
		Utilites.onUserBoughtSomething();
		// Red goes to rashCount1 in both the level and the saves. Yellow uses rashCount3 and blue
		// rashCount2, the same slots that buyRandomSuccess fills.
		level.rashCount1 += rashCount;
		Saves.curSaves.rashCount1 += rashCount;
		this.onBuy();
	}

	
	void buyYellow(object sender, EventArgs e)
	{
		senderBuyButton = sender as exButton;
		if(sender == btEtherYellow2)
		{
			IAPManagerAndroid.instance.buyProduct(7, buyYellowSuccess);
		}
		else
		{
			IAPManagerAndroid.instance.buyProduct(6, buyYellowSuccess);
		}
	}
	void buyYellowSuccess()
	{
		int rashCount = count1;
		if(senderBuyButton==btEtherYellow2)
		{
			rashCount = count2;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.yellow_bundle2");
		}
		else
		{
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.yellow_bundle1");
		}
		Utilites.onUserBoughtSomething();
		Saves.curSaves.rashCount3 += rashCount;
		level.rashCount3 += rashCount;
		this.onBuy();
	}

	
	void buyBlue(object sender, EventArgs e)
	{
		senderBuyButton = sender as exButton;
		if(sender == btEtherBlue2)
		{
			IAPManagerAndroid.instance.buyProduct(9, buyBlueSuccess);
		}
		else
		{
			IAPManagerAndroid.instance.buyProduct(8, buyBlueSuccess);
		}
	}
	void buyBlueSuccess()
	{
		int rashCount = count1;
		if(senderBuyButton==btEtherBlue2)
		{
			rashCount = count2;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.blue_bundle2");
		}
		else
		{
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.blue_bundle1");
		}
		Utilites.onUserBoughtSomething();
		level.rashCount2 += rashCount;
		Saves.curSaves.rashCount2 += rashCount;
		this.onBuy();
	}

	
	void buyRandom(object sender, EventArgs e)
	{
		senderBuyButton = sender as exButton;
		if(sender == btEtherRandom2)
		{
			IAPManagerAndroid.instance.buyProduct(11, buyRandomSuccess);
		}
		else
		{
			IAPManagerAndroid.instance.buyProduct(10, buyRandomSuccess);
		}
	}
	void buyRandomSuccess()
	{
		int rashCount = count21;
		if(senderBuyButton==this.btEtherRandom2)
		{
			rashCount = count22;
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.random_bundle2");
		}
		else
		{
			FlurryManagerMy.logEventWithParameter("bought_IAP", "iap", "com.zalrizo.steampunktower.random_bundle1");
		}
		Utilites.onUserBoughtSomething();
		
		int r = 0;
		int w = 0;
		int b = 0;
		// Each unit is rolled on its own. If bombs are open, pr below 0.33 gives rashCount3.
		// Otherwise, if waves are open, pr between 0.17 and 0.67 gives rashCount2, and anything
		// else gives rashCount1. With both open, 0.2 gives rashCount3 and 0.5 gives rashCount2.
		// With only waves open, 0.2 gives rashCount2 but 0.1 gives rashCount1. With neither open,
		// every unit goes to rashCount1.
		for(int i=0; i<rashCount; i++)
		{
			float pr = UnityEngine.Random.Range(0.0f, 1.0f);
			if(pr<0.33f && Saves.curSaves.isBombOpen)
			{
				b++;
			}
			else if(pr<0.67f && Saves.curSaves.isWaveOpen && pr>0.17f)
			{
				w++;
			}
			else
			{
				r++;
			}
		}
		Saves.curSaves.rashCount1 += r;
		level.rashCount1 += r;
		Saves.curSaves.rashCount2 += w;
		level.rashCount2 += w;
		Saves.curSaves.rashCount3 += b;
		level.rashCount3 += b;
		this.onBuy();
	}
	void onBuy()
	{
		// Saves first so the credited counts are written, then closes the store and redraws the
		// level's interface.
		Saves.save();
		this.hide(this, null);
		this.level.updateGUI();
	}
	
	
	
	public void hide()
	{
		this.hide(null, null);
	}
	void hide(object sender, EventArgs e)
	{
		this.backBg.hideShadow(0.7f);
		SoundManager.playWindow();
		Vector3 to = new Vector3(0.0f, transform.position.y+800.0f, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms().Prop("position", to).OnComplete(this.hideOnComplete));
		// The state is put back at once, not when the 0.7 s slide-out ends.
		this.level.state = this.prevState;
	}
	void hideOnComplete()
	{
		gameObject.SetActive(false);
	}
	
	
	
	public void show(Level level)
	{
		this.level = level;
		// hide and requestFailed restore prevState, so it has to be captured before the state
		// switches to MENU.
		prevState = level.state;
		level.state = GameState.MENU;
		
		IAPManagerAndroid.instance.requestProductData(this.continueShow, this.requestFailed, true);
	}
	void continueShow()
	{
		this.initializeGUI();
		// Blue buttons show only when isWaveOpen is set and yellow buttons only when isBombOpen is
		// set. Otherwise the matching placeholder image shows instead.
		imgBlue.gameObject.SetActive(!Saves.curSaves.isWaveOpen);
		imgYellow.gameObject.SetActive(!Saves.curSaves.isBombOpen);
		btEtherBlue1.gameObject.SetActive(Saves.curSaves.isWaveOpen);
		btEtherBlue2.gameObject.SetActive(Saves.curSaves.isWaveOpen);
		btEtherYellow1.gameObject.SetActive(Saves.curSaves.isBombOpen);
		btEtherYellow2.gameObject.SetActive(Saves.curSaves.isBombOpen);
		gameObject.SetActive(true);
		backBg.showShadow();
		SoundManager.playWindow();
		// Starts the window 800 units above the camera and aligned with it on x, then eases it to
		// local y 0.
		Utilites.setLocalPosY(transform, level.camera.transform.localPosition.y+800.0f);
		Utilites.setLocalPosX(transform, level.camera.transform.localPosition.x);
		Vector3 to = transform.localPosition;
		to.y  = 0.0f;
		HOTween.To(transform, 0.7f, new TweenParms().Prop("localPosition", to).Ease(EaseType.EaseOutBack));
	}
	void requestFailed()
	{
		level.state = this.prevState;
	}
}
