using UnityEngine;

/// <summary>
/// Attaching this script to a button will forward key-down and key-up events happening when it's selected to OnPress and OnClick.
/// This makes the button usable by joystick input.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update()
	{
		// Key events are ignored while an input field has focus.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

			// A key release sends OnPress(false) and then OnClick, like a pointer release; no
			// receiver is required for either.
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
