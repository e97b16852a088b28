/*
 * Runs a popup that introduces a new enemy type. show finds which of three atlases holds the card,
 * fills in the name, description and defense and weakness icons, and hides the level's wave icons.
 * It then darkens the screen, plays the show animation and puts the level in HELP with state 1.
 * hide brings the wave icons back and resets state to 0, and hideComplete returns the level to
 * GAME and saves.
 */
using System;
using UnityEngine;

public class PanelNewEnemy : MonoBehaviour
{
	public int state;
	
	public exAtlas cardAtlas1;
	public exAtlas cardAtlas2;
	public exAtlas cardAtlas3;
	public GameObject card;
	
	public exSpriteFont txtName;
	public exSpriteFont txtDescription;
	public exButton btOk;
	
	public exSprite iconDef;
	public exSprite iconWeak;
	public exSpriteFont txtDef;
	public exSpriteFont txtWeak;
	
	private Level level;
	
	void Start()
	{
		btOk.onClick += hide;
	}

	void Update()
	{
	}
	
	public void show(EnemyType et, Level level)
	{
		this.level = level;
		state = 1;
		
		level.waveIconLeft.enabled = false;
		level.waveIconRight.enabled = false;
		
		exSprite spr = card.GetComponent<exSprite>();
		exAtlas atlas = cardAtlas1;
		// The sprite name is the lowercased enum name, for example ARMORED_BUG becomes
		// "armored_bug". If the first two atlases both return -1, the third is used without
		// checking.
		if (cardAtlas1.GetIndexByName(et.ToString().ToLower()) == -1)
		{
			atlas = cardAtlas2;
			if (cardAtlas2.GetIndexByName(et.ToString().ToLower()) == -1)
				atlas = cardAtlas3;
		}
		spr.SetSprite(atlas, atlas.GetIndexByName(et.ToString().ToLower()));
		
		EnemyInfo ei = EnemiesInfo.getEnemyInfoByType(et);
		txtName.text = ei.name;
		txtDescription.text = ei.descrition;
		
		// ARMORED_BUG always shows no defense or weakness icons, whatever its info holds.
		setIcon(et == EnemyType.ARMORED_BUG ? string.Empty : ei.defenseFrom, iconDef, txtDef);
		setIcon(et == EnemyType.ARMORED_BUG ? string.Empty : ei.weaknessFrom, iconWeak, txtWeak);
		
		level.blackBg.showShadow();
		
		transform.position = new Vector3(0, 0, transform.position.z);
		animation.Play("anim new enemy show");
		
		level.state = GameState.HELP;
		
		SoundManager.playWindow4();
	}
	
	void setIcon(string cannon, exSprite icon, exSpriteFont txt)
	{
		// Same rule as the encyclopedia: an empty id hides the icon and its text, but this version
		// has no background to hide.
		bool b = cannon != string.Empty;
		icon.gameObject.SetActive(b);
		txt.gameObject.SetActive(b);
		if (cannon != string.Empty)
			icon.SetSprite(icon.atlas, icon.atlas.GetIndexByName(cannon));
	}
	
	public void hide(object sender, System.EventArgs e)
	{
		SoundManager.playWindow4();
		
		animation.Play("anim new enemy hide");
		level.blackBg.hideShadow(0.3f);
		
		state = 0;
		
		level.waveIconLeft.enabled = true;
		level.waveIconRight.enabled = true;
	}
	
	public void hideComplete()
	{
		level.state = GameState.GAME;
		
		Saves.save();
	}
}
