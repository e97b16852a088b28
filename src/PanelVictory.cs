/*
 * Runs the level-complete screen. show logs the completion, rolls a one-unit ether reward, works
 * out stars and tower points, writes them into the saves and slides the panel in. The ether reward
 * and any star-based points are granted only for stars or clears not held before. Money, health
 * and new-achievement points are added on every clear. When the entrance tween ends the level
 * saves its progress, and OK loads the congratulations scene after the last campaign level or the
 * main menu otherwise.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class PanelVictory : MonoBehaviour
{
	public exButton				btShowAd;
	
	public exSpriteFont			txtAward;
	public exSprite				tower;
	public exSpriteFont			textSummary;
	public exSpriteFont			textCompleteLevel;				// complete level
	public exSpriteFont			textSaveMoney;					// save money
	public exSpriteFont			textSaveTower;					// save towers
	public exSpriteFont			textAchivements;				// Achivements
	public exSprite				line;
	public exSpriteFont			textTowerPoints;				// points
	
	public exSpriteFont			txtNumCompleteLevel;
	public exSpriteFont			txtNumSaveMoney;
	public exSpriteFont			txtNumSaveTower;
	public exSpriteFont			txtNumAchivements;
	
	public exSpriteFont			txtPoints;
	
	public exSpriteFont			txtEtherium;
	public exSpriteFont			txtEtheriumText;
	public exSprite				iconEtherium;

	
	public exButton				btOk;
	
	int							starsCount;					// count of stars in this level
	int							tpTotal;					// total tower points
	
	
	
	/// <summary>
	/// The ad button is shown only outside challenge levels, for users not flagged as under age,
	/// once isEyeOpen is set and an ad is available.
	/// </summary>
	private void showBtFreeEther()
	{
		if(!Utilites.isUserUnderAge && !Level.isChallenge)
		{
			if(Saves.curSaves.isEyeOpen)
			{
				if(SuperSonicAdManager.superSonicAvailable)
				{
					btShowAd.gameObject.SetActive(true);
				}
			}
		}
	}
	private void hideBtFreeEther()
	{
		btShowAd.gameObject.SetActive(false);
	}
	

	public void show(Level level)
	{
		if(level.levelManager.isChallenge)
		{
			FlurryManagerMy.logEvent("complete_challenge_level" + (Level.levelIndex+1).ToString());
		}
		else
		{
			FlurryManagerMy.logEvent("complete_level" + (Level.levelIndex+1).ToString());
		}
		
		level.state = GameState.LEVEL_COMPLETE;
		level.disableGUI();
		level.showLevelWaveText();
		
		
		// The vector holds one ether unit as x for red, y for blue or z for yellow, and is all
		// zero when the level gives none.
		Vector3 etherCount = this.genereateEtherium(txtEtherium, txtEtheriumText, iconEtherium, txtEtherium.gameObject);
		int etherRed = Mathf.RoundToInt(etherCount.x);
		int etherBlue = Mathf.RoundToInt(etherCount.y);
		int etherYellow = Mathf.RoundToInt(etherCount.z);
		// Challenge ether goes straight into the saves. Campaign ether goes into the level counts,
		// which the campaign branch below copies over the saved counts, so this step must stay
		// before that copy.
		if(Level.isChallenge)
		{
			if(Saves.curSaves.starsChallenge[Level.levelIndex]==0)
			{
				Saves.curSaves.rashCount1 += etherRed;
				Saves.curSaves.rashCount2 += etherBlue;
				Saves.curSaves.rashCount3 += etherYellow;
			}
		}
		else
		{
			if(Saves.curSaves.stars[Level.levelIndex]==0)
			{
				level.rashCount1 += etherRed;
				level.rashCount2 += etherBlue;
				level.rashCount3 += etherYellow;
			}
		}
		
		
		int tpCompleteLevel = 20;
		int tpSaveMoney = 0;
		int tpSaveTower = 0;
		int starsPreviously = 0;
		if(Level.isChallenge)
		{
			starsPreviously = Saves.curSaves.starsChallenge[Level.levelIndex];
			if(starsPreviously==0)
			{
				starsCount = 1;
				tpCompleteLevel = LevelChallengeSettings.towerPoints;
				Saves.curSaves.starsChallenge[Level.levelIndex] = 1;
			}
			else
			{
				starsCount = 0;
			}
		}
		else
		{
			// Money points are money/300 capped at 100, so 4500 gives 15 and 30000 or more gives
			// 100. Health points are health/10 rounded down, so 57 gives 5.
			tpSaveMoney = level.money/300;
			if(tpSaveMoney>100)
			{
				tpSaveMoney = 100;
			}
			tpSaveTower = Mathf.FloorToInt(level.health/10.0f);
			Saves.curSaves.rashCount1 = level.rashCount1;
			Saves.curSaves.rashCount2 = level.rashCount2;
			Saves.curSaves.rashCount3 = level.rashCount3;
			starsPreviously = Saves.curSaves.stars[Level.levelIndex];
			// Only stars not held before are paid. Reaching 3 stars with 1 already held pays
			// towerPoints2 plus towerPoints3. A result no better than before leaves the default of
			// 20.
			if(level.health >= level.levelManager.healthStars3)
			{
				starsCount = 3;
				if(starsPreviously==2)
				{
					tpCompleteLevel = level.levelManager.towerPoints3;
				}
				else if(starsPreviously==1)
				{
					tpCompleteLevel = level.levelManager.towerPoints2 + level.levelManager.towerPoints3;
				}
				else if(starsPreviously==0)
				{
					tpCompleteLevel = level.levelManager.towerPoints1 + level.levelManager.towerPoints2 + level.levelManager.towerPoints3;
				}
			}
			else if(level.health >= level.levelManager.healthStars2)
			{
				starsCount = 2;
				if(starsPreviously==1)
				{
					tpCompleteLevel = level.levelManager.towerPoints2;
				}
				else if(starsPreviously==0)
				{
					tpCompleteLevel = level.levelManager.towerPoints1 + level.levelManager.towerPoints2;
				}
			}
			else
			{
				starsCount = 1;
				if(starsPreviously==0)
				{
					tpCompleteLevel = level.levelManager.towerPoints1;
				}
			}
			
			if(starsCount>starsPreviously)												// obtained new stars, save it
			{
				Saves.curSaves.stars[Level.levelIndex] = starsCount;
			}
		}
		
		
		
		// Achievements are refreshed before tpAch is read, so tpAch includes any unlocked by this
		// clear. tpAch is the rise in achievement points since the level recorded totalAchBefore.
		Achivements.instance.Update();
		
		// settings for the first level
		if(Level.levelIndex==0 && !Level.isChallenge) 			// the first level;
		{
			// The first clear of the first campaign level awards at least 800. The check reads
			// starsPreviously, the stars held before this clear, as stars[0] was already set above.
			if(starsPreviously==0)
			{
				if(tpCompleteLevel<800)
					tpCompleteLevel = 800;
			}
		}
		
		
		int tpAch = Saves.curSaves.totalTowerPointsAch() - level.totalAchBefore;
		// For example, 20 for completion, 15 for money, 5 for health and 0 for achievements add 40
		// to this level's stored points.
		tpTotal = tpCompleteLevel + tpSaveMoney + tpSaveTower + tpAch;
		if(Level.isChallenge)
		{
			Saves.curSaves.towerPointsChallenge[Level.levelIndex] += tpTotal;
		}
		else
		{
			Saves.curSaves.towerPoints[Level.levelIndex] += tpTotal;
		}
		
		// visual implementation
		level.hideLaser();
		txtNumCompleteLevel.text = tpCompleteLevel.ToString();
		txtNumSaveMoney.text = tpSaveMoney.ToString();
		txtNumSaveTower.text = tpSaveTower.ToString();
		txtNumAchivements.text = tpAch.ToString();
		txtPoints.text = "+" + tpTotal.ToString();
		this.setStarCount(starsCount);
		
		SoundManager.muteSmooth();
		
		// After a 0.8 s delay, the panel eases to local (0, -30, -80) over 1 s. The win sound
		// starts with the tween, and the level saves its progress when the tween ends.
		Vector3 to = new Vector3(0.0f, -30.0f, -80.0f);
		HOTween.To (transform, 1.0f, new TweenParms ().Prop (
			"localPosition", to).Ease(EaseType.EaseOutBack).OnComplete(level.saveProgress).Delay(0.8f).OnStart(this.completeLevelOnStart));
		level.bottomMenu.hideAll();
		level.bottomMenuUpgr.hideAll();
		
		// Only when new stars were gained are the level, its mode and the previous star count
		// stored in the complete-level animation fields.
		if(starsCount-starsPreviously>0)
		{
			Saves.curSaves.aniCompleteLevelShow = true;
			Saves.curSaves.aniCompleteLevelIsChallenge = Level.isChallenge;
			Saves.curSaves.aniCompleteLevelIndex = Level.levelIndex;
			Saves.curSaves.aniCompleteLevelPrevStars = starsPreviously;
		}
		
		if(SuperSonicAdManager.instance!=null)
		{
			SuperSonicAdManager.instance.tryShowSupersonicButton();
		}
	}
	/// <summary>
	/// Rolls one pr between 0 and 1 against cumulative thresholds: red when pr is at most randRed,
	/// else blue when at most randBlue, else yellow. On campaign level 5, pr 0.4 gives red and 0.7
	/// gives blue. Campaign levels 0 and 1 leave every threshold at zero, so the text container is
	/// hidden and nothing is granted.
	/// </summary>
	private Vector3 genereateEtherium(exSpriteFont txtEther, exSpriteFont txtEtherText, exSprite icon, GameObject container)
	{
		int r = 0;
		int b = 0;
		int y = 0;
		float randRed = 0f;					// от нуля
		float randBlue = 0f;				// от [0]
		float randYellow = 0f;				// и до [1]
		
		if(Level.isChallenge && Level.levelIndex==0)
		{
			randRed = 1.0f;	
		}
		if(Level.isChallenge && Level.levelIndex==1)
		{
			randBlue = 1.0f;	
		}
		if(Level.isChallenge && Level.levelIndex>=2)
		{
			randRed = 0.33f;
			randBlue = 0.67f;	
			randYellow = 1.0f;
		}
		
		
		if(Level.levelIndex>=2 && !Level.isChallenge)
		{
			if(Level.levelIndex==2)
			{
				randRed = 1.0f;	
			}
			else if(Level.levelIndex==3)
			{
				randRed = 1.0f;	
			}
			else if(Level.levelIndex==4)
			{
				randBlue = 1.0f;	
			}
			else if(Level.levelIndex==5)
			{
				randRed = 0.5f;	
				randBlue = 1.0f;	
			}
			else if(Level.levelIndex==6)
			{
				randYellow = 1.0f;	
			}
			else
			{
				randRed = 0.33f;
				randBlue = 0.67f;	
				randYellow = 1.0f;
			}
		}
		
		if(randRed!=0.0f || randBlue!=0.0f || randYellow!=0.0f)
		{
			string  iconName = string.Empty;
			float pr = UnityEngine.Random.Range(0.0f, 1.0f);
			if(pr <= randRed)
			{
				r = 1;
				iconName = "underbutton_red";
				Utilites.setColor(txtEther, new Color(217.0f/255.0f, 39.0f/255.0f, 39.0f/255.0f));
				Utilites.setColor(txtEtherText, new Color(217.0f/255.0f, 39.0f/255.0f, 39.0f/255.0f));
			}
			else if(pr <= randBlue)
			{
				b = 1;
				iconName = "underbutton_blue";
				Utilites.setColor(txtEther, new Color(29.0f/255.0f, 213.0f/255.0f, 240.0f/255.0f));
				Utilites.setColor(txtEtherText, new Color(29.0f/255.0f, 213.0f/255.0f, 240.0f/255.0f));
			}
			else 
			{
				y = 1;
				iconName = "underbutton_yellow";
				Utilites.setColor(txtEther, new Color(248.0f/255.0f, 190.0f/255.0f, 28.0f/255.0f));
				Utilites.setColor(txtEtherText, new Color(248.0f/255.0f, 190.0f/255.0f, 28.0f/255.0f));
				
			}
			
			iconEtherium.SetSprite(iconEtherium.atlas, iconEtherium.atlas.GetIndexByName(iconName), isMovieClip:false);
		}
		else
		{
			container.SetActive(false);
		}
		return new Vector3(r, b, y);
	}
	
	private void btShowAdClick(object sender, EventArgs e)
	{
		if(SuperSonicAdManager.instance!=null)
		{
			SuperSonicAdManager.instance.superSonicButtonTap();
		}
	}
	
	void completeLevelOnStart()
	{
		SoundManager.playWin();
		SoundManager.restoreSmooth();
	}
	
	//=================================================================//
	//                            Public Methods                       //                            
	//=================================================================//
	
	public void setStarCount(int count)
	{
		// Challenge levels always show the gold tower and leave txtAward as it is. A campaign
		// count outside 1 to 3 changes nothing.
		if(Level.isChallenge)
		{
			tower.SetSprite(tower.atlas, tower.atlas.GetIndexByName("tw_gold"), isMovieClip:false);
		}
		else
		{
			if(count==1)
			{
				tower.SetSprite(tower.atlas, tower.atlas.GetIndexByName("tw_bronz"), isMovieClip:false);
				txtAward.text = "Not Bad";
			}
			if(count==2)
			{
				tower.SetSprite(tower.atlas, tower.atlas.GetIndexByName("tw_silver"), isMovieClip:false);
				txtAward.text = "Good";
			}
			if(count==3)
			{
				tower.SetSprite(tower.atlas, tower.atlas.GetIndexByName("tw_gold"), isMovieClip:false);
				txtAward.text = "Excellent";
			}
		}
	}
	
	void Start()
	{
		btOk.onClick += this.btOkVictoryClick;
		
		// Challenge results have no money or health points, so those rows are hidden and the rows
		// that remain move up.
		if(Level.isChallenge)
		{
			txtNumSaveMoney.gameObject.SetActive(false);
			textSaveMoney.gameObject.SetActive(false);
			txtNumSaveTower.gameObject.SetActive(false);
			textSaveTower.gameObject.SetActive(false);
			
			Utilites.setLocalPosY(textSummary.transform, 4.0f);
			Utilites.setLocalPosY(textCompleteLevel.transform, -27.0f);
			Utilites.setLocalPosY(txtNumCompleteLevel.transform, -27.0f);
			Utilites.setLocalPosY(textAchivements.transform, -60.0f);
			Utilites.setLocalPosY(txtNumAchivements.transform, -60.0f);
		}
		
		// When the level's saved stars are already above zero, the ether line is hidden and the
		// points block moves up.
		if((Level.isChallenge && Saves.curSaves!=null && Saves.curSaves.starsChallenge[Level.levelIndex]>0) ||
			(!Level.isChallenge && Saves.curSaves!=null && Saves.curSaves.stars[Level.levelIndex]>0))
		{
			txtEtherium.gameObject.SetActive(false);
			Utilites.setLocalPosY(txtPoints.transform, -4.0f);
			Utilites.setLocalPosY(line.transform, -41.0f);
			Utilites.setLocalPosY(textTowerPoints.transform, -62.0f);
		}
		
		
		btShowAd.gameObject.SetActive(false);
		btShowAd.onClick += this.btShowAdClick;
		if(SuperSonicAdManager.instance!=null)
		{
			SuperSonicAdManager.instance.tryShowSupersonicButton();
		}
	}
	

	void btOkVictoryClick(object sender, EventArgs e)
	{
		// After the last campaign level the congratulations scene loads. In every other case the
		// main menu loads with the upgrade menu flag set.
		if(Level.levelIndex == Utilites.TOTAL_LEVELS_ALL-1 && !Level.isChallenge)
		{
			LoadingPanel.instance.loadLevel("congratulations");
		}
		else
		{
			Utilites.showUpgradeMenu = true;
			LoadingPanel.instance.loadLevel("main menu");
		}
	}
}
