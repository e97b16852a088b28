/*
 * Runs an enemy encyclopedia strip in which only enemies unlocked in the current save show their
 * own artwork. Locked buttons get a placeholder sprite and material, and Update disables them
 * every frame. initialize reads the unlock flags and moves unlocked buttons ahead of locked ones.
 * It then lays the buttons out 205 units apart, sets the scroll bound and selects the first
 * button. onClick looks the enemy up by the clicked button's name and fills in the stats, colors
 * and defense and weakness icons. current remembers the highlighted button so the previous one can
 * be dimmed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelEncContainerEnemies : SlideScroll
{
	public exAtlas atlasLocked;
	public Material lockedMaterial;
	public exSpriteFont txtTitle;
	public exSpriteFont txtDescr;
	public exSpriteFont txtHealth;
	public exSpriteFont txtAttack;
	public exSpriteFont txtSpeed;
	public exSpriteFont txtArmor;
	public exSpriteFont txtDef;
	public exSpriteFont txtWeak;
	public exSprite spHealth;
	public exSprite spWeakness;
	public exSprite spDefeat;
	public exSprite spWeaknessBg;
	public exSprite spDefeatBg;
	public exSpriteFont txtWeakness;
	public exSpriteFont txtDefense;
	public Transform selector;
	
	public List<string> titles = new List<string>();
	public List<string> descriptions = new List<string>();
	
	/// <summary>
	/// Unlock flags, index-aligned with buttons; every swap in initialize swaps both lists together
	/// so they stay paired.
	/// </summary>
	private List<bool> isShow = new List<bool>();
	private Color notSelectColor = new Color(220 / 255f, 220 / 255f, 220 / 255f);
	
	private GameObject current;
	
	public void initTextures()
	{
		// Must run after initialize has sorted buttons and isShow, since it reads the flags by
		// index.
		for (int i = 0; i < buttons.Length; i++)
		{
			if (!isShow[i])
			{
				exSprite spr = buttons[i].GetComponent<exSprite>();
				spr.SetSprite(atlasLocked, atlasLocked.GetIndexByName("empty poster"));
				spr.renderer.material = lockedMaterial;
			}
		}
	}
	
	public override void initialize()
	{
		base.initialize();
		GetComponent<exClipping>().AddClipMaterial(atlasLocked.texture, lockedMaterial);
		
		// Without save data every enemy counts as locked.
		for (int i = 0; i < buttons.Length; i++)
			isShow.Add(Saves.curSaves != null && Saves.curSaves.getEnemyIsShow(buttons[i].name));
		
		// Each locked slot swaps with the first unlocked button after it, so unlocked buttons keep
		// their relative order. For example, flags F,T,F,T become T,F,F,T and then T,T,F,F.
		for (int i = 0; i < buttons.Length - 1; i++)
		{
			if (!isShow[i])
			{
				MouseInteractive hiddenBtn = buttons[i];
				for (int j = i + 1; j < buttons.Length; j++)
				{
					MouseInteractive shownBtn = buttons[j];
					if (isShow[j])
					{
						buttons[i] = shownBtn;
						buttons[j] = hiddenBtn;
						
						bool b = isShow[i];
						isShow[i] = isShow[j];
						isShow[j] = b;
						
						Vector3 pos = hiddenBtn.transform.localPosition;
						hiddenBtn.transform.localPosition = shownBtn.transform.localPosition;
						shownBtn.transform.localPosition = pos;
						
						break;
					}
				}
			}
		}
		
		initTextures();
		
		// The first button is selected and turned white before the dimming loop, which starts at 1
		// and so leaves it highlighted.
		onClick(buttons[0].gameObject);
		
		for (int i = 1; i < buttons.Length; i++)
		{
			if (isShow[i])
				buttons[i].GetComponent<exSprite>().color = notSelectColor;
			
			// Positions from index 1 on are rebuilt from the previous button's x, so the strip
			// stays evenly spaced after the swaps.
			Utilites.setLocalPosX(buttons[i].transform, buttons[i - 1].transform.localPosition.x + 205);
		}
		
		// Worked example: 10 buttons with maxX 0 give minX = 0 - 2050 + 800 = -1250.
		minX = maxX - 205 * buttons.Length + 800;
	}
	
	protected override void Update()
	{
		base.Update();
		// Runs after base.Update and turns locked buttons off again every frame.
		for (int i = 0; i < buttons.Length; i++)
			if (!isShow[i])
				buttons[i].enabled = false;
	}
	
	protected override void onClick(GameObject go)
	{
		Utilites.setLocalPosX(selector, go.transform.localPosition.x);
		
		EnemyInfo ei = EnemiesInfo.getEnemyInfoByName(go.name);
		
		if (ei != null)
		{
			// Dims the previously selected button before the new one becomes current.
			if (current != null)
				current.GetComponent<exSprite>().color = notSelectColor;
			
			current = go;
			current.GetComponent<exSprite>().color = Color.white;
			
			txtTitle.text = ei.name;
			
			// The auto-size component is reinitialised, the text set and the mesh rebuilt, so its
			// Update measures the new description.
			txtDescr.GetComponent<exSpriteFontAutoSize>().initialize();
			txtDescr.text = ei.descrition;
			txtDescr.ForceUpdateMesh(txtDescr.meshFilter.mesh);
			txtDescr.GetComponent<exSpriteFontAutoSize>().Update();
			
			txtHealth.text = ei.health.ToString();
			txtAttack.text = ei.minDamage + "-" + ei.maxDamage;
			txtSpeed.text = ei.speedStr;
			txtArmor.text = ei.armorStr;
			
			Utilites.setColor(txtHealth, ei.colorHealth);
			Utilites.setColor(txtAttack, ei.colorDamage);
			Utilites.setColor(txtSpeed, ei.colorSpeed);
			Utilites.setColor(txtArmor, ei.colorArmor);
			
			// The three unit types use the "life" icon, and every other type uses "base_0_def".
			bool isLife = ei.type == EnemyType.UNIT || ei.type == EnemyType.UNIT2 || ei.type == EnemyType.PARASHUT;
			string spName = isLife ? "life" : "base_0_def";
			spHealth.SetSprite(spHealth.atlas, spHealth.atlas.GetIndexByName(spName));
			
			setIcon(ei.defenseFrom, spDefeat, txtDef, spDefeatBg);
			setIcon(ei.weaknessFrom, spWeakness, txtWeak, spWeaknessBg);
			
			setTextInfo(txtWeakness, ei.weaknessFrom);
			setTextInfo(txtDefense, ei.defenseFrom);
		}
	}
	
	void setTextInfo(exSpriteFont f, string t)
	{
		// Turns four cannon ids into display names, and any other value is shown exactly as given.
		if (t == "machinegun")
			f.text = "Machine Gun";
		else if (t == "lightning")
			f.text = "Lightning Coil";
		else if (t == "saw")
			f.text = "Saw Launcher";
		else if (t == "heavygun")
			f.text = "Heavy Cannon";
		else
			f.text = t;
	}
	
	void setIcon(string cannon, exSprite icon, exSpriteFont txt, exSprite bg)
	{
		// An empty id hides the icon, its background and its label. Any other id picks the icon
		// sprite of that name from the icon's own atlas.
		bool b = cannon != string.Empty;
		icon.gameObject.SetActive(b);
		bg.gameObject.SetActive(b);
		txt.gameObject.SetActive(b);
		if (cannon != string.Empty)
			icon.SetSprite(icon.atlas, icon.atlas.GetIndexByName(cannon));
	}
}
