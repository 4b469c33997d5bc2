/*
 * Settings scene where the BGM and SE sliders start from the saved volumes and write changes into
 * SystemGlobals as they move; the data is saved only when a scene button reaches ButtonOnClick.
 */
using UnityEngine;

public class setting : MonoBehaviour
{
	UISlider m_sliderBGM;
	UISlider m_sliderSE;
	/// <summary>
	/// Set by either slider handler, so ButtonOnClick saves only when a volume actually moved.
	/// </summary>
	bool m_valueChanged = false;
	bool m_eventTrigger = false;

    // Start is called just before any of the Update methods is called the first time.
    void Start()
	{
		m_sliderBGM = GameObject.Find( "SliderBGM" ).GetComponent( "UISlider" ) as UISlider;
		m_sliderSE = GameObject.Find( "SliderSE" ).GetComponent( "UISlider" ) as UISlider;

		m_sliderBGM.sliderValue = SystemGlobals.UserBgmVolume;
		m_sliderSE.sliderValue = SystemGlobals.UserSeVolume;

		m_eventTrigger = false;
		

		LionAudio.PlayMainBgm( "2GirlsPhotographer" );
	}

	void SliderBgmValueChanged( float val )
	{
		// Reads the slider itself rather than val, and reapplies the main BGM volume at once so
		// the change is heard.
		SystemGlobals.UserBgmVolume = m_sliderBGM.sliderValue;
		LionAudio.ResetMainBgmVolume ();
		m_valueChanged = true;
	}

	void SliderSeValueChanged( float val )
	{
		SystemGlobals.UserSeVolume = m_sliderSE.sliderValue;
		m_valueChanged = true;
	}

    void Update()
	{
		if( !m_eventTrigger ) {
			// スライダーのイベントハンドラは、なぜか1フレーム目はイベントが通知されないので、
			// 2フレーム目からイベントハンドラを登録している。
			m_eventTrigger = true;
			m_sliderBGM.onValueChange += SliderBgmValueChanged;
			m_sliderSE.onValueChange += SliderSeValueChanged;
		}
    }

	public void ButtonOnClick(string buttonName)
	{
		if( m_valueChanged ) {
			SystemGlobals.saveUserData();
		}

		if( buttonName == "ImageButtonBack" ) {
			LionAudio.PlaySE( "se_02" );
			Application.LoadLevel( "sceneTop" );
		}
		if( buttonName == "ImageButtonMail" ) {
			LionAudio.PlaySE( "se_01" );
			Application.LoadLevel( "scenePolicy" );
		}
	}
}
