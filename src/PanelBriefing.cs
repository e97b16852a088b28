/*
 * Shows the pre-level briefing: the level label, the lord's text and a row of intelligence cards
 * read from the level XML, plus a hidden achievement on level 7, then slides in and hands the menu
 * state to BRIEFING once the tween ends. show also remembers the background index so Play can load
 * the scene "fon" plus that number. The template card ints[0] is kept across calls while the
 * clones added for the previous level are destroyed and rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

public class PanelBriefing : MonoBehaviour
{
    public GameObject starAch;
    public MouseInteractive btBreafingAch;

    public exSpriteFont txtReconnaissance;

    public exSpriteFont txtCurLevel;

    public List<GameObject> ints = new List<GameObject>();

    public exButton btPlay;
    public exButton btClose;

    public exSpriteFont txtLord;
    public exSpriteFont txtIntelligence;

    public TextAsset[] levelsText = new TextAsset[Utilites.TOTAL_LEVELS_ALL];

    private int bgInd;
    private MainMenu mainMenu;

    void Start()
    {
        btPlay.onClick += HandleBtPlayonClick;
        btClose.onClick += hide;
        btBreafingAch.onClick += HandleBtBreafingAchonClick;
    }

    /// <summary>
    /// Picking up the briefing marker swaps it for the star, plays the star's particles and sets
    /// Achivements.readBreafing.
    /// </summary>
    void HandleBtBreafingAchonClick (object sender, EventArgs e)
    {
        starAch.gameObject.SetActive( true);
        starAch.transform.FindChild( "part_ach").particleSystem.Play();
        btBreafingAch.gameObject.SetActive( false);

        Achivements.readBreafing = true;
    }

    void HandleBtPlayonClick(object sender, EventArgs e)
    {
        LoadingPanel.instance.loadLevel("fon"+bgInd);
    }

    public void show( int level, MainMenu mm)
    {

        mainMenu = mm;

        mainMenu.state = MainMenuState.ANIMATION;

        SoundManager.playWindow();

        // On level 7 exactly one of the marker and the star is active: the marker while
        // achievement 22 is not yet earned, the star once it is.
        btBreafingAch.gameObject.SetActive( level == 7 && Saves.curSaves.achivGetted[22] == false);
        starAch.gameObject.SetActive( level == 7 && Saves.curSaves.achivGetted[22]);

        txtCurLevel.text = "Level "+level;
        Utilites.setPosX( this.transform, 0);

        mainMenu.backBgForPanels.showShadow();

        Vector3 pos = new Vector3( 0, 0, this.transform.position.z);
        HOTween.To(  this.transform, 0.7f, new TweenParms().Prop( "position", pos).Ease( EaseType.EaseOutBack).OnComplete( onShow));


        // The XML is picked by Level.levelIndex, not by the level argument, which only feeds the
        // label.
        TextAsset levelText = levelsText[Level.levelIndex];

        XMLParser xmlPars = new XMLParser ();
        XMLNode fileXml = xmlPars.Parse( levelText.text);

        XMLNode levelNode = (XMLNode)fileXml.GetNodeList( "level")[0];
        bgInd = int.Parse( levelNode.GetValue("@bg"));

        XMLNodeList lordTexts = levelNode.GetNodeList("lordText");
        if ( lordTexts != null && lordTexts.Count > 0)
        {
            txtLord.text = (((XMLNode)lordTexts[0])["_text"]).ToString(); 

            txtLord.ForceUpdateMesh( txtLord.meshFilter.mesh);
            txtLord.GetComponent<exSpriteFontAutoSize>().Update();
        }

        // Runs down to index 1 so the template at index 0 survives and only the clones from an
        // earlier show are destroyed.
        for( int i=ints.Count-1; i>0; i--)
        {
            var go = ints[i];
            ints.RemoveAt( i);

            Destroy( go);
        }

        XMLNodeList intList = levelNode.GetNodeList("intelligence");
        if ( intList != null && intList.Count > 0)//если не ноль - грузим элементы
        {
            XMLNodeList itemsInt = ((XMLNode)intList[0]).GetNodeList("item");
            for( int ii=0; ii<itemsInt.Count;ii++)
            {
                string iconName = ((XMLNode)itemsInt[ii]).GetValue( "@type");
                string text = (((XMLNode)itemsInt[ii])["_text"]).ToString(); 

                // The first item reuses the template and later ones clone it; each clone is
                // parented and placed like the template and appended to ints.
                GameObject card = (ii == 0) ? ints[0] : Instantiate(  ints[0]) as GameObject;
                exSprite sp = card.GetComponent<exSprite>();

                sp.SetSprite( sp.atlas, sp.atlas.GetIndexByName( iconName), false);
                sp.UpdateMesh( sp.meshFilter.mesh);


                exSpriteFont txtCard = card.transform.Find("txt").GetComponent<exSpriteFont>();
                // The auto size component is initialized while the card holds this fixed string,
                // then updated after the real text is set.
                txtCard.text = "unit prototype ";
                txtCard.ForceUpdateMesh( txtCard.meshFilter.mesh);
                txtCard.GetComponent<exSpriteFontAutoSize>().initialize();

                txtCard.text = text;
                txtCard.ForceUpdateMesh( txtCard.meshFilter.mesh);
                txtCard.GetComponent<exSpriteFontAutoSize>().Update();

                card.transform.parent = ints[0].transform.parent;
                card.transform.localPosition = ints[0].transform.localPosition;

                if( ii > 0)
                {
                    ints.Add( card);
                }
            }


            // The reconnaissance label is shown only when there are fewer than three cards; with
            // no intelligence node it keeps its previous state.
            txtReconnaissance.renderer.enabled = itemsInt.Count < 3;
        }

        float step = 135f;
        // Centres the cards 135 units apart: three cards start at -135 and land at -135, 0 and
        // 135; a single card stays at 0.
        float curX = -(ints.Count-1)*step/2;
        for( int ti=0; ti<ints.Count; ti++)
        {
            Utilites.setLocalPosX( ints[ti].transform, curX);
            Utilites.roundPosition( ints[ti].transform);
            curX += step;
        }
    }

    private void onShow()
    {
        // A click on the dark background closes the panel only once the show tween has finished;
        // hide removes this handler again.
        mainMenu.backBgForPanels.mouseInteractive.onClick += hide;
        mainMenu.state = MainMenuState.BRIEFING;
    }

    public void hide(object sender, EventArgs e)
    {
        mainMenu.backBgForPanels.hideShadow( 0);

        Vector3 pos = new Vector3( 0, 900, this.transform.position.z);
        HOTween.To(  this.transform, 0.7f, new TweenParms().Prop( "position", pos).OnComplete( setMainMenuStates));

        mainMenu.backBgForPanels.mouseInteractive.onClick -= hide;
    }

    private void setMainMenuStates()
    {
        mainMenu.state = MainMenuState.MAP;
    }
}
