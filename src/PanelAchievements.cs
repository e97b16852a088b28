/*
 * Shows the achievements screen: a strip of achievement buttons split into pages that the player
 * moves through with page buttons or a horizontal swipe. initialize must run first to store the
 * main menu, wire the buttons and show page one; show then fills each button from the XML and the
 * save data and moves the menu camera onto this panel behind a shadow, and hide saves and moves
 * the camera back to the map. curBt and touchTime are shared between showPage and Update to track
 * the current page and to block swipes for one second after a change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

using System;

public class PanelAchievements : MonoBehaviour
{
    public List<exButton> btPages;

    public TextAsset xml;

    public exButton btBack;
    public Transform buttons;
    public exSpriteFont txtCount;

    public Transform containerTop;
    public Transform containerBottom;

    public Transform slideLimitYTop;
    public Transform slideLimitYBottom;

    private MainMenu mainMenu;
    private Color deafultNameColor;
    private Color deafultDescrColor;
    private float toMoveY;

    private exButton curBt;
    private string textureNormal;
    private string textureOver;

    public Material matGray;
    public Material matNormal;

    public void initialize( MainMenu mm)
    {
        if( Utilites.isPhone)
        {
            // Camera sizes 342 and 320 get their own offsets for the top, bottom and button
            // containers; any other phone size keeps the scene layout.
            if( Utilites.cameraSize == 342)
            {
                Utilites.setLocalPosY( containerTop, -39);
                Utilites.setLocalPosY( containerBottom.transform, 20);
                Utilites.setLocalPosY( buttons, -15);
            }
            else if( Utilites.cameraSize == 320)
            {
                Utilites.setLocalPosY( containerTop, -63);
                Utilites.setLocalPosY( containerBottom.transform, 40);
                Utilites.setLocalPosY( buttons, -15);
            }
        }

        mainMenu = mm;
        btBack.onClick += hide;

        // The first page button's textures are taken as the normal and pressed look for every page
        // button, since showPage restores whichever button was selected with these two values.
        curBt = btPages[0];
        textureNormal = curBt.normalTexture;
        textureOver = curBt.overTexture;

        for( int i=0; i<btPages.Count; i++)
        {
            btPages[i].initialize();
            btPages[i].onClick += showPage;
        }

        // Called with curBt as the sender, so the first button is both restored and selected,
        // leaving it pressed and page 0 in place.
        showPage( curBt, null);

        deafultNameColor = buttons.FindChild("ach1").FindChild( "txtName").GetComponent<exSpriteFont>().topColor;
        deafultDescrColor = buttons.FindChild("ach1").FindChild( "txtDescription").GetComponent<exSpriteFont>().topColor;

        //scroll buttons text on little screens
        if( Utilites.isPhone)
        {
            // Spreads the four text rows in each of six groups, ach1 to ach24; for i = 1 the
            // buttons ach5 to ach8 move by -30, -10, 10 and 30.
            for( int i=0; i<6; i++)
            {
                setY( i*4+1, -30);
                setY( i*4+2, -10);
                setY( i*4+3, 10);
                setY( i*4+4, 30);
            }
        }
    }

    private void setY( int ind, float addY)
    {
        Transform bt = buttons.FindChild("ach"+ind);

        Utilites.setLocalPosY( bt, bt.localPosition.y + addY);
    }

    /// <summary>
    /// Item i of the XML fills button ach(i+1) and reads its earned state from achivGetted[i], so
    /// the save array needs at least as many entries as there are items.
    /// </summary>
    private void initAchievements()
    {
        int cnt = 0;

        XMLParser xmlPars = new XMLParser ();
        XMLNode fileXml = xmlPars.Parse( xml.text);

        XMLNode achivs = (XMLNode)fileXml.GetNodeList( "achivements")[0];
        XMLNodeList itemsList = achivs.GetNodeList("item");

        for( int i=0; i<itemsList.Count; i++)
        {
            bool isEarned = Saves.curSaves.achivGetted[i];

            XMLNode item = (XMLNode)itemsList[i];

            Transform bt = buttons.FindChild("ach" + (i+1));
            exSprite sp = bt.FindChild("icon").GetComponent<exSprite>();

            string iconName = item.GetValue( "@img");
            sp.SetSprite( sp.atlas, sp.atlas.GetIndexByName( "Achievement_"+iconName), false);

            exSpriteFont txtName = bt.FindChild("txtName").GetComponent<exSpriteFont>();
            exSpriteFont txtDescr = bt.FindChild("txtDescription").GetComponent<exSpriteFont>();
            txtDescr.GetComponent<exSpriteFontAutoSize>().initialize();

            txtName.text = (((XMLNode)item.GetNodeList( "name")[0])["_text"]).ToString(); 

            if( isEarned)
            {
                txtDescr.text = (((XMLNode)item.GetNodeList( "descriptionEarned")[0])["_text"]).ToString();
            }
            else
            {
                txtDescr.text = (((XMLNode)item.GetNodeList( "description")[0])["_text"]).ToString();
            }

            // Update is called by hand so linesCount reflects the new text before it drives the
            // layout below.
            txtDescr.GetComponent<exSpriteFontAutoSize>().Update();

            // Three-line descriptions sit higher, at y 62 with the name at 84; any other line
            // count uses 48 and 75.
            bool biggerLines = txtDescr.GetComponent<exSpriteFontAutoSize>().linesCount == 3;
            Utilites.setLocalPosY( txtDescr.transform, biggerLines ? 62f : 48f);
            Utilites.setLocalPosY( txtName.transform, biggerLines ? 84f : 75f);

            if( isEarned)
            {
                cnt++;
            }

            Utilites.setColor(  txtName, isEarned ? deafultNameColor : new Color(0.6f, 0.6f, 0.6f, 1));
            Utilites.setColor(  txtDescr, isEarned ? deafultDescrColor : new Color(0.6f, 0.6f, 0.6f, 1));

            sp.renderer.material = isEarned ? matNormal : matGray;
        }

        // Shows earned over total, for example 5 earned out of 24 items gives 5/24.
        txtCount.text = cnt+"/"+itemsList.Count;
    }


    float touchTime;

    void showPage( object sender, EventArgs e)
    {
        // Stamped here so Update ignores swipes for one second after any page change, including
        // one the swipe itself caused.
        touchTime = Time.timeSinceLevelLoad;

        curBt.enabled = true;
        curBt.normalTexture = textureNormal;
        curBt.overTexture = textureOver;

        curBt = (sender as exButton);
        // The selected button shows its over texture as its normal one and is disabled so it can't
        // be clicked again until another page is picked.
        curBt.normalTexture = textureOver;
        curBt.enabled = false;

        int page = btPages.IndexOf( curBt);

        // Pages are 1000 units apart, so page 2 moves the buttons container to local x -2000.
        Vector3 pos = new Vector3(   -page * 1000f, buttons.localPosition.y, buttons.localPosition.z);

        HOTween.To( buttons, 1, new TweenParms().Prop( "localPosition", pos).Ease( EaseType.EaseOutSine));
    }
	
	void Update ()
    {
	    if( Time.timeSinceLevelLoad - touchTime > 1f)
        {
            if( Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved)
            {
                if( MousePos.pos.y < slideLimitYTop.position.y)
                {
                    if( MousePos.pos.y > slideLimitYBottom.position.y)
                    {
                        int ind = btPages.IndexOf( curBt);

                        // A rightward drag of more than 5 in one frame goes back a page and a
                        // leftward one goes forward; the index checks stop at the first and last
                        // page.
                        if( ind > 0)
                        {
                            if( Input.touches[0].deltaPosition.x > 5)
                            {
                                showPage( btPages[ ind-1], null);
                            }
                        }
                        if( ind < btPages.Count-1)
                        {
                            if ( Input.touches[0].deltaPosition.x < -5)
                            {
                                showPage( btPages[ ind+1], null);
                            }
                        }
                    }
                }
            }
        }
	}
	

    public void show()
    {
        // StartCoroutine runs showCourutine up to its first wait before initAchievements fills the
        // buttons.
        StartCoroutine( showCourutine());
        initAchievements();

        Vector3 pos = this.transform.position;
        pos.z = 0;
        mainMenu.bgPodval.position = pos;
    }

    IEnumerator showCourutine()
    {
        mainMenu.state = MainMenuState.ANIMATION;
        mainMenu.mainContainerTop.GetComponent<exViewportPosition>().enabled = false;
        mainMenu.mainContainerBottom.GetComponent<exViewportPosition>().enabled = false;
        mainMenu.backBg.showShadowSolid();
        yield return new WaitForSeconds(0.7f);

        // After the shadow has covered the screen for 0.7 seconds the camera jumps to the panel's
        // x and y, keeping its own depth.
        mainMenu.camera.transform.position = new Vector3(  this.transform.position.x, this.transform.position.y, mainMenu.camera.transform.position.z);

        mainMenu.backBg.hideShadowSolid();
        mainMenu.state = MainMenuState.ACHIEVEMENTS;
    }


    public void hide( object sender, EventArgs e)
    {
        StartCoroutine( hideCourutine());
    }

    IEnumerator hideCourutine()
    {
        // Progress is saved before the shadow and camera move back to the origin.
        Saves.save();

        mainMenu.backBg.showShadowSolid();
        yield return new WaitForSeconds(0.6f);

        mainMenu.camera.transform.position = new Vector3( 0, 0, mainMenu.camera.transform.position.z);

        mainMenu.backBg.hideShadowSolid();
        mainMenu.state = MainMenuState.MAP;
    }
}
