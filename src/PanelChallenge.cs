/*
 * Shows a challenge level's rules before play: show reads the level XML, copies its settings into
 * the static LevelChallengeSettings for the level about to be loaded, and turns them into readable
 * lines for tower health, storeys, turrets, upgrades, super weapons, charges and reward. The panel
 * slides in and, when the tween ends, sets the CHALLENGE state and lets a background click close
 * it; hide slides it out and restores the menu state that was active before show. state is 1 while
 * the panel is open and 0 otherwise, and Play loads the scene "fon" plus the background index.
 */
using UnityEngine;
using Holoville.HOTween;
using System;



public class PanelChallenge : MonoBehaviour
{
    public int state;

    public GameObject rewardContainer;
    public exSpriteFont txtTowerHealth;
    public exSpriteFont txtTowerStoreys;
    public exSpriteFont txtMaxCannons;
    public exSpriteFont txtCannonsType;
    public exSpriteFont txtUpgradesLevel;
    public exSpriteFont txtSuperWeapon;
    public exSpriteFont txtCharges;
    public exSpriteFont txtRewardTowerPoints;
    public exSpriteFont txtRewardEtherium;

    public exButton btPlay;
    public exButton btClose;

    public exSprite spComplete;

    public exSprite line;
    public exSpriteFont textTowerPoints;

    public exSpriteFont txtLevel;

    private MainMenu mainMenu;
    private MainMenuState prevState;

    public TextAsset[] levelsChallengeText = new TextAsset[Utilites.TOTAL_LEVELS_CHALLENGE];

    private int bgInd = 1;

    void Start()
    {
        btPlay.onClick += HandleBtPlayonClick;
        btClose.onClick += hide;

        state = 0;
    }

