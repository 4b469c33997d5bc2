using UnityEngine;

public class settingThumb : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Plays a sound when the press is released, only while this component is enabled.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (enabled && !isPressed)
        {
            LionAudio.PlaySE("se_01");
        }
    }
}
