/*
 * Fills the sibling popup list with the localization language asset names and sends the chosen
 * name back to the localization object; Start builds the list before registering
 * OnLanguageSelection as the receiver.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to pupulate the UIPopupList with available languages.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();

		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList ()
	{
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			// Clearing first stops repeated calls from duplicating entries; null assets are
			// skipped.
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];

				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = language;
		}
	}
}
