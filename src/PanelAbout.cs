/*
 * Slides an about panel down into view with a back-eased tween and up out of it, and opens the
 * EULA, privacy policy and terms links in the system browser through Application.OpenURL. The
 * options panel passed to show is kept so hide can reset its state to 0.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class PanelAbout : MonoBehaviour
{
    public exButton btEula;
    public exButton btPrivancy;
    public exButton btTerms;
    public exButton btClose;

    public Transform container;

    public PanelOptions panelOptions;

    void Start()
    {
        btEula.onClick += HandleBtEulaonClick;
        btPrivancy.onClick += HandleBtPrivancyonClick;
        btTerms.onClick += HandleBtTermsonClick;
        // Close is wired straight to hide, which already has the event signature the button
        // expects.
        btClose.onClick += hide;
    }

    public void show( PanelOptions panelOptions)
    {
        this.panelOptions = panelOptions;

        SoundManager.playWindow();

        // Parking the panel at local y 800 first makes every show start from the same height,
        // wherever the last hide left it.
        Utilites.setLocalPosY( this.transform, 800);

        Utilites.setLocalPosX( this.transform, 0);

        Vector3 pos = this.transform.localPosition;
        pos.y = 0;
        HOTween.To( this.transform, 0.7f, new TweenParms().Prop( "localPosition", pos).Ease( EaseType.EaseOutBack));
    }

    public void hide(object sender, EventArgs e)
    {
        Vector3 pos = new Vector3( 0, 800, this.transform.position.z);
        HOTween.To(  this.transform, 0.7f, new TweenParms().Prop( "position", pos));

        panelOptions.state = 0;
    }

    private void HandleBtTermsonClick(object sender, EventArgs e)
    {
        Application.OpenURL( Terms.urlForTOS());
    }

    private void HandleBtPrivancyonClick(object sender, EventArgs e)
    {
        Application.OpenURL( Terms.urlForPrivacyPolicy());
    }

    private void HandleBtEulaonClick(object sender, EventArgs e)
    {
        Application.OpenURL( Terms.urlForEULA());
    }

    void Update()
    {
    }
}
