using UnityEngine;

/// <summary>
/// Simple extension of UIButtonColor that tween's the button's color based on its state.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	protected override void OnEnable()
	{
		// If the button is enabled while its collider is off, it snaps straight to the disabled
		// colour instead of tweening.
		if (isEnabled) base.OnEnable();
		else UpdateColor(false, true);
	}

	protected override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}
	
	/// <summary>
	/// The button will be tinted gray when disabled.
	/// </summary>

	public bool isEnabled
	{
		// The enabled state is the collider's enabled flag, so a button without a collider counts
		// as disabled.
		get
		{
			Collider col = collider;
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;
			// Setting this does nothing without a collider, and the colour only changes when the
			// state actually flips.
			if (!col) return;
			
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Immediately update the visible state of the button. Typically used after changing some parameter and wanting immediate visual feedback to be seen.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Immediate mode jumps to the final colour and stops the tween.
			if (immediate) { tc.color = c; tc.enabled = false; }
		}
	}
}
