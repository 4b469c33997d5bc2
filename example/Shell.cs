// The host's part: starts the game at sceneBoot, runs frames and turns typed commands into the
// player's taps, swipes and keys; "show" stands in for the renderer.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Shell
{
	// Frames at 60 a second of real time, as boot and the end of a round use real-time timers.
	public static bool realTime;
	/// <summary>
	/// Started once and never reset; Frames paces against its elapsed time.
	/// </summary>
	static readonly Stopwatch s_clock = Stopwatch.StartNew();

	public static void Main( string[] args )
	{
		string prefs = "playerprefs.txt";
		// Options are read as name/value pairs; a trailing option with no value is ignored, and
		// unknown names are skipped.
		for( int i = 0; i + 1 < args.Length; i += 2 ) {
			if( args[i] == "--prefs" ) prefs = args[i + 1];
			if( args[i] == "--screen" ) {
				// A size such as 768x1024 splits on 'x' into width 768 and height 1024.
				string[] size = args[i + 1].Split( 'x' );
				Host.SetScreen( int.Parse( size[0] ), int.Parse( size[1] ) );
			}
		}
		// The prefs file is opened and the scenes registered before Start, because Start loads
		// sceneBoot at once, waking its components.
		Host.SetPrefsFile( prefs );
		Scenes.Register();
		realTime = true;
		Host.Start( "sceneBoot" );
		string line;
		while( ( line = Console.ReadLine() ) != null ) {
			// A failing command, such as one missing an argument, prints its message, and the loop
			// reads the next line.
			try {
				if( !Execute( line ) ) break;
			} catch( Exception e ) {
				Console.WriteLine( "error: " + e.Message );
			}
		}
	}

	// Runs one command; false for quit.
	public static bool Execute( string line )
	{
		// Empty entries are dropped, so runs of spaces between words count as one separator.
		string[] a = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		if( a.Length == 0 ) return true;
		switch( a[0] ) {
		case "quit":
			return false;
		case "wait":
			// Seconds become frames at 60 a second, rounded: "wait 1.5" runs 90 frames, and "wait
			// 0.004" runs none.
			Frames( (int)Math.Round( Number( a[1] ) * 60f ) );
			break;
		case "click":
			// The rest of the line is joined back into one name, so names with spaces such as "UI
			// Root" can be clicked.
			string name = string.Join( " ", a.Skip( 1 ) );
			if( !UICamera.Tap( GameObject.Find( name ) ) ) Console.WriteLine( name + ": no active object with an enabled collider" );
			// A frame runs even when the tap was refused.
			Frames( 1 );
			break;
		case "swipe":
			Swipe( Number( a[1] ), Number( a[2] ), Number( a[3] ), Number( a[4] ) );
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode>( a[1] );
			// The key is held for exactly one frame, so GetKeyDown is true in the first frame and
			// GetKeyUp in the second.
			Host.SetKey( key, true );
			Frames( 1 );
			Host.SetKey( key, false );
			Frames( 1 );
			break;
		case "slide":
			// As the thumb would: pressed, the value set, released.
			GameObject slider = GameObject.Find( a[1] );
			Transform thumb = slider.transform.Find( "Thumb" );
			if( thumb != null ) thumb.SendMessage( "OnPress", true, SendMessageOptions.DontRequireReceiver );
			// The setter clamps to 0..1 and notifies the slider's listeners; a slider without a
			// Thumb, such as SliderTime, only gets the value.
			slider.GetComponent<UISlider>().sliderValue = Number( a[2] );
			if( thumb != null ) thumb.SendMessage( "OnPress", false, SendMessageOptions.DontRequireReceiver );
			Frames( 1 );
			break;
		case "pick":
			UIPopupList list = GameObject.Find( a[1] ).GetComponent<UIPopupList>();
			// Only a listed item is selected; setting selection sends the list's functionName
			// message.
			if( list.items.Contains( a[2] ) ) list.selection = a[2];
			else Console.WriteLine( a[1] + ": no item " + a[2] );
			Frames( 1 );
			break;
		case "show":
			Show( a.Length > 1 ? string.Join( " ", a.Skip( 1 ) ) : null );
			break;
		default:
			Console.WriteLine( "unknown command " + a[0] );
			break;
		}
		return true;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number( string s ) { return float.Parse( s, CultureInfo.InvariantCulture ); }

	static void Frames( int count )
	{
		// The deadline moves 1/60 s per frame from the call's start, so a late frame skips its
		// sleep and the next ones catch up: three frames are due at about 17, 33 and 50 ms.
		TimeSpan next = s_clock.Elapsed;
		for( int i = 0; i < count; i++ ) {
			if( realTime ) {
				next += TimeSpan.FromSeconds( 1.0 / 60 );
				TimeSpan left = next - s_clock.Elapsed;
				if( left > TimeSpan.Zero ) Thread.Sleep( left );
			}
			Host.Frame();
		}
	}

	// Pointer down, moved over four frames, up; a tap when both points are equal.
	static void Swipe( float x0, float y0, float x1, float y1 )
	{
		Host.SetPointer( x0, y0, true );
		Frames( 1 );
		// The loop places the pointer at quarter steps: (0,0) to (100,40) goes through (25,10),
		// (50,20), (75,30) and (100,40). Equal points skip the loop, giving a two-frame tap.
		for( int i = 1; ( x0 != x1 || y0 != y1 ) && i <= 4; i++ ) {
			Host.SetPointer( x0 + ( x1 - x0 ) * i / 4f, y0 + ( y1 - y0 ) * i / 4f, true );
			Frames( 1 );
		}
		Host.SetPointer( x1, y1, false );
		Frames( 1 );
	}

	// A line per active object (under name) with what it shows.
	static void Show( string name )
	{
		// A snapshot, in case the list changes while the output is built.
		foreach( GameObject go in Host.Objects.ToArray() ) {
			int depth = 0;
			bool under = name == null || go.name == name;
			// The depth counts the ancestors, indenting two spaces each, and a match on any
			// ancestor's name includes the object.
			for( Transform t = go.transform.parent; t != null; t = t.parent, depth++ ) under |= t.gameObject.name == name;
			if( !go.activeInHierarchy || !under ) continue;
			string line = new string( ' ', depth * 2 ) + go.name + ":";
			UISprite sprite = go.GetComponent<UISprite>();
			if( sprite != null ) line += " sprite=" + sprite.spriteName;
			UILabel label = go.GetComponent<UILabel>();
			if( label != null ) line += " text=\"" + label.text + "\"";
			UIWidget widget = go.GetComponent<UIWidget>();
			if( widget != null ) line += " alpha=" + widget.alpha.ToString( "0.##", CultureInfo.InvariantCulture );
			UISlider slider = go.GetComponent<UISlider>();
			if( slider != null ) line += " value=" + slider.sliderValue.ToString( "0.##", CultureInfo.InvariantCulture );
			Collider col = go.GetComponent<Collider>();
			if( col != null ) line += " collider=" + ( col.enabled ? "on" : "off" );
			Camera cam = go.GetComponent<Camera>();
			if( cam != null ) line += string.Format( CultureInfo.InvariantCulture, " rect=({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height );
			UIRoot root = go.GetComponent<UIRoot>();
			if( root != null ) line += " height=" + root.manualHeight;
			AudioSource audio = go.GetComponent<AudioSource>();
			// An audio source is listed only once a clip is assigned.
			if( audio != null && audio.clip != null ) {
				line += " audio=" + audio.clip.name + " volume=" + audio.volume.ToString( "0.##", CultureInfo.InvariantCulture ) + ( audio.isPlaying ? " playing" : "" );
			}
			Console.WriteLine( line + " pos=" + go.transform.localPosition + " scale=" + go.transform.localScale );
		}
	}
}
