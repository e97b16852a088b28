/*
 * Runs a popup that introduces a cannon by id. show sets the card to "<id>_poster" and takes the
 * name from element 6 of CannonInfo's array. It reads the description and up to two colored
 * feature lines from the XML item whose id matches. It then darkens the level, plays the show
 * animation, switches the level to HELP and sets state to 1. hide plays the closing animation and
 * lifts the shadow, and hideComplete sets state to 2 and returns the level to GAME.
 */
using System;
using System.Collections;
using UnityEngine;

public class PanelNewCannon : MonoBehaviour
{
	public int state;
	
	public TextAsset xmlInfo;
	
	public exSprite card;
	public exSpriteFont txtName;
	public exSpriteFont txtDescription;
	public exSpriteFont txtFeature1;
	public exSpriteFont txtFeature2;
	public exButton btOk;
	
	private Level level;
	
	void Start()
	{
		btOk.onClick += hide;
	}

	void Update()
	{
	}
	
	public void show(Level level, string id)
	{
		state = 1;
		this.level = level;
		
		ArrayList arr = CannonInfo.getArr(id);
		
		card.SetSprite(card.atlas, card.atlas.GetIndexByName(id + "_poster"));
		txtName.text = arr[6].ToString();
		
		XMLParser parser = new XMLParser();
		// The XML is parsed again on every show.
		XMLNode rootNode = parser.Parse(xmlInfo.text);
		XMLNode mainNode = rootNode.GetNodeList("cannons")[0] as XMLNode;
		XMLNodeList items = mainNode.GetNodeList("item");
		
		for (int i = 0; i < items.Count; i++)
		{
			XMLNode item = items[i] as XMLNode;
			// Only the first item with a matching id is used, because of the break.
			if (item.GetValue("@id") == id)
			{
				txtDescription.text = (item.GetNodeList("descr")[0] as XMLNode)["_text"].ToString();
				
				XMLNodeList xmltext = item.GetNodeList("feature1");
				// Feature lines are optional, and a missing one leaves its text field unchanged.
				if (xmltext != null && xmltext.Count > 0)
				{
					XMLNode text = xmltext[0] as XMLNode;
					txtFeature1.text = text["_text"].ToString();
			        // The feature's color comes from its hex "color" attribute.
			        Utilites.setColor(txtFeature1, Utilites.HexToRGB(text.GetValue("@color")));
				}
				
				xmltext = item.GetNodeList("feature2");
				if (xmltext != null && xmltext.Count > 0)
				{
					XMLNode text = xmltext[0] as XMLNode;
					txtFeature2.text = text["_text"].ToString();
			        Utilites.setColor(txtFeature2, Utilites.HexToRGB(text.GetValue("@color")));
				}
				
				break;
			}
		}
		
		level.blackBg.showShadow();
		
		transform.position = new Vector3(0, 0, transform.position.z);
		animation.Play("anim new enemy show");
		
		// The level stays in HELP until hideComplete sets GAME.
		level.state = GameState.HELP;
		
		SoundManager.playWindow4();
	}
	
	public void hide(object sender, System.EventArgs e)
	{
		SoundManager.playWindow4();
		
		animation.Play("anim new enemy hide");
		level.blackBg.hideShadow(0.3f);
	}
	
	public void hideComplete()
	{
		state = 2;
		level.state = GameState.GAME;
	}
}
