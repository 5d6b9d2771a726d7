/*
 * Fits a camera's viewport rectangle to a UI object, for a layout designed at 1080x1920 (aspect
 * 0.5625). Start computes the screen's aspect ratio relative to the design aspect and scales the
 * target object's width and x offset into pixels. It then turns those into normalized viewport x
 * and width. The y and height keep their fixed design fractions.
 */
using UnityEngine;

public class BlurCameraResizer : MonoBehaviour
{
	[SerializeField]
	private GameObject resizeToThisObject;

	private Camera cam;

	private const float ORIGIN_W = 1080f;

	private const float ORIGIN_H = 1920f;

	private const float VIEWPORT_X = 0.119f;

	private const float VIEWPORT_W = 0.76f;

	private const float VIEWPORT_Y = 0.375f;

	private const float VIEWPORT_H = 0.383f;

	private const float VIEWPORT_SCREEN_RATIO = 0.5625f;

	private float currentScreenRatio;

	private RectTransform targetObjectRect;

	private float adjustedGameContentHeight;

	private float adjustedObjectHeight;

	private float adjustedObjectY;

	private float deltaYbottomOrigin;

	private float adjustedGameContentWidth;

	private float adjustedObjectWidth;

	private float adjustedObjectX;

	private float deltaXleftOrigin;

	/// <summary>
	/// Screen aspect divided by design aspect; 1 on a 9:16 screen.
	/// </summary>
	private float ratio1vsratio2 = 1f;

	/// <summary>
	/// These initial values are overwritten by the constants at the start of Start.
	/// </summary>
	private float newViewPort_Y = 0.36f;

	private float newViewPort_H = 0.53f;

	private float newViewPort_X = 0.36f;

	private float newViewPort_W = 0.53f;

	public void Start()
	{
		newViewPort_Y = VIEWPORT_Y;
		newViewPort_H = VIEWPORT_H;
		newViewPort_X = VIEWPORT_X;
		newViewPort_W = VIEWPORT_W;
		cam = GetComponent<Camera>();
		targetObjectRect = resizeToThisObject.GetComponent<RectTransform>();
		currentScreenRatio = (float)Screen.width / Screen.height;
		ratio1vsratio2 = currentScreenRatio / VIEWPORT_SCREEN_RATIO;
		Log.l("P1/P2: " + ratio1vsratio2);
		// This works out to Screen.height * 0.5625, the pixel width the 9:16 content occupies. For
		// example, on a 1440x1920 screen the ratio is 1.333 and the adjusted width is 1080.
		adjustedGameContentWidth = Screen.width / ratio1vsratio2;
		Log.l("Real W: " + Screen.width + " Adjusted W: " + adjustedGameContentWidth);
		adjustedObjectWidth = adjustedGameContentWidth / ORIGIN_W * targetObjectRect.rect.width;
		Log.l("Real Target W: " + targetObjectRect.rect.width + " Adjusted Target W: " + adjustedObjectWidth);
		adjustedObjectX = adjustedGameContentWidth / ORIGIN_W * targetObjectRect.anchoredPosition.x;
		Log.l("Real Target X: " + targetObjectRect.anchoredPosition.x + " Adjusted Target X: " + adjustedObjectX);
		// Left edge of the object in pixels, measured from the screen's left, with the object's
		// anchor taken as the screen centre. For example, with a target width of 820 and x of 0 on
		// a 1440x1920 screen, this is 720 - 410 = 310, giving a viewport x of about 0.215.
		deltaXleftOrigin = Screen.width / 2f + adjustedObjectX - adjustedObjectWidth / 2f;
		newViewPort_X = 1f / Screen.width * deltaXleftOrigin;
		Log.l("X from left: " + deltaXleftOrigin + " Adjusted final X: " + newViewPort_X);
		// Shrinks the design width fraction on screens wider than 9:16. On the 1440x1920 screen,
		// 0.76 / 1.333 gives about 0.57.
		newViewPort_W = VIEWPORT_W / ratio1vsratio2;
		cam.rect = new Rect(newViewPort_X, newViewPort_Y, newViewPort_W, newViewPort_H);
	}
}
