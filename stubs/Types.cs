// Stand-in for the Unity engine's value types, math, attributes and built-in components, written
// from what the game's scripts call; it is not Unity's code. Audio is a device here: a source
// prints what it plays and counts as playing until the clip's length has passed.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3( 0f, 0f, 0f ); } }
		public static float Distance( Vector3 a, Vector3 b )
		{
			return (float)Math.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) + ( a.z - b.z ) * ( a.z - b.z ) );
		}
		public override string ToString() { return string.Format( System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0f, 0f, 0f, 1f ); } }
		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			float half = angle * Mathf.Deg2Rad / 2f, s = Mathf.Sin( half ) / Vector3.Distance( axis, Vector3.zero );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos( half ) );
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b ) : this( r, g, b, 1f ) { }
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color( 1f, 1f, 1f ); } }
		public static Color grey { get { return new Color( 0.5f, 0.5f, 0.5f ); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==( Rect a, Rect b ) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=( Rect a, Rect b ) { return !( a == b ); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)( Math.PI / 180.0 );
		public static float Sin( float f ) { return (float)Math.Sin( f ); }
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static int Abs( int i ) { return Math.Abs( i ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Clamp01( float f ) { return Math.Max( 0f, Math.Min( 1f, f ) ); }
	}

	public enum KeyCode { None, Escape }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScreenOrientation { Portrait }

	[AttributeUsage( AttributeTargets.Class )]
	public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute( string menu ) { } }
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponentAttribute : Attribute { public RequireComponentAttribute( Type type ) { } }
	[AttributeUsage( AttributeTargets.Class )]
	public class ExecuteInEditModeAttribute : Attribute { }

	public class TextAsset : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		float mStart = -1f;

		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		public bool isPlaying { get { return mStart >= 0f && clip != null && ( loop || Host.s_time - mStart < clip.length ); } }

		public void Play()
		{
			if( clip == null ) return;
			mStart = Host.s_time;
			Console.WriteLine( ( loop ? "music " : "sound " ) + clip.name );
		}

		public void Stop() { mStart = -1f; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class GUITexture : Behaviour { }

	// An orthographic camera: orthographicSize is half the height of its view in world units.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect( 0f, 0f, 1f, 1f );
		public float orthographicSize = 5f;

		public static Camera main
		{
			get {
				// Returns the first enabled camera on an active object, in scene order. Unlike
				// Unity's Camera.main, it does not check for the MainCamera tag.
				foreach( GameObject go in Host.s_objects ) {
					Camera c = go.GetComponent<Camera>();
					if( c != null && c.enabled && go.activeInHierarchy ) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint( Vector3 p )
		{
			// Only the camera's position is used, and its rotation is not applied, unlike in
			// Unity.
			Vector3 c = transform.position;
			float pixels = rect.height * Screen.height / 2f / orthographicSize;
			return new Vector3( ( rect.x + rect.width / 2f ) * Screen.width + ( p.x - c.x ) * pixels,
				( rect.y + rect.height / 2f ) * Screen.height + ( p.y - c.y ) * pixels, p.z - c.z );
		}
	}
}
