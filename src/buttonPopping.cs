using UnityEngine;

public class buttonPopping : MonoBehaviour {
	
    /// <summary>
    /// The phase starts at 67.5 degrees. Times 4 that gives sin(270°) = -1, so the first frame
    /// yields the smallest scale of 1.0.
    /// </summary>
    float       m_time = 67.5f * Mathf.Deg2Rad;

	// Use this for initialization
    void Start()
    {
		Update();
    }
	
	// Update is called once per frame
	void Update () {
		m_time += Time.deltaTime;
		// Wraps at 2π. Because sin(4t) also has period π/2, the wrap causes no jump.
		if( m_time >= 360.0f * Mathf.Deg2Rad ){ m_time -= 360.0f * Mathf.Deg2Rad; }
		
		// Scale swings between 1.0 and 1.095. The sum never falls below -0.1, so the clamp only
		// catches that edge.
		float scl = ( Mathf.Sin( m_time * 4f ) + 0.9f ) * 0.05f;
		if( scl < 0.0f ){ scl = 0.0f; }
		gameObject.transform.localScale = new Vector3( 1f + scl, 1f + scl, 1f );
	}
}
