// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform), written
// from what the game's scripts call; it is not Unity's code. The life cycle it drives is in Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		// A destroyed object compares equal to null and converts to false, as in the engine.
		public static implicit operator bool( Object o ) { return !ReferenceEquals( o, null ) && !o.destroyed; }
		public static bool operator ==( Object a, Object b )
		{
			if( !a || !b ) return !a && !b;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }

		public static Object Instantiate( Object original )
		{
			// Unity also accepts a component, cloning its GameObject and returning the copied
			// component. Here any original that is not a GameObject throws InvalidCastException.
			return ( (GameObject)original ).Clone( null, original.name + "(Clone)" );
		}

		// Takes effect at the end of the frame.
		public static void Destroy( Object o )
		{
			if( o ) Host.s_destroyQueue.Add( o );
		}

		public static void DontDestroyOnLoad( Object o )
		{
			GameObject go = o as GameObject ?? ( (Component)o ).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool kept;
		bool mActive = true;

		public GameObject( string name )
		{
			this.name = name;
			inScene = !Host.s_buildingPrefab;
			if( inScene ) Host.s_objects.Add( this );
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }

		// Active objects of the running scene only; null when none has the name.
		public static GameObject Find( string name )
		{
			foreach( GameObject go in Host.s_objects ) {
				// The name is compared as a whole. Unity treats a name containing '/' as a path
				// through the hierarchy, and this stub does not.
				if( go.name == name && go.activeInHierarchy ) return go;
			}
			return null;
		}

		public void SetActive( bool value )
		{
			if( mActive == value ) return;
			bool was = activeInHierarchy;
			mActive = value;
			// Only a change from inactive to active is acted on. Deactivating calls no OnDisable
			// here, unlike Unity.
			if( !was && activeInHierarchy ) Host.Activate( this );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }

		public Component AddComponent( Type type )
		{
			Component c = (Component)Activator.CreateInstance( type );
			c.gameObject = this;
			components.Add( c );
			if( inScene && !Host.s_loading && activeInHierarchy ) Host.Wake( c );
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach( Component c in components ) {
				if( c is T t ) return t;
			}
			return null;
		}

		public Component GetComponent( Type type )
		{
			return components.Find( c => type.IsInstanceOfType( c ) );
		}

		public Component GetComponent( string type )
		{
			return components.Find( c => c.GetType().Name == type );
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, SendMessageOptions options ) { SendMessage( methodName, null, options ); }

		// Calls the named method, at any access level, on every script of this object.
		public void SendMessage( string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			bool received = false;
			foreach( Component c in components.ToArray() ) {
				if( c is MonoBehaviour && c ) received |= Host.Call( c, methodName, value );
			}
			if( !received && options == SendMessageOptions.RequireReceiver ) {
				Console.Error.WriteLine( "SendMessage " + methodName + " has no receiver on " + name );
			}
		}

		// Deep copy with children and components, field values copied; put in the running scene.
		internal GameObject Clone( Transform parent, string newName )
		{
			bool loading = Host.s_loading, prefab = Host.s_buildingPrefab;
			Host.s_loading = true;
			Host.s_buildingPrefab = false;
			GameObject go = new GameObject( newName );
			go.mActive = mActive;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.localRotation = transform.localRotation;
			foreach( Component c in components ) {
				if( c is Transform ) continue;
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add( copy );
			}
			foreach( Transform child in transform.children ) {
				child.gameObject.Clone( go.transform, child.gameObject.name );
			}
			Host.s_loading = loading;
			Host.s_buildingPrefab = prefab;
			if( parent == null && !loading && go.activeInHierarchy ) Host.Activate( go );
			return go;
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent( Type type ) { return gameObject.GetComponent( type ); }
		public Component GetComponent( string type ) { return gameObject.GetComponent( type ); }

		// This object first, then its active children depth first.
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach( Transform child in transform.children ) {
				if( found == null && child.gameObject.activeInHierarchy ) found = child.GetComponentInChildren<T>();
			}
			return found;
		}

		public void SendMessage( string methodName, SendMessageOptions options ) { gameObject.SendMessage( methodName, options ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			gameObject.SendMessage( methodName, value, options );
		}

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set {
				if( mEnabled == value ) return;
				mEnabled = value;
				// Enabling calls OnEnable, but disabling calls nothing here, whereas Unity calls
				// OnDisable.
				if( value && awoken && gameObject.activeInHierarchy ) Host.Call( this, "OnEnable", null );
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3( 1f, 1f, 1f );
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			// The local position, scale and rotation are kept, so the world position can change.
			// Unity's parent setter keeps the world position instead.
			set {
				if( mParent != null ) mParent.children.Remove( this );
				mParent = value;
				if( value != null ) value.children.Add( this );
			}
		}

		// World position through the parents' positions and scales (rotation is not applied).
		public Vector3 position { get { return mParent == null ? localPosition : mParent.TransformPoint( localPosition ); } }

		Vector3 TransformPoint( Vector3 p )
		{
			Vector3 q = new Vector3( localPosition.x + localScale.x * p.x, localPosition.y + localScale.y * p.y, localPosition.z + localScale.z * p.z );
			return mParent == null ? q : mParent.TransformPoint( q );
		}

		// A child by name or "a/b" path, active or not.
		public Transform Find( string path )
		{
			Transform t = this;
			foreach( string part in path.Split( '/' ) ) {
				t = t.children.Find( c => c.gameObject.name == part );
				if( t == null ) return null;
			}
			return t;
		}

		public Transform FindChild( string path ) { return Find( path ); }
	}
}
