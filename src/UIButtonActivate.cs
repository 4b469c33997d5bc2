using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a standard button that activates or deactivates objects.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// Each click sets the target active or inactive according to state; with no target it does
	/// nothing.
	/// </summary>
	void OnClick ()
	{
		if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
