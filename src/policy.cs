using UnityEngine;

public class policy : MonoBehaviour
{
	/// <summary>
	/// Starts the main BGM track for this scene.
	/// </summary>
	void Start()
	{
		LionAudio.PlayMainBgm( "2GirlsPhotographer" );
	}

	void Update()
	{
	}
}
