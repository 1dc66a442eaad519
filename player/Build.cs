// Helpers for the scene builders. A builder's own method is named Build, so a builder file says
// `using static Build;` and calls Obj(...), MainCamera(), UI<Image>(...) directly.
using UnityEngine;

public static class Build
{
	// A plain object at that local position under parent (a root when parent is null).
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// "Main Camera", tagged MainCamera, orthographic, at (0, 0, -10).
	public static UnityEngine.Camera MainCamera(float size = 5)
	{
		GameObject go = Obj("Main Camera", null, 0, 0, -10);
		go.tag = "MainCamera";
		UnityEngine.Camera cam = go.AddComponent<UnityEngine.Camera>();
		cam.orthographic = true;
		cam.orthographicSize = size;
		return cam;
	}

	// A UI object: a RectTransform at that anchored position, with a T (Image, Text, a script) on it.
	public static T UI<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		GameObject go = new GameObject(name);
		RectTransform rt = go.AddComponent<RectTransform>();
		if (parent != null) rt.SetParent(parent, false);
		rt.anchoredPosition = new Vector2(x, y);
		return typeof(T) == typeof(RectTransform) ? rt as T : go.AddComponent<T>();
	}
}
