/*
 * Fills and animates a statistics card over the main menu, using saved progress and the ranks
 * panel. show sets the menu state to ANIMATION, slides the card in and writes its texts. Only when
 * the slide ends does onShow hook the backdrop click to hide and switch the state to STATISTIC.
 * hide unhooks that click, slides the card away and returns the menu to MAP once the slide is
 * done.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class PanelStatistic : MonoBehaviour
{
	public exButton				btClose;
	public exButton				btCloseX;
	
	MainMenu					mainMenu;
	
	public MovieClip 			card;
	
	public exSpriteFont			txtTotalPoints;
	public exSpriteFont			txtEnemiesKilled;
	public exSpriteFont			txtTotalDamage;
	public exSpriteFont			txtAchievements;
	public exSpriteFont			txtGoldTowers;
	public exSpriteFont			txtBasicLevels;
	public exSpriteFont			txtChallengeLevels;
	public exSpriteFont			txtRank;
	public exSpriteFont			textRank;
	public exSpriteFont			txtNextRank;
	public exSprite				iconTP;
	
	
	void Start()
	{
		btClose.onClick += this.hide;
		btCloseX.onClick += this.hide;
	}
	
	void HandleBtFacebookonClick (object sender, EventArgs e)
	{
	}

	
	void Update()
	{
	}
	
	
	public void show(MainMenu mm)
	{
		mainMenu = mm;
		mainMenu.state = MainMenuState.ANIMATION;
		SoundManager.playWindow();
		
		// Shows the same rank image frame that the ranks panel is currently displaying.
		card.gotoAndStop(mainMenu.map.panelRanks.spImg.currentFrame);
		Utilites.setPosX(transform, 0.0f);
		mainMenu.backBgForPanels.showShadow();
		Vector3 to = new Vector3(0.0f, 0.0f, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms().Prop("position", to)
			.OnComplete(this.onShow).Ease(EaseType.EaseOutBack));
		
		txtTotalPoints.text = Saves.curSaves.totalTowerPoints().ToString();
		txtEnemiesKilled.text = Saves.curSaves.enemiesCount.ToString();
		txtTotalDamage.text = Saves.curSaves.towerDamage.ToString();
		txtAchievements.text = Achivements.totalOpened() + "/" + Achivements.TOTAL_ACHIEVEMENTS;
		txtGoldTowers.text = (Saves.curSaves.goldTowersCountCompaign+Saves.curSaves.goldTowersCountChallenge) + "/" + (Utilites.TOTAL_LEVELS_ALL+Utilites.TOTAL_LEVELS_CHALLENGE);
		txtBasicLevels.text = Saves.curSaves.basicLevelsCompleted() + "/" + Utilites.TOTAL_LEVELS_ALL;
		txtChallengeLevels.text = Saves.curSaves.challengeLevelsCompleted() + "/" + Utilites.TOTAL_LEVELS_CHALLENGE;
		
		txtRank.text = mainMenu.map.panelRanks.rankName;
		// The mesh is rebuilt first so that boundingRect measures the new rank name rather than
		// the text it had before.
		txtRank.ForceUpdateMesh(txtRank.meshFilter.mesh);
		// Centers the label pair on the card with a 15-unit gap. For widths 80 and 50, cw is 145
		// and x is the card's x minus 22.5, and the rank name goes at x plus 15.
		float cw = txtRank.boundingRect.width + textRank.boundingRect.width + 15.0f;
		float x = card.transform.localPosition.x - cw/2.0f + textRank.boundingRect.width;
		Utilites.setLocalPosX(textRank.transform, x);
		Utilites.setLocalPosX(txtRank.transform, x+15.0f);
		
		// Once the total reaches nextRankTP, the progress line is hidden; otherwise it shows
		// total/next.
		if(Saves.curSaves.totalTowerPoints() >= mainMenu.map.panelRanks.nextRankTP)
		{
			txtNextRank.gameObject.SetActive(false);
		}
		else
		{
			txtNextRank.text = "Next rank: " + Saves.curSaves.totalTowerPoints() + "/" + mainMenu.map.panelRanks.nextRankTP;
		}
		
		
		txtTotalPoints.ForceUpdateMesh(txtTotalPoints.meshFilter.mesh);
		// Places the icon 10 units to the right of the points text, measured again after its mesh
		// update.
		Utilites.setLocalPosX(iconTP.transform, txtTotalPoints.transform.localPosition.x + txtTotalPoints.boundingRect.width + 10.0f);
	}

	void onShow()
	{
		mainMenu.backBgForPanels.mouseInteractive.onClick += this.hide;
		mainMenu.state = MainMenuState.STATISTIC;
	}
	
	public void hide(object sender, EventArgs e)
	{
		SoundManager.playWindow();
		mainMenu.backBgForPanels.hideShadow(0.0f);
		Vector3 to = new Vector3(0.0f, 900.0f, transform.position.z);
		HOTween.To(transform, 0.7f, new TweenParms().Prop("position", to).OnComplete(this.setMainMenuStates));
		mainMenu.backBgForPanels.mouseInteractive.onClick -= this.hide;
	}
	void setMainMenuStates()
	{
		mainMenu.state = MainMenuState.MAP;
	}
}
