using UnityEngine;

/// <summary>
/// Polls mouse button 0 once a frame, from its owner's Update, and raises down, drag and up events
/// with itself as the sender. ClickPos and CurrentPos are in screen pixels.
/// </summary>
public class MouseListener
{
	public event System.EventHandler onMouseDown = delegate {};
	public event System.EventHandler onMouseDrag = delegate {};
	public event System.EventHandler onMouseUp = delegate {};

	private Vector2 m_clickPos;
	private Vector2 m_currentPos;

	public Vector2 ClickPos
	{
		get { return m_clickPos; }
	}

	public Vector2 CurrentPos
	{
		get { return m_currentPos; }
	}

	public void Update()
	{
		Vector2 pos = new Vector2( Input.mousePosition.x, Input.mousePosition.y );
		if( Input.GetMouseButtonDown( 0 ) ) {
			m_clickPos = pos;
			m_currentPos = pos;
			onMouseDown( this, System.EventArgs.Empty );
		} else if( Input.GetMouseButton( 0 ) ) {
			// A drag is raised only when the pointer has moved since the last frame.
			if( pos.x != m_currentPos.x || pos.y != m_currentPos.y ) {
				m_currentPos = pos;
				onMouseDrag( this, System.EventArgs.Empty );
			}
		} else if( Input.GetMouseButtonUp( 0 ) ) {
			m_currentPos = pos;
			onMouseUp( this, System.EventArgs.Empty );
		}
	}
}
