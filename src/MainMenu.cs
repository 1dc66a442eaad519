/*
 * Plays the menu sound at start and switches the menu between two layouts. It does this by
 * tweening the play button and the language, ads and settings panels over one second.
 */
using DG.Tweening;
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public RectTransform btnPause;
    public RectTransform btnPlay;
    public RectTransform panelLanguage;
	public RectTransform panelSettings;
    public RectTransform panelADS;

    /// <summary>
    /// True means the next BtnSettings call opens the settings layout.
    /// </summary>
    bool isSettings = true;

	// Use this for initialization
	void Start () {
        AudioController.SetMusicVolume(0.3f);
        AudioController.PlaySound("hp-1");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BtnSettings() {
		if(isSettings) {
            // SetUpdate(true) runs the tweens on unscaled time, so they still move when
            // Time.timeScale is zero.
            btnPlay.DOAnchorPos(new Vector2(0, -500), 1).SetUpdate(true);
            panelLanguage.DOAnchorPos(new Vector2(75, -200), 1).SetUpdate(true);
            panelADS.DOAnchorPos(new Vector2(-300, 50), 1).SetUpdate(true);
            panelSettings.DOAnchorPos(new Vector2(0, 75), 1).SetUpdate(true);
			isSettings = false;
		}
		else {
            // These positions mirror the ones above, so repeated calls alternate between the two
            // layouts.
            btnPlay.DOAnchorPos(new Vector2(0, -300), 1).SetUpdate(true);
            panelLanguage.DOAnchorPos(new Vector2(-75, -200), 1).SetUpdate(true);
            panelADS.DOAnchorPos(new Vector2(50, 50), 1).SetUpdate(true);
            panelSettings.DOAnchorPos(new Vector2(0, -75), 1).SetUpdate(true);
			isSettings = true;
		}
	}
}
