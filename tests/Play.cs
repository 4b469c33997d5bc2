using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test starts from a first start's state and plays through the scenes as the example builds them.
public abstract class Play
{
	readonly StringWriter m_output = new StringWriter();

	static Play() { Scenes.Register(); }

	protected Play()
	{
		Console.SetOut( m_output );
		// Defaults in memory and nothing saved, as on a first start.
		Host.SetPrefsFile( null );
		SystemGlobals.resetUserData();
		SystemGlobals.forceScore500k = false;
		Host.SetPrefsFile( null );
		Host.SetScreen( 640, 960 );
		photo.Vibration = false;
		Shell.realTime = false;
	}

	protected string Output { get { return m_output.ToString(); } }

	protected void Start( string scene ) { Host.Start( scene ); Run( "wait 0.1" ); }

	protected static void Run( params string[] commands )
	{
		foreach( string c in commands ) Shell.Execute( c );
	}

	// Runs real-time frames, for the scripts' real-time timers, until the output shows the text.
	protected void WaitFor( string text )
	{
		Shell.realTime = true;
		for( int i = 0; i < 100 && !Output.Contains( text ); i++ ) Run( "wait 0.1" );
		Shell.realTime = false;
	}

	protected static T Find<T>( string name ) where T : Component { return GameObject.Find( name ).GetComponent<T>(); }
	protected static string Sprite( string name ) { return Find<UISprite>( name ).spriteName; }
	protected static bool Shown( string name ) { return GameObject.Find( name ) != null; }

	// -- sceneGame --

	protected static board Board { get { return Find<board>( "SpriteBack" ); } }

	protected static List<photo> Photos()
	{
		return Host.Objects.Where( go => go.activeInHierarchy ).Select( go => go.GetComponent<photo>() )
			.Where( p => p != null && p.status == photo.PhotoStatus.User ).ToList();
	}

	protected void StartRound()
	{
		Start( "sceneGame" );
		Run( "wait 1.5" );
		Settle();
	}

	// Frames until no photo is still dropping.
	protected static void Settle()
	{
		for( int i = 0; i < 300 && Host.Objects.Any( go => go.activeInHierarchy && go.GetComponent<photo>() != null
			&& go.GetComponent<photo>().status != photo.PhotoStatus.User ); i++ ) Host.Frame();
	}

	protected static float[] CellOnScreen( photo p )
	{
		return new[] { Board.BoardOrigin.x + Board.CellSize.x * ( p.CellX + 0.5f ), Board.BoardOrigin.y + Board.CellSize.y * ( p.CellY + 0.5f ) };
	}

	protected static void Tap( photo p )
	{
		float[] c = CellOnScreen( p );
		Run( string.Format( System.Globalization.CultureInfo.InvariantCulture, "swipe {0} {1} {0} {1}", c[0], c[1] ) );
	}

	// Pointer down on the first photo, dragged over the others in turn, then up.
	protected static void Drag( params photo[] path )
	{
		foreach( photo p in path ) {
			float[] c = CellOnScreen( p );
			Host.SetPointer( c[0], c[1], true );
			Host.Frame();
		}
		Host.SetPointer( 0f, 0f, false );
		Host.Frame();
	}

	protected static List<photo> PairOfKind( int kind = -1 )
	{
		return Photos().GroupBy( p => p.KindNo ).Where( g => g.Count() >= 2 && ( kind < 0 || g.Key == kind ) )
			.Select( g => g.Take( 2 ).ToList() ).FirstOrDefault();
	}

	protected static void ClearPair( List<photo> pair )
	{
		Tap( pair[0] );
		Tap( pair[1] );
		Settle();
	}

	protected int Count( string text ) { return Regex.Matches( Output, Regex.Escape( text ) ).Count; }

	// Clears pairs until the whole board is cleared and dealt anew.
	protected void ClearBoard()
	{
		int clears = Count( "sound photo_all_erase" );
		for( int i = 0; i < 200 && Count( "sound photo_all_erase" ) == clears; i++ ) {
			List<photo> pair = PairOfKind();
			if( pair != null ) ClearPair( pair ); else Host.Frame();
		}
		Run( "wait 1" );
		Settle();
	}

	// The remaining time the gauge digits show, in seconds.
	protected static int TimeShown()
	{
		Func<string, int> digit = name => Sprite( name ).Last() - '0';
		return digit( "SpriteTimeNX00" ) * 60 + digit( "SpriteTimeN0X0" ) * 10 + digit( "SpriteTimeN00X" );
	}
}
