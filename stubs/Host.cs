// Stand-in for the Unity engine's player loop and its static services (Application, Time, Screen,
// Input, PlayerPrefs, Resources), written from what the game's scripts call; it is not Unity's code.
// Host is not engine API: it is the side that the example program and the tests drive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static bool s_loading;
		internal static bool s_buildingPrefab;
		internal static float s_time;
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string s_nextScene;

		public static void RegisterScene( string name, Action build ) { s_scenes[name] = build; }
		internal static bool HasScene( string name ) { return s_scenes.ContainsKey( name ); }

		// Builds an object outside the scene: never found, updated or destroyed by a scene load.
		public static GameObject Prefab( Func<GameObject> build )
		{
			s_buildingPrefab = true;
			try { return build(); } finally { s_buildingPrefab = false; }
		}

		public static void RegisterResource( string name, Object o ) { Resources.s_loaded[name] = o; }

		public static IReadOnlyList<GameObject> Objects { get { return s_objects; } }

		public static void SetScreen( int width, int height ) { Screen.width = width; Screen.height = height; }

		public static void SetPointer( float x, float y, bool down )
		{
			Input.mousePosition = new Vector3( x, y, 0f );
			Input.s_button = down;
		}

		public static void SetKey( KeyCode key, bool down )
		{
			if( down ) Input.s_keys.Add( key ); else Input.s_keys.Remove( key );
		}

		// Prefs are read from and written to this file; without one they live in memory only.
		public static void SetPrefsFile( string path ) { PlayerPrefs.Open( path ); }

		// Destroys every object, kept ones too, clears time and input, and loads the named scene at once.
		public static void Start( string scene )
		{
			foreach( GameObject go in s_objects.ToArray() ) {
				if( go.transform.parent == null ) DestroyNow( go );
			}
			s_destroyQueue.Clear();
			s_nextScene = null;
			Time.timeScale = 1f;
			Input.s_button = Input.s_buttonPrev = false;
			Input.s_keys.Clear();
			Input.s_keysPrev.Clear();
			Load( scene );
		}

		// One frame of 1/60 s: due Starts, then Update and LateUpdate, then destroys and a level load.
		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60f;
			s_time += 1f / 60f;
			List<Component> list = new List<Component>();
			foreach( GameObject go in s_objects.ToArray() ) list.AddRange( go.components.Where( c => c is MonoBehaviour ) );
			foreach( Component c in list ) {
				if( Runs( c ) && !c.started ) { c.started = true; Call( c, "Start", null ); }
			}
			foreach( Component c in list ) {
				if( Runs( c ) && c.started ) Call( c, "Update", null );
			}
			foreach( Component c in list ) {
				if( Runs( c ) && c.started ) Call( c, "LateUpdate", null );
			}
			Input.s_buttonPrev = Input.s_button;
			Input.s_keysPrev = new HashSet<KeyCode>( Input.s_keys );
			FlushDestroys();
			if( s_nextScene != null ) {
				string scene = s_nextScene;
				s_nextScene = null;
				foreach( GameObject go in s_objects.ToArray() ) {
					if( go.transform.parent == null && !go.kept ) DestroyNow( go );
				}
				Load( scene );
			}
		}

		static bool Runs( Component c )
		{
			return c && c.awoken && ( (Behaviour)c ).enabled && c.gameObject.activeInHierarchy;
		}

		static void Load( string scene )
		{
			Console.WriteLine( "scene " + scene );
			s_loading = true;
			try { s_scenes[scene](); } finally { s_loading = false; }
			foreach( GameObject go in s_objects.ToArray() ) {
				if( go.activeInHierarchy ) foreach( Component c in go.components.ToArray() ) Wake( c );
			}
			FlushDestroys();
		}

		static void FlushDestroys()
		{
			while( s_destroyQueue.Count > 0 ) {
				Object o = s_destroyQueue[0];
				s_destroyQueue.RemoveAt( 0 );
				if( o is GameObject go ) {
					if( go ) DestroyNow( go );
				} else if( o ) {
					Component c = (Component)o;
					c.destroyed = true;
					c.gameObject.components.Remove( c );
				}
			}
		}

		static void DestroyNow( GameObject go )
		{
			foreach( Transform child in go.transform.children.ToArray() ) DestroyNow( child.gameObject );
			go.transform.parent = null;
			go.destroyed = true;
			foreach( Component c in go.components ) c.destroyed = true;
			s_objects.Remove( go );
		}

		// Awake once, then OnEnable, for a component coming alive on an active object.
		internal static void Wake( Component c )
		{
			if( !c ) return;
			if( !c.awoken ) {
				c.awoken = true;
				Call( c, "Awake", null );
			}
			if( c is Behaviour b && b.enabled ) Call( c, "OnEnable", null );
		}

		internal static void Activate( GameObject go )
		{
			if( !go.inScene || s_loading || !go.activeSelf ) return;
			foreach( Component c in go.components.ToArray() ) Wake( c );
			foreach( Transform child in go.transform.children.ToArray() ) Activate( child.gameObject );
		}

		// Calls a method by name at any access level, base classes included; false when there is none.
		internal static bool Call( Component c, string name, object value )
		{
			(Type, string) key = ( c.GetType(), name );
			if( !s_methods.TryGetValue( key, out MethodInfo m ) ) {
				for( Type t = c.GetType(); m == null && t != null; t = t.BaseType ) {
					m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.FirstOrDefault( x => x.Name == name && x.GetParameters().Length <= 1 );
				}
				s_methods[key] = m;
			}
			if( m == null ) return false;
			try {
				m.Invoke( c, m.GetParameters().Length == 0 ? null : new object[] { value } );
			} catch( TargetInvocationException e ) {
				// As in the engine, a script's exception is logged and the frame goes on.
				Console.Error.WriteLine( e.InnerException );
			}
			return true;
		}
	}

	public static class Application
	{
		// Loads at the end of the frame; a scene that the host did not register is an error.
		public static void LoadLevel( string name )
		{
			if( Host.HasScene( name ) ) Host.s_nextScene = name;
			else Console.WriteLine( "error: scene " + name + " is not in the build" );
		}

		// Stand-in for the phone's browser and mail app.
		public static void OpenURL( string url ) { Console.WriteLine( "open " + url ); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Input
	{
		internal static bool s_button, s_buttonPrev;
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_keysPrev = new HashSet<KeyCode>();

		// Screen pixels, origin bottom-left.
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButton( int button ) { return button == 0 && s_button; }
		public static bool GetMouseButtonDown( int button ) { return button == 0 && s_button && !s_buttonPrev; }
		public static bool GetMouseButtonUp( int button ) { return button == 0 && !s_button && s_buttonPrev; }
		public static bool GetKeyDown( KeyCode key ) { return s_keys.Contains( key ) && !s_keysPrev.Contains( key ); }
		public static bool GetKeyUp( KeyCode key ) { return !s_keys.Contains( key ) && s_keysPrev.Contains( key ); }
	}

	// Kept in a plain text file, a "key=value" line each, written at each Set.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();
		static string s_file;

		internal static void Open( string path )
		{
			s_file = path;
			s_values.Clear();
			if( path == null || !File.Exists( path ) ) return;
			foreach( string line in File.ReadAllLines( path ) ) {
				int i = line.IndexOf( '=' );
				if( i > 0 ) s_values[line.Substring( 0, i )] = line.Substring( i + 1 );
			}
		}

		public static bool HasKey( string key ) { return s_values.ContainsKey( key ); }
		public static int GetInt( string key ) { int.TryParse( GetString( key ), out int v ); return v; }
		public static float GetFloat( string key ) { float.TryParse( GetString( key ), NumberStyles.Float, CultureInfo.InvariantCulture, out float v ); return v; }
		public static string GetString( string key ) { return s_values.TryGetValue( key, out string v ) ? v : ""; }
		public static void SetInt( string key, int value ) { SetString( key, value.ToString( CultureInfo.InvariantCulture ) ); }
		public static void SetFloat( string key, float value ) { SetString( key, value.ToString( "R", CultureInfo.InvariantCulture ) ); }

		public static void SetString( string key, string value )
		{
			s_values[key] = value;
			if( s_file != null ) File.WriteAllLines( s_file, s_values.Select( p => p.Key + "=" + p.Value ) );
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load( string path ) { return s_loaded.TryGetValue( path, out Object o ) ? o : null; }

		// An AudioClip per WAV file in the program's Resources/PATH folder, its length read from the header.
		public static Object[] LoadAll( string path )
		{
			string dir = Path.Combine( AppContext.BaseDirectory, "Resources", path );
			return Directory.GetFiles( dir, "*.wav" ).OrderBy( f => f, StringComparer.Ordinal ).Select( f => {
				byte[] wav = File.ReadAllBytes( f );
				int data = wav.AsSpan().IndexOf( "data"u8 );
				float length = BitConverter.ToInt32( wav, data + 4 ) / (float)BitConverter.ToInt32( wav, 28 );
				return (Object)new AudioClip { name = Path.GetFileNameWithoutExtension( f ), length = length };
			} ).ToArray();
		}
	}
}
