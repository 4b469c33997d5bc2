/*
 * Boot scene that scales the logo to a 640x960 design aspect, loads saved user data, and after two
 * seconds loads the prologue on first boot or the top scene otherwise.
 */
using UnityEngine;

public class boot : MonoBehaviour 
{
	private bool m_timeup = false;

	// UI固定のサイズ
	int manualWidth = 640;
	int manualHeight = 960;

	void adjust()
	{
		GUITexture tex = GameObject.Find( "bootlogo" ).GetComponent( "GUITexture" ) as GUITexture;

		// Screen aspect over design aspect, e.g. 640x1136 gives (1136*640)/(640*960)≈1.18, so logo
		// height shrinks to about 0.85.
		float standardScale = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight);
		if (standardScale > 1.0f) {
			tex.transform.localScale = new Vector3(1.0f, 1.0f / standardScale, 1.0f);
		} else {
			tex.transform.localScale = new Vector3(standardScale, 1.0f, 1.0f);
		}
	}

	void Start ()
	{
		adjust ();

		SystemGlobals.loadUserData();

		System.Timers.Timer timer = new System.Timers.Timer( 2000f );
		timer.Elapsed += delegate( object sender, System.Timers.ElapsedEventArgs e ) {
			timer.Stop();
			m_timeup = true;
		};
		timer.Start();
	}
	
	void Update ()
	{
		if( m_timeup ) {
			if( SystemGlobals.FirstBoot ) {
				Application.LoadLevel( "scenePrologue" );
			} else {
				Application.LoadLevel( "sceneTop" );
			}
		}
	}

}
