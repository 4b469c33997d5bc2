using UnityEngine;

/// <summary>
/// オーディオマネージャー・SE再生部
/// </summary>
public class AudioManager_SE : MonoBehaviour
{
	// 開始
	void Start()
	{

	}

	// 更新
	void Update()
	{
		//再生が終了したら自動消去
		if (audio.isPlaying == false)
		{
			// Each one-shot SE object removes itself once its clip has finished, or if it never
			// started.
			Destroy( this.gameObject );
		}
	}
}
