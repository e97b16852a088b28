/*
 * Reads help topics from an XML asset at Start into matching title and description lists, then
 * shows the first topic. onClick moves the selector under the clicked button and shows that
 * button's topic.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelEncContainerHelp : SlideScroll
{
	public exSpriteFont txtTitle;
	public exSpriteFont txtDescr;
	public Transform selector;
	public TextAsset xmlHelp;
	
	private List<string> titles = new List<string>();
	private List<string> descriptions = new List<string>();
	
	protected override void Start()
	{
		base.Start();
		
		XMLParser parser = new XMLParser();
		XMLNode rootNode = parser.Parse(xmlHelp.text);
		XMLNode mainNode = rootNode.GetNodeList("help")[0] as XMLNode;
		XMLNodeList items = mainNode.GetNodeList("item");
		for (int i = 0; i < items.Count; i++)
		{
			XMLNode item = items[i] as XMLNode;
			// titles and descriptions are filled in the same order, so one index serves both.
			titles.Add(item.GetValue("@name"));
			string txt = (item.GetNodeList("text")[0] as XMLNode)["_text"].ToString();
			descriptions.Add(txt);
		}
		
		onClick(buttons[0].gameObject);
	}
	
	protected override void onClick(GameObject go)
	{
		Utilites.setLocalPosX(selector, go.transform.localPosition.x);
		
		// The number after the first four characters of the button name is a one-based topic
		// number, so a name ending in "3" after a four-character prefix picks index 2.
		int index = int.Parse(go.name.Substring(4)) - 1;
		
		txtTitle.text = titles[index];
		txtDescr.text = descriptions[index];
		
		txtDescr.ForceUpdateMesh(txtDescr.meshFilter.mesh);
		txtDescr.GetComponent<exSpriteFontAutoSize>().Update();
		// The sixth topic (index 5) puts its description at y -200, and every other topic uses
		// -190.
		if (index == 5) Utilites.setLocalPosY(txtDescr.transform, -200);
		else Utilites.setLocalPosY(txtDescr.transform, -190);
	}
}
