// Stand-in for the NGUI interface kit (global namespace, as NGUI sits beside the scripts), written
// from what the game's scripts call; it is not NGUI's code. Nothing is drawn: sprites are names.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Bottom }

	public int depth;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

// Advances by Time.deltaTime, so it stops while the game is paused; at the end it sets the target,
// disables itself and calls onFinished, which may Begin the next step.
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public delegate void OnFinished( UITweener tween );

	public Method method = Method.Linear;
	public OnFinished onFinished;
	float mDuration;
	float mTime;

	// Reuses the object's tween of the kind or adds one, and drops earlier onFinished handlers.
	protected static T Begin<T>( GameObject go, float duration ) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.mDuration = duration;
		tween.mTime = 0f;
		tween.method = Method.Linear;
		tween.onFinished = null;
		tween.enabled = true;
		return tween;
	}

	protected abstract void Sample( float factor );

	protected static Vector3 Lerp( Vector3 a, Vector3 b, float f )
	{
		return new Vector3( a.x + ( b.x - a.x ) * f, a.y + ( b.y - a.y ) * f, a.z + ( b.z - a.z ) * f );
	}

	void Update()
	{
		mTime += Time.deltaTime;
		float t = mDuration > 0f ? Mathf.Clamp01( mTime / mDuration ) : 1f;
		if( method == Method.EaseIn ) Sample( t * t );
		else if( method == Method.EaseOut ) Sample( 1f - ( 1f - t ) * ( 1f - t ) );
		else if( method == Method.EaseInOut ) Sample( t < 0.5f ? 2f * t * t : 1f - 2f * ( 1f - t ) * ( 1f - t ) );
		else Sample( t );
		if( t >= 1f ) {
			enabled = false;
			if( onFinished != null ) onFinished( this );
		}
	}
}

public class TweenPosition : UITweener
{
	Vector3 mFrom, mTo;

	public static TweenPosition Begin( GameObject go, float duration, Vector3 pos )
	{
		TweenPosition tween = Begin<TweenPosition>( go, duration );
		tween.mFrom = go.transform.localPosition;
		tween.mTo = pos;
		return tween;
	}

	protected override void Sample( float f ) { transform.localPosition = Lerp( mFrom, mTo, f ); }
}

public class TweenScale : UITweener
{
	Vector3 mFrom, mTo;

	public static TweenScale Begin( GameObject go, float duration, Vector3 scale )
	{
		TweenScale tween = Begin<TweenScale>( go, duration );
		tween.mFrom = go.transform.localScale;
		tween.mTo = scale;
		return tween;
	}

	protected override void Sample( float f ) { transform.localScale = Lerp( mFrom, mTo, f ); }
}

public class TweenRotation : UITweener
{
	Quaternion mFrom, mTo;

	public static TweenRotation Begin( GameObject go, float duration, Quaternion rot )
	{
		TweenRotation tween = Begin<TweenRotation>( go, duration );
		tween.mFrom = go.transform.localRotation;
		tween.mTo = rot;
		return tween;
	}

	// Normalised linear blend of the two rotations.
	protected override void Sample( float f )
	{
		Quaternion q = new Quaternion( mFrom.x + ( mTo.x - mFrom.x ) * f, mFrom.y + ( mTo.y - mFrom.y ) * f,
			mFrom.z + ( mTo.z - mFrom.z ) * f, mFrom.w + ( mTo.w - mFrom.w ) * f );
		float n = (float)Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
		transform.localRotation = new Quaternion( q.x / n, q.y / n, q.z / n, q.w / n );
	}
}

// Tweens the alpha of the object's widget.
public class TweenAlpha : UITweener
{
	float mFrom, mTo;

	public static TweenAlpha Begin( GameObject go, float duration, float alpha )
	{
		TweenAlpha tween = Begin<TweenAlpha>( go, duration );
		UIWidget w = go.GetComponent<UIWidget>();
		tween.mFrom = w != null ? w.alpha : 1f;
		tween.mTo = alpha;
		return tween;
	}

