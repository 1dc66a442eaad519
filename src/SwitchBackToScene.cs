/*
 * Sends the player to target_scene when Escape is pressed, using SceneLoader's default method and
 * duration. The request is ignored while another transition is running.
 */
using UnityEngine;
using FenveFen;

public class SwitchBackToScene : MonoBehaviour 
{
	public Scenes target_scene;

	private void OnEnable()
	{
		KeyListener.OnKeyPressed += ProcessKey;
	}

	private void OnDisable()
	{
		KeyListener.OnKeyPressed -= ProcessKey;
	}

	public void ProcessKey(KeyCode key)
	{
		if(key == KeyCode.Escape)
		{
			Action();
		}
	}

	public void Action()
	{
		SceneLoader.Instance.SwitchToScene(target_scene);
	}
}