    public void show( int levelInd, MainMenu mm, bool showBlackBg)
    {
        mainMenu = mm;

        // Saved so setMainMenuStates returns to the state that was active before show rather than
        // to a fixed one.
        prevState = mainMenu.state;
        mainMenu.state = MainMenuState.ANIMATION;

        state = 1;

        SoundManager.playWindow();

        txtLevel.text = "Level "+levelInd;

        TextAsset levelText = levelsChallengeText[Level.levelIndex];

        XMLParser xmlPars = new XMLParser ();
        XMLNode fileXml = xmlPars.Parse( levelText.text);

        XMLNode levelNode = (XMLNode)fileXml.GetNodeList( "level")[0];
        bgInd = int.Parse( levelNode.GetValue("@bg"));


        //settings 
        XMLNode settings = (XMLNode)levelNode.GetNodeList( "settings")[0];

        // Each numeric attribute goes through int.Parse, so a non-numeric value throws and stops
        // show part way.
        LevelChallengeSettings.towerPoints = int.Parse( settings.GetValue("@towerPoints"));
        LevelChallengeSettings.charges1 = int.Parse( settings.GetValue("@charges1"));
        LevelChallengeSettings.charges2 = int.Parse( settings.GetValue("@charges2"));
        LevelChallengeSettings.charges3 = int.Parse( settings.GetValue("@charges3"));
        LevelChallengeSettings.eye = settings.GetValue("@eye");
        LevelChallengeSettings.towerLevel = int.Parse( settings.GetValue("@towerLevel"));
        LevelChallengeSettings.towerHealth = int.Parse( settings.GetValue("@towerHealth"));
        LevelChallengeSettings.globalUpgrades = int.Parse( settings.GetValue("@globalUpgrades"));
        LevelChallengeSettings.maxCannons = int.Parse( settings.GetValue("@maxCannons"));

        // A turret flag is true only for the exact string "true"; any other value disables that
        // turret.
        LevelChallengeSettings.machinegun = settings.GetValue("@machinegun") == "true";
        LevelChallengeSettings.heavygun = settings.GetValue("@heavygun") == "true";
        LevelChallengeSettings.lightning = settings.GetValue("@lightning") == "true";
        LevelChallengeSettings.saws = settings.GetValue("@saws") == "true";

        // Any stars on this challenge hide the reward block and show the completed mark.
        bool isComplete = Saves.curSaves.starsChallenge[Level.levelIndex] > 0;

        spComplete.gameObject.SetActive( isComplete);
        rewardContainer.SetActive( !isComplete);

        Utilites.setPosX( this.transform, 0);

        // The dark background is shown only when asked for; either way onShow still hooks its
        // click to hide.
        if( showBlackBg)
        {
            mainMenu.backBgForPanels.showShadow();
        }
        Vector3 pos = new Vector3( 0, 0, this.transform.position.z);
        HOTween.To(  this.transform, 0.7f, new TweenParms().Prop( "position", pos).Ease( EaseType.EaseOutBack).OnComplete( onShow));


        txtTowerHealth.text = "Tower health: " + LevelChallengeSettings.towerHealth+"%";
        txtTowerStoreys.text = "Max storeys: " + levelNode.GetValue("@maxTower");

        txtMaxCannons.text = "Max Turrets: " +LevelChallengeSettings.maxCannons;

        int allowCannonsCnt = 0;
        if( LevelChallengeSettings.machinegun)
            allowCannonsCnt++;
        if( LevelChallengeSettings.heavygun)
            allowCannonsCnt++;
        if( LevelChallengeSettings.saws)
            allowCannonsCnt++;
        if( LevelChallengeSettings.lightning)
            allowCannonsCnt++;

        string cannonsText = string.Empty;
        string prefix = string.Empty;
        // Wording depends on how many of the four types are allowed: one gives "Only Machine
        // Guns", two give "Heavy Cannons and Lightnings", three name the missing one as "No Saw
        // Launchers", four give "All Turrets".
        if( allowCannonsCnt == 0)
        {
            cannonsText = "No turrets";
        }
        else if( allowCannonsCnt == 1)
        {
            prefix = "Only ";

            if( LevelChallengeSettings.machinegun)
                cannonsText += prefix + "Machine Guns";
            if( LevelChallengeSettings.heavygun)
                cannonsText += prefix + "Heavy Cannons";
            if( LevelChallengeSettings.saws)
                cannonsText += prefix + "Saw Launchers";
            if( LevelChallengeSettings.lightning)
                cannonsText += prefix + "Lightnings";
        }
        else if( allowCannonsCnt == 2)
        {
            if( LevelChallengeSettings.machinegun)
                cannonsText += "Machine Guns";
            if( LevelChallengeSettings.heavygun)
                cannonsText += (cannonsText == string.Empty ? "Heavy Cannons" : " and Heavy Cannons");
            if( LevelChallengeSettings.saws)
                cannonsText += (cannonsText == string.Empty ? "Saw Launchers" : " and Saw Launchers");
            // Lightnings is always joined with " and " because, with two types allowed and
            // lightning checked last, another name is already in cannonsText.
            if( LevelChallengeSettings.lightning)
                cannonsText += " and Lightnings";
        }
        else if( allowCannonsCnt == 3)
        {
            prefix = "No ";

            if( !LevelChallengeSettings.machinegun)
                cannonsText += prefix + "Machine Guns";
            if( !LevelChallengeSettings.heavygun)
                cannonsText += prefix + "Heavy Cannons";
            if( !LevelChallengeSettings.saws)
                cannonsText += prefix + "Saw Launchers";
            if( !LevelChallengeSettings.lightning)
                cannonsText += prefix + "Lightnings";

        }
        else if( allowCannonsCnt == 4)
        {
            cannonsText = "All Turrets";
        }

        txtCannonsType.text = cannonsText;


        txtUpgradesLevel.text = "Upgrades level: "+LevelChallengeSettings.globalUpgrades;

        string superWeaponTxt;
        // All three charge kinds above zero give "All weapons"; otherwise the first match wins,
        // and an eye value of "always" also selects the Eye line even with no Eye charges.
        if( LevelChallengeSettings.charges1 > 0 && LevelChallengeSettings.charges2 > 0 && LevelChallengeSettings.charges3 > 0)
            superWeaponTxt = "All weapons";
        else if( LevelChallengeSettings.charges1 > 0 || LevelChallengeSettings.eye == "always")
            superWeaponTxt = "The \"Eye\" only";
        else if( LevelChallengeSettings.charges2 > 0)
            superWeaponTxt = "The \"Lightning wave\"";
        else if( LevelChallengeSettings.charges3 > 0)
            superWeaponTxt = "The \"Airstrike\" only";
        else
            superWeaponTxt = "No super weapons";

        

        // Overrides every earlier choice, including the eye "always" case, when no charges of any
        // kind are set.
        if( LevelChallengeSettings.charges1 == 0 &&  LevelChallengeSettings.charges2 == 0 && LevelChallengeSettings.charges3 == 0)
        {
            superWeaponTxt = "No super weapons";
        }


        txtSuperWeapon.text = superWeaponTxt;

        // Shows the total of all charge kinds, for example 2, 0 and 1 give "Charges: 3".
        txtCharges.text = "Charges: " + (LevelChallengeSettings.charges1 + LevelChallengeSettings.charges2 + LevelChallengeSettings.charges3);

        txtRewardTowerPoints.text = "+" + LevelChallengeSettings.towerPoints;
        // The Etherium reward is the fixed string +1, not read from the XML.
        txtRewardEtherium.text = "+1";

    }

    private void onShow()
    {
        mainMenu.backBgForPanels.mouseInteractive.onClick += hide;
        mainMenu.state = MainMenuState.CHALLENGE;
    }

    public void hide(object sender, EventArgs e)
    {
        // Reset at the start of hide, before the slide-out tween finishes.
        state = 0;

        mainMenu.backBgForPanels.hideShadow( 0);

        Vector3 pos = new Vector3( 0, 900, this.transform.position.z);
        HOTween.To(  this.transform, 0.7f, new TweenParms().Prop( "position", pos).OnComplete( setMainMenuStates));

        mainMenu.backBgForPanels.mouseInteractive.onClick -= hide;
    }

    private void setMainMenuStates()
    {
        mainMenu.state = prevState;
    }

    void HandleBtPlayonClick (object sender, EventArgs e)
    {
        // bgInd starts at 1 and is replaced by the XML's bg attribute on each show.
        LoadingPanel.instance.loadLevel("fon"+bgInd);
    }
}
