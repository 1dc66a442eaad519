/*
 * Sets Time.timeScale and slides the buttons with DOTween for pause, resume, restart and the main
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using FenveFen;

/// <summary>
/// Main class for all UI manipulations.
/// </summary>
public class UIController : MonoBehaviour
{
	public RectTransform PauseButton;
	public RectTransform ResumeButton;
	public RectTransform MainMenuButton;

	public GameObject Fader;


	public static UIController Instance;

	/// <summary>
	/// Anchored position the pause button returns to on resume.
	/// </summary>
	Vector3 PauseButtonPos;
	// Use this for initialization
	void Awake ()
	{
		PauseButtonPos = PauseButton.anchoredPosition;
		Instance = this;
	}

	void Start ()
	{
		// timeScale is global and lasts across scene loads, so it is reset here and in the restart
		// and menu handlers.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void BtnPause()
	{
		Fader.SetActive(true);
		Time.timeScale = 0;
		// SetUpdate(true) runs these tweens on unscaled time, so they still move while timeScale
		// is 0.
		ResumeButton.DOAnchorPos(new Vector2(100,0), 1, false).SetUpdate(true).SetEase(Ease.OutCubic);
		MainMenuButton.DOAnchorPos(new Vector2(-100,0), 1, false).SetUpdate(true).SetEase(Ease.OutCubic);
		// The pause button moves to x = -2 times its start x, e.g. from 50 to -100, and keeps its
		// y.
		PauseButton.DOAnchorPos(new Vector2(-(PauseButtonPos.x + PauseButtonPos.x), PauseButtonPos.y), 0.5f, false).SetUpdate(true);
	}

	public void BtnResume()
	{
		Fader.SetActive(false);
		Time.timeScale = 1;
		ResumeButton.DOAnchorPos(new Vector2(470,0), 1, false).SetUpdate(true);
		MainMenuButton.DOAnchorPos(new Vector2(-470,0), 1, false).SetUpdate(true);
		PauseButton.DOAnchorPos(PauseButtonPos, 0.5f, false).SetUpdate(true);
	}

	public void BtnRestart()
	{
        Time.timeScale = 1;
	}

	public void BtnMainMenu()
	{
        Time.timeScale = 1;
        SceneLoader.Instance.SwitchToScene(Scenes.MainMenu, SceneLoader.TransitionMethod.Default, -1f);
	}
}
