/*
 * Converts between screen and world points using the camera named "GUI Camera" if one exists, or
 * the main camera otherwise. The visible world edges and size come from converting the screen's
 * corners.
 */
using UnityEngine;

public static class PNGetScreen
{
	static string cameraName = "GUI Camera";
	public static Vector3 ScreenToWorldPoint (Vector3 point)
	{
		Camera c = Camera.main;
		// If several cameras match, the last one wins; if none match, Camera.main is used.
		for(int i=0;i<Camera.allCamerasCount;i++)
		{
			if(Camera.allCameras[i].name == cameraName)
				c = Camera.allCameras[i];
		}
		return c.ScreenToWorldPoint (point);
	}

	public static Vector2 WorldToScreenPoint (Vector3 point)
	{
		Camera c = Camera.main;
		for(int i=0;i<Camera.allCamerasCount;i++)
		{
			if(Camera.allCameras[i].name == cameraName)
				c = Camera.allCameras[i];
		}
		return c.WorldToScreenPoint (point);
	}

	public static float left {
		get {
			// The screen corner (0,0) gives left and bottom, and (Screen.width, Screen.height)
			// gives right and top.
			return ScreenToWorldPoint (new Vector3 (0, 0, 0)).x;
		}
	}

	public static float right {
		get {
			return ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0)).x;
		}
	}

	public static float bottom {
		get {
			return ScreenToWorldPoint (new Vector3 (0, 0, 0)).y;
		}
	}

	public static float top {
		get {
			return ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0)).y;
		}
	}

	public static float width {
		get {
			// For an orthographic camera of size 5 at the origin, height is 5-(-5)=10.
			return right-left;
		}
	}
	
	public static float height {
		get {
			return top-bottom;
		}
	}
}
