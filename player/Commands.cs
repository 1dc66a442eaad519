// The player's commands, one a line. A command it does not know, or a name it cannot find, prints "error: ..." and changes nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	// Runs one line; false when it is quit.
	public static bool Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		if (a[0] == "quit") return false;
		try
		{
			switch (a[0])
			{
				case "wait": Engine.Wait(Num(a[1])); break;
				case "press": Pointer(Num(a[1]), Num(a[2]), true); break;
				case "move": Pointer(Num(a[1]), Num(a[2]), null); break;
				case "release": Input.SetButton(false); Engine.Frame(); break;
				case "click": if (Pointer(Num(a[1]), Num(a[2]), true)) { Input.SetButton(false); Engine.Frame(); } break;
				case "key": Key(a[1]); break;
				case "button": Button(a[1], a[2]); break;
				case "show": Show(a[1]); break;
				case "pref": Pref(a[1]); break;
				default: Error("unknown command '" + a[0] + "'"); break;
			}
		}
		catch (IndexOutOfRangeException) { Error("missing argument: " + line); }
		catch (FormatException) { Error("not a number: " + line); }
		return true;
	}

	static void Error(string text) => Engine.Print("error: " + text);

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// The pointer at world (x, y), through the main camera; held changes the button when not null; then one frame.
	static bool Pointer(float x, float y, bool? held)
	{
		if (Camera.main == null) { Error("no main camera"); return false; }
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		if (held != null) Input.SetButton(held.Value);
		Engine.Frame();
		return true;
	}

	static void Key(string name)
	{
		if (!Enum.TryParse(name, true, out KeyCode key) || int.TryParse(name, out _)) { Error("unknown key '" + name + "'"); return; }
		Input.PressKey(key);
		Engine.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject go = Engine.Find(name);
		if (go == null) Error("no object '" + name + "'");
		return go;
	}

	// As the engine's button would: that public parameterless method on the first of the object's scripts that has it.
	static void Button(string name, string method)
	{
		GameObject go = Find(name);
		if (go == null) return;
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (m != null) { m.Invoke(script, null); return; }
		}
		Error("no public method " + method + "() on '" + name + "'");
	}

	static void Show(string name)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Transform t = go.transform;
		string anchored = t is RectTransform rt ? " anchored=" + rt.anchoredPosition : "";
		UnityEngine.UI.Text label = go.GetComponent<UnityEngine.UI.Text>();
		string text = label != null ? " text=" + label.text : "";
		Engine.Print(name + ": active=" + go.activeSelf + " position=" + t.position + anchored + " scale=" + t.localScale + text);
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(c => c.GetType().Assembly != typeof(MonoBehaviour).Assembly))
		{
			IEnumerable<string> fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => f.Name + "=" + Short(f.GetValue(script)));
			Engine.Print("  " + script.GetType().Name + ": " + string.Join(" ", fields));
		}
	}

	static string Short(object v)
	{
		if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
		if (v is string s) return s;
		if (v is IList list) return "[" + string.Join(",", list.Cast<object>().Take(5).Select(Short)) + (list.Count > 5 ? ",..." : "") + "]";
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	// The saved value as the game stored it: an int, else a float, else a string.
	static void Pref(string key)
	{
		if (!PlayerPrefs.HasKey(key)) { Error("no pref '" + key + "'"); return; }
		int i = PlayerPrefs.GetInt(key, int.MinValue);
		float f = PlayerPrefs.GetFloat(key, float.NaN);
		string value = i != int.MinValue ? i.ToString(CultureInfo.InvariantCulture)
			: !float.IsNaN(f) ? f.ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetString(key);
		Engine.Print(key + " = " + value);
	}
}
