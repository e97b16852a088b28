/*
 * Runs the rank-up panel for the map screen, driven by a ranks XML whose items hold an image, a
 * name, text, a threshold and an award. initialize shows the saved rank in the current-rank strip,
 * then calcNewRang checks whether the next rank has been reached. show slides the panel in, and
 * saveTP stores the award and saves. hide slides it out and swaps the strip's rank. When the
 * slide-out ends, setMainMenuStates checks again and shows the panel once more if another rank is
 * due, so several ranks are awarded one at a time.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

public class PanelRanks : MonoBehaviour
{
	/// <summary>
	/// Set when calcNewRang finds a new rank, and cleared by show.
	/// </summary>
	public bool isShow;
	public int curRangsIndex;
	public MovieClip spImg;
	public exSpriteFont congrText;
	public exSpriteFont textAddTP;
	public exSpriteFont textAddStorey;
	public exButton btOk;
	public string rankName;
	public int nextRankTP;
	
	public TextAsset xml;
	private XMLNode itemNode;
	private MainMenu mainMenu;
	private XMLNode mainNode;
	private int addTP;
	
	public void initialize(Map map)
	{
		mainMenu = map.mainMenu;
		
		btOk.onClick += hide;
		
		spImg.stop();
		
		XMLParser parser = new XMLParser();
		XMLNode rootNode = parser.Parse(xml.text);
		mainNode = rootNode.GetNodeList("ranks")[0] as XMLNode;
		
		curRangsIndex = Saves.curSaves.getRangIndex();
		updateRanksCurrent(curRangsIndex);
		
		calcNewRang();
	}
	
	void HandleBtFacebookonClick (object sender, System.EventArgs e)
	{
	}
	
	private void calcNewRang()
	{
		XMLNodeList items = mainNode.GetNodeList("item");
		
		int cnt = Saves.curSaves.towerPointsRanks.Count;
		// At most one rank is gained per call, and none once the last award slot is non-zero. The
		// bound keeps the index + 1 lookup inside the list. For example, with 6 slots, index 1, a
		// threshold of 500 and 600 total points, the index becomes 2. Equal points do not advance.
		if (curRangsIndex <= cnt - 2 && Saves.curSaves.towerPointsRanks[cnt - 1] == 0)
		{
			nextRankTP = int.Parse((items[curRangsIndex + 1] as XMLNode).GetValue("@towerPoints"));
			if (nextRankTP < Saves.curSaves.totalTowerPoints())
			{
				isShow = true;
				curRangsIndex++;
			}
		}
		
		// With no rank (-1) the panel texts are left unchanged.
		if (curRangsIndex > -1)
		{
			XMLNode item = mainNode.GetNodeList("item")[curRangsIndex] as XMLNode;
			
			int img = int.Parse(item.GetValue("@img"));
			rankName = item.GetValue("@name");
			string txt = (item.GetNodeList("text")[0] as XMLNode)["_text"].ToString();
			addTP = int.Parse(item.GetValue("@awardTowerPoints"));
			
			textAddTP.text = "+" + addTP;
			
			congrText.text = txt;
			
			spImg.gotoAndStop(img);
			
			// The storey label shows only at rank indexes 2 and 5.
			textAddStorey.gameObject.SetActive(curRangsIndex == 2 || curRangsIndex == 5);
		}
		
		// The storey count is 3 below index 2 (including -1), 4 for indexes 2–4 and 5 from 5 up.
		int rowsCount = 5;
		if (curRangsIndex < 2)
			rowsCount = 3;
		else if (curRangsIndex < 5)
			rowsCount = 4;
		mainMenu.map.txtStoreysCount.text = rowsCount.ToString();
	}
	
	private void updateRanksCurrent(int rankIndex)
	{
		// -1 means no rank has been reached yet, so the strip is left as it is.
		if (rankIndex < 0) return;
		
		XMLNode item = mainNode.GetNodeList("item")[rankIndex] as XMLNode;
		
		int img = int.Parse(item.GetValue("@img"));
		rankName = item.GetValue("@name");
		
		mainMenu.map.panelRanksCurrent.mcCurrentRank.gotoAndStop(img);
		mainMenu.map.panelRanksCurrent.txtRank.text = rankName;
	}
	
	public void show()
	{
		isShow = false;
		
		mainMenu.state = MainMenuState.ANIMATION;
		
		Utilites.setPosX(transform, 0);
		Utilites.setLocalPosY(transform, 920);
		
		mainMenu.backBgForPanels.showShadow();
		
		Vector3 vec = new Vector3(0, 0, transform.position.z);
		HOTween.To(transform, 0.7f,
	        new TweenParms().Prop("position", vec).Ease(EaseType.EaseOutBack).OnComplete(saveTP));
	}
	
	void saveTP ()
	{
		// The menu enters LEVEL_UP and the backdrop becomes clickable only once the slide-in
		// finishes.
		mainMenu.state = MainMenuState.LEVEL_UP;
		
		mainMenu.backBgForPanels.mouseInteractive.onClick += hide;
		
		// Filling this slot is what calcNewRang checks through the last slot, which stops rank
		// awards once every slot is filled.
		Saves.curSaves.towerPointsRanks[curRangsIndex] = addTP;
		Saves.save();
	}
	
	public void hide(object sender, System.EventArgs e)
	{
		mainMenu.backBgForPanels.hideShadow(0.0f);
		
		Vector3 vec = new Vector3(0, 900, transform.position.z);
		HOTween.To(transform, 0.7f,
	        new TweenParms().Prop("position", vec).OnComplete(setMainMenuStates));
		
		mainMenu.backBgForPanels.mouseInteractive.onClick -= hide;
		
		// The current-rank strip slides out, and on completion showRanksCurrent reloads it with
		// the new rank and slides it back.
		mainMenu.map.panelRanksCurrent.hide(showRanksCurrent);
	}
	
	void showRanksCurrent ()
	{
		updateRanksCurrent(curRangsIndex);
		mainMenu.map.panelRanksCurrent.show(mainMenu);
	}
	
	void setMainMenuStates()
	{
		mainMenu.state = MainMenuState.MAP;
		
		// Checking again here lets several earned ranks be shown one after another.
		calcNewRang();
		
		if (isShow)
			show();
	}
	
	void Update()
	{
	}
}
