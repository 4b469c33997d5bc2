/*
 * Plays music and sound effects from clips loaded from Resources, through one manager object kept
 * across scene loads. Music goes through child objects found by a two-digit channel name, each
 * with volume state that Update moves toward a target every frame. Each sound effect gets a
 * freshly instantiated object. Start must run before anything plays, since it fills the list that
 * every lookup by name scans.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// オーディオマネージャー
/// シーンをまたいで続行されます。
/// </summary>
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		//シングルトンに登録
		if (instance == null)
		{
			// Only the first manager becomes instance and survives scene changes; later copies
			// destroy their whole game object.
			instance = this;
			//シーン移動で消えない
			DontDestroyOnLoad(this);
		}
		else
		{
			//オブジェクト削除
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// 初期処理
	/// </summary>
	void Start()
	{
		//全オーディオデータを読み込む
		audioClip = Resources.LoadAll("AudioFiles").Cast<AudioClip>().ToArray();
		masterVolume = 1.0f;

		//オーディオクリップの作成
		foreach (AudioClip ac in audioClip)
		{
			AudioClipData adt = new AudioClipData();
			adt.clip = ac;
			adt.playWait = 0;
			audioData.Add(adt);
		}

		// チャンネル情報初期化
		foreach(stChannelInfo chInfo in channelInfo)
		{
			chInfo.init();
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		AudioListener.volume = masterVolume;

		// 音量の更新
		for(int i=0; i<(int)(AudioChannel.Max); ++i)
		{
			VolumeUpdate((AudioChannel)i);
		}

		// SE再生待ち時間
		foreach (AudioClipData adt in audioData)
		{
			// A nonzero playWait makes PlaySE skip that clip; it counts down by frame time and is
			// clamped to zero so the check clears again.
			if (adt.playWait != 0.0f)
			{
				adt.playWait -= Time.deltaTime;
				if (adt.playWait < 0.0f)
				{
					adt.playWait = 0;
				}
			}
		}
	}

	/// <summary>
	/// オーディオマネージャー内で使用するオーディオチャンネルを取得する
	/// </summary>
	private static GameObject getAudioChannelObject(AudioChannel ch)
	{
		// The channel index is formatted with two digits, so channel 1 looks for a child named
		// BGM01.
		return instance.transform.FindChild("BGM" + ((int)ch).ToString("00")).gameObject;
	}


	/// <summary>
	/// ボリューム操作
	/// </summary>
	public static bool Volume(AudioChannel ch, float volume, float time)
	{
		if (ch >= AudioChannel.Max) { return false; }

		stChannelInfo chInfo = channelInfo[(int)ch];
		chInfo.volumeTarget = volume;
		chInfo.fadeTime = time;

		// A zero time sets the volume at once; otherwise the VolumeUpdate call below takes the
		// first fade step in this same call.
		if (time == 0)
		{
			chInfo.volume = volume;
		}

		VolumeUpdate(ch);
		return true;
	}

	/// <summary>
	/// ボリューム更新
	/// </summary>
	private static void VolumeUpdate(AudioChannel ch)
	{
		stChannelInfo chInfo = channelInfo[(int)ch];
		float diffV = chInfo.volumeTarget - chInfo.volume;
		if (chInfo.fadeTime == 0)
		{
			chInfo.volume = chInfo.volumeTarget;
		}
		else
		{
			// Each step closes the share deltaTime/fadeTime of the remaining gap while fadeTime
			// shrinks, so the fade is linear: from 1 to 0 over 0.2 s with 0.05 s frames gives
			// 0.75, 0.5, 0.25, then 0.
			chInfo.volume = Mathf.Clamp01(chInfo.volume + diffV * (Time.deltaTime / chInfo.fadeTime));
			chInfo.fadeTime -= Time.deltaTime;
			if (chInfo.fadeTime < 0) { chInfo.fadeTime = 0; }
		}

		// 音量設定
		getAudioChannelObject(ch).audio.volume = chInfo.volume;

		// A channel still flagged as playing keeps running at zero volume; only one whose flag
		// StopBGM cleared is stopped.
		if (chInfo.volume == 0 && chInfo.flg_play == false)
		{
			getAudioChannelObject(ch).audio.Stop();
		}
	}

	/// <summary>
	/// BGMの再生
	/// </summary>
	public static void PlayBGM(AudioChannel ch, string name, AudioPlayMode mode)
	{
		GameObject bgmObject = getAudioChannelObject(ch);
		stChannelInfo chInfo = channelInfo[(int)ch];

		//指定した名前のオーディオを検索
		foreach (AudioClipData adt in audioData)
		{
			// Names must match exactly; with no match nothing changes and flg_play keeps its old
			// value.
			if (adt.clip.name == name)
			{
				//ループをOFFに
				if (mode == AudioPlayMode.Once)
				{
					bgmObject.audio.loop = false;
				}

				//ループをONに
				if (mode == AudioPlayMode.Loop)
				{
					bgmObject.audio.loop = true;
				}

				bgmObject.audio.clip = adt.clip;
				bgmObject.audio.Play();
				// Marks the channel as wanted, so VolumeUpdate does not stop it when its volume
				// reaches zero.
				chInfo.flg_play = true;
				break;
			}
		}
	}

	/// <summary>
	/// BGMの停止
	/// </summary>
	public static void StopBGM(AudioChannel ch, float time)
	{
		// Cleared before the fade so the source stops once the volume reaches zero; with time 0
		// that happens inside this call.
		channelInfo[(int)ch].flg_play = false;
		Volume(ch, 0, time);
	}

	/// <summary>
	/// BGM再生中？
	/// </summary>
	public static bool isPlaying(AudioChannel ch)
	{
		return getAudioChannelObject(ch).audio.isPlaying;
	}

	/// <summary>
	/// SEの再生
	/// </summary>
	public static void PlaySE(string name, float volume)
	{
		PlaySE(name, volume, 0);
	}
	public static void PlaySE(string name, float volume, float wait)
	{
		//SE用オブジェクトの作成
		GameObject obj = (GameObject)Instantiate( Resources.Load("AudioManager_SE") );
		obj.transform.parent = instance.transform;
		obj.audio.volume = volume;

		//指定した名前のオーディオを検索
		foreach (AudioClipData adt in audioData)
		{
			if (adt.clip.name == name)
			{
				// With wait 0 nothing is held back, while wait 0.1 makes repeat calls for the same
				// name skip playback for about 0.1 s.
				if(adt.playWait != 0.0f)
				{
					break;
				}
				adt.playWait = wait;

				//ループを無効に
				obj.audio.loop = false;

				//クリップの設定
				obj.audio.clip = adt.clip;
				obj.audio.Play();
				break;
			}
		}
	}

	public static void MasterVolume(float _volume)
	{
		masterVolume = _volume;
	}

	//----------------------
	//シングルトン
	//----------------------
	public static AudioManager instance = null;


	//----------------------
	//外部オブジェクト
	//----------------------
	public static GameObject SeObject;


	//----------------------
	//クラスデータ
	//---------------------

	/// <summary>
	/// オーディオクリップのデータ
	/// </summary>
	private class AudioClipData
	{
		public AudioClip clip;
		public float playWait;
	}

	/// <summary>
	/// 使用するオーディオクリップのリスト
	/// </summary>
	private static List<AudioClipData> audioData = new List<AudioClipData>();

	// チャンネル別の情報
	private class stChannelInfo
	{
		public float volume;
		public float volumeTarget;
		public float fadeTime;
		public bool flg_play;

		public void init()
		{
			volume = 1.0f;
			volumeTarget = 1.0f;
			fadeTime = 1.0f;
			flg_play = false;
		}
	}

	// AudioChannnel情報
	private static stChannelInfo[] channelInfo = new stChannelInfo[]
	{
		new stChannelInfo(),
		new stChannelInfo()
	};

	//----------------------
	//作成したオーディオクリップ
	//----------------------
	private static AudioClip[] audioClip;

	//----------------------
	//マスター音量
	//----------------------
	private static float masterVolume;
}
