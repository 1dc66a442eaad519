using System;
using UnityEngine;

namespace FenveFen
{
	/// <summary>
	/// Raises OnKeyPressed once for each key pressed in this frame.
	/// </summary>
	public class KeyListener : MonoBehaviour
	{
		public static event Action<KeyCode> OnKeyPressed;

		private static readonly KeyCode[] keys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

		private void Update()
		{
			if(OnKeyPressed == null)
			{
				return;
			}

			// Several members can share one value, so each value is checked once.
			KeyCode last = KeyCode.None;
			for(int i = 0; i < keys.Length; i++)
			{
				if(i > 0 && keys[i] == last)
				{
					continue;
				}
				last = keys[i];

				if(Input.GetKeyDown(keys[i]) && OnKeyPressed != null)
				{
					OnKeyPressed(keys[i]);
				}
			}
		}
	}
}
