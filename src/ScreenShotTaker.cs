/*
 * Saves a screenshot when F12 arrives through KeyListener and persists across scene loads. The
 * file name is built from the hour, minute and second, so two shots in the same second write the
 * same file.
 */
using UnityEngine;
using FenveFen;

public class ScreenShotTaker : MonoBehaviour
{
	public const KeyCode CaptureButton = KeyCode.F12;

	[Header("Use F12 to save screenshot in Assets folder")]
	public int ScreenshotSize = 2;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start () 
	{
	
	}

	private void OnEnable()
	{
		KeyListener.OnKeyPressed += TakeScreenShot;
	}

	private void OnDisable()
	{
		KeyListener.OnKeyPressed -= TakeScreenShot;
	}
	
	public void TakeScreenShot (KeyCode key) 
	{
		if(key == CaptureButton)
		{
			print("Screenshot taken");
			
			Application.CaptureScreenshot("Sccreenshot_" + System.DateTime.Now.Hour.ToString() + "-" + System.DateTime.Now.Minute.ToString() + "-" + System.DateTime.Now.Second.ToString() + ".png", ScreenshotSize);
		}
	}
}