	protected override void Sample( float f )
	{
		UIWidget w = GetComponent<UIWidget>();
		if( w != null ) w.alpha = mFrom + ( mTo - mFrom ) * f;
	}
}

// Tweens the colour of the object's widget; an object without one keeps the colour here.
public class TweenColor : UITweener
{
	Color mFrom, mTo, mColor = Color.white;

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mColor; }
		set { mColor = value; UIWidget w = GetComponent<UIWidget>(); if( w != null ) w.color = value; }
	}

	public static TweenColor Begin( GameObject go, float duration, Color color )
	{
		TweenColor tween = Begin<TweenColor>( go, duration );
		tween.mFrom = tween.color;
		tween.mTo = color;
		return tween;
	}

	protected override void Sample( float f )
	{
		color = new Color( mFrom.r + ( mTo.r - mFrom.r ) * f, mFrom.g + ( mTo.g - mFrom.g ) * f,
			mFrom.b + ( mTo.b - mFrom.b ) * f, mFrom.a + ( mTo.a - mFrom.a ) * f );
	}
}

// Tints its target while hovered or pressed and restores the colour it had at start.
public class UIButtonColor : MonoBehaviour
{
	static readonly Color s_tint = new Color( 0.75f, 0.75f, 0.75f );

	public GameObject tweenTarget;
	public Color defaultColor;

	void Awake()
	{
		if( tweenTarget == null ) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		defaultColor = w != null ? w.color : Color.white;
	}

	protected virtual void OnEnable() { Tint( false ); }
	protected virtual void OnHover( bool isOver ) { Tint( isOver ); }
	protected virtual void OnPress( bool isPressed ) { Tint( isPressed ); }

	void Tint( bool on )
	{
		if( enabled && tweenTarget ) TweenColor.Begin( tweenTarget, 0.15f, on ? s_tint : defaultColor );
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange( float val );

	public OnValueChange onValueChange;
	float mValue = 1f;

	// Setting the value tells the listeners and sends OnSliderChange to this object.
	public float sliderValue
	{
		get { return mValue; }
		set {
			mValue = Mathf.Clamp01( value );
			if( onValueChange != null ) onValueChange( mValue );
			SendMessage( "OnSliderChange", mValue, SendMessageOptions.DontRequireReceiver );
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName;
	string mSelection;

	// Choosing an item sends functionName(item) to eventReceiver.
	public string selection
	{
		get { return mSelection; }
		set {
			mSelection = value;
			if( eventReceiver != null && !string.IsNullOrEmpty( functionName ) ) {
				eventReceiver.SendMessage( functionName, value, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}

public class Localization : MonoBehaviour
{
	public static Localization instance;

	public TextAsset[] languages;
	string mLanguage;

	void Awake() { instance = this; }

	// The first language until one of the others is chosen; a name without an asset is ignored.
	public string currentLanguage
	{
		get { return mLanguage ?? ( languages != null && languages.Length > 0 ? languages[0].name : null ); }
		set { if( languages != null && Array.Exists( languages, a => a != null && a.name == value ) ) mLanguage = value; }
	}
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public bool automatic = true;
	public int manualHeight = 960;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
}

public static class UICamera
{
	public static bool inputHasFocus;

	// Host side: the tap NGUI gives a touched object, only to an active one whose collider is enabled.
	public static bool Tap( GameObject go )
	{
		Collider col = go != null ? go.GetComponent<Collider>() : null;
		if( go == null || !go.activeInHierarchy || !( col && col.enabled ) ) return false;
		go.SendMessage( "OnPress", true, SendMessageOptions.DontRequireReceiver );
		go.SendMessage( "OnPress", false, SendMessageOptions.DontRequireReceiver );
		go.SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
		return true;
	}
}

public static class NGUITools
{
	public static void SetActive( GameObject go, bool state ) { go.SetActive( state ); }
}
