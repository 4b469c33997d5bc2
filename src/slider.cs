/*
 * Maps the slider's 0 to 1 value to a whole time from 5 to 25: SetTime(15) sets 0.5, which reads
 * back as 15.
 */
using UnityEngine;

public class slider : MonoBehaviour 
{
	public UILabel sliderLabel;
	private UISlider m_slider;

	public void SetTime( float time )
	{
		m_slider = gameObject.GetComponent( "UISlider" ) as UISlider;
		m_slider.sliderValue = (time - 5f) / 20f;
	}

	public int GetTime()
	{
		return (int)(5f + (m_slider.sliderValue * 20f));
	}

	void Start()
	{
		m_slider = gameObject.GetComponent( "UISlider" ) as UISlider;
	}

	void Update () 
	{
	}

	void OnSliderChange(float input) 
	{
		// Shown as two digits, so input 0 displays 05.
		int val = (int)(5f + (input * 20f));
		sliderLabel.text = string.Format( "{0:00}", val );
	}
}
