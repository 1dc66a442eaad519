/*
 * Reads mouse or touch input in one of two modes. In swipe mode, a vertical drag longer than 15%
 * of screen height sets SwipeState to Up or Down once per press. In the other mode, a tap more
 * than one world unit above or below the corridor controller calls LineControll with true for
 * above and false for below; taps within one unit are ignored.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
	private float dragDistance;
	private float firstTouchPositionY;
	private float lastTouchPositionY;
	private bool canModifyState;
	public bool IsSwipe = true;
	private float YCoordinate;
	public static SwipeStates SwipeState;
	public static InputController Instance;

	private void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// For example, on a 1920-pixel-tall screen a swipe needs more than 288 pixels of vertical
		// travel.
		dragDistance = Screen.height * 0.15f; // 15% of the screen height
		SwipeState = SwipeStates.None;
	}
	void Update ()
	{
		if (IsSwipe == true) 
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				firstTouchPositionY = Input.mousePosition.y;
				lastTouchPositionY = Input.mousePosition.y;
				canModifyState = true;
			}
			
			if (Input.GetMouseButton(0)) 
			{
				if (canModifyState == true)
				{
					lastTouchPositionY = Input.mousePosition.y;
					if(Mathf.Abs(lastTouchPositionY - firstTouchPositionY) > dragDistance)
					{
						if(lastTouchPositionY - firstTouchPositionY > 0)
						{
							SwipeState = SwipeStates.Up;
						}
						else
						{
							SwipeState = SwipeStates.Down;
						}
						// Locks the state for the rest of this press. On the next held frame the
						// branch below resets SwipeState to None, so Up or Down lasts only one
						// frame.
						canModifyState = false;
					}
				}
				else if (SwipeState != SwipeStates.None)
				{
					SwipeState = SwipeStates.None;
				}
			}
			
			
			if (Input.GetMouseButtonUp(0)) 
			{
				if (SwipeState != SwipeStates.None)
				{
					SwipeState = SwipeStates.None;
				}
				firstTouchPositionY = 0;
				lastTouchPositionY = 0;
			}

		} 
		else 
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (Mathf.Abs(Camera.main.ScreenToWorldPoint(Input.mousePosition).y - PeppasControllerCorridor.Instance.PositionController.position.y) > 1)
				{
					if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y > PeppasControllerCorridor.Instance.PositionController.position.y)
					{
						Corridor.Instance.LineControll(true);
					}
					else if(Camera.main.ScreenToWorldPoint(Input.mousePosition).y < PeppasControllerCorridor.Instance.PositionController.position.y)
					{
						Corridor.Instance.LineControll(false);
					}
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				SwipeState = SwipeStates.None;
			}
		}
	}
}
