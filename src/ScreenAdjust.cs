/*
 * Keeps the UIRoot on this GameObject in fixed-size scaling, with a height computed from the
 * screen's aspect. The height is raised when the screen is taller, relative to its width, than
 * manualWidth by manualHeight. Awake caches the UIRoot, then Start and every Update recompute it.
 */
using UnityEngine;

public class ScreenAdjust : MonoBehaviour
{
    public int    manualWidth = 640;
    public int    manualHeight = 960;

    UIRoot        root_;

    /// <summary>
    /// Returns early when Awake found no UIRoot or when either manual size is zero or negative.
    /// </summary>
    void adjust()
	{
		if( root_ == null ||
			manualWidth <= 0 ||
			manualHeight <= 0 )
		{
			return;
		}

		// ビューポート比から出力解像度を補正
		int adjustedHeight = this.manualHeight;
		// Example: a 640x1136 screen with a 640x960 layout gives (1136*640)/(640*960) ≈ 1.18, so
		// the height becomes 1136. On relatively wider screens the rate is at most 1 and 960
		// stays.
		float new_rate = (float)(Screen.height * this.manualWidth) / (float)(Screen.width * this.manualHeight);
		if (new_rate > 1f)
		{
			adjustedHeight = (int)(adjustedHeight * new_rate);
		}

		// サイズ調整
		if (root_.scalingStyle != UIRoot.Scaling.FixedSize)
		{
			root_.scalingStyle = UIRoot.Scaling.FixedSize;
		}
		if (root_.automatic)
		{
			root_.automatic = false;
		}
		if (root_.manualHeight != adjustedHeight)
		{
			root_.manualHeight = adjustedHeight;
		}
		if (root_.minimumHeight > 1)
		{
			root_.minimumHeight = 1;
		}
		if (root_.maximumHeight < int.MaxValue)
		{
			root_.maximumHeight = int.MaxValue;
		}
	}

    void Start()
    {
		adjust();
    }

	void Awake()
	{
		root_ = this.GetComponent< UIRoot >();
	}

	void Update()
	{
		adjust();
	}
}
