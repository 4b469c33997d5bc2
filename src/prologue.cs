/*
 * Drives the prologue picture book and fits a camera viewport to two markers. prologue keeps the
 * current page index. Swipes in HandleMouseUp and the public PageNext and PageBack turn the page,
 * crossfading sprites through SetPage. Moving past the last page loads the welcome scene.
 * UIViewport sizes its own camera to the screen rectangle that sourceCamera sees between topLeft
 * and bottomRight.
 */
using UnityEngine;



	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[AddComponentMenuAttribute("NGUI/UI/Viewport Camera")]
	public class UIViewport : MonoBehaviour
	{
		public Camera sourceCamera;
		public Transform topLeft;
		public Transform bottomRight;
		public float fullSize = 1f;
	    Camera mCam;
	
	    // Use this for initialization
	    void Start () {
	        mCam = camera;
			
			if (sourceCamera == null)
				sourceCamera = Camera.main;
	    }
	
	    // Update is called once per frame
	    void LateUpdate () {
			if (topLeft != null && bottomRight != null)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
				// Converts the marker screen points to viewport units, with bottom-right y as the
				// bottom edge since screen y grows upward; e.g. tl (100,400), br (300,200) on
				// 800x600 give x 0.125, y 0.33, width 0.25, height 0.33.
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// Scaling by the viewport height keeps world units per pixel the same as a
				// full-screen camera of size fullSize.
				float size = fullSize * rect.height;
				
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
			}
	    }
	}


public class prologue : MonoBehaviour {
	UISprite	m_pic;
	UISprite	m_picF;
	UISprite	m_text;
	
	MouseListener	m_mouse;
	GameObject	m_buttonBack;
	
	int	m_currentPage = 0;
	
	/// <summary>
	/// Each row pairs a picture sprite with a text sprite; three rows share picture 03, so only the
	/// text changes across them.
	/// </summary>
	readonly string [,] pageInfo = {
		{"book_prlg_pic01",	"book_prlg_text01a"},
		{"book_prlg_pic02",	"book_prlg_text02a"},
		{"book_prlg_pic03", "book_prlg_text03a"},
		{"book_prlg_pic03", "book_prlg_text03b"},
		{"book_prlg_pic03", "book_prlg_text03c"},
		{"book_prlg_pic04", "book_prlg_text04a"},
	};
	
	// Use this for initialization
	void Start () {
		// BGMをかける
		LionAudio.PlayMainBgm("Appli_0227");
		
		m_pic = GameObject.Find("SpritePic").GetComponent("UISprite") as UISprite;
		m_picF = GameObject.Find("SpritePicF").GetComponent("UISprite") as UISprite;
		m_text = GameObject.Find("SpriteText").GetComponent("UISprite") as UISprite;
		
		m_buttonBack = GameObject.Find("ImageButtonBack");
		m_buttonBack.SetActive(false);
		
		m_mouse = new MouseListener();
		m_mouse.onMouseUp += HandleMouseUp;
	}
	
	/// <summary>
	/// The outgoing picture goes on m_picF at full alpha and fades out over 0.5 s over the next
	/// picture already set on m_pic, while the next text fades in from 0.
	/// </summary>
	void SetPage(int current, int next) {
		m_picF.spriteName = pageInfo[current, 0];
		
		m_pic.spriteName = pageInfo[next, 0];
		m_text.spriteName = pageInfo[next, 1];
		m_picF.alpha = 1;
		m_text.alpha = 0;
		TweenAlpha.Begin(m_picF.gameObject, 0.5f, 0);
		TweenAlpha.Begin(m_text.gameObject, 0.5f, 1);
	}
	
	public void PageBack() {
		if (m_currentPage == 0) return;
		
		LionAudio.PlaySE("ehon_next");
		
		SetPage(m_currentPage, m_currentPage - 1);
		
		m_currentPage--;
		
		if (m_currentPage == 0) {
			m_buttonBack.SetActive(false);
		}
	}
	public void PageNext() {
		LionAudio.PlaySE("ehon_next");
		
		m_currentPage++;
		m_buttonBack.SetActive(true);
		
		// Six is one past the last row of pageInfo, so advancing from the last page leaves the
		// scene instead of calling SetPage.
		if (m_currentPage == 6) {
			Application.LoadLevel("sceneWelcome");
			return;
		}
		
		SetPage(m_currentPage - 1, m_currentPage);
	}
	
	void HandleMouseUp (object sender, System.EventArgs e)
	{
		// A drag right of more than 25 goes back, a drag left goes forward, and smaller moves do
		// nothing.
		if (m_mouse.CurrentPos.x - m_mouse.ClickPos.x > 25) {
			PageBack();
		} else if (m_mouse.ClickPos.x - m_mouse.CurrentPos.x > 25) {
			PageNext();
		}
	}
	
	// Update is called once per frame
	void Update () {
		m_mouse.Update();
	}
}
