/*
 * Adjusts a transform at Start from the screen size: it scales first if multiResScale is set, then
 * positions relative to HUDCamera if multiResPosition is set. The position step uses designAspectX
 * and designAspectY, which the scale step overwrites, so with scaling off it uses the inspector
 * values.
 */
using UnityEngine;

public class MultiResolutionScript : MonoBehaviour 
{
	public bool multiResScale = false;
	public bool multiResPosition = false;
	public bool multiResStretch = false;
	public bool multiResMaxRatio = false;
	public bool multiResMinRatio = false;
	public bool multiResAvgRatio = false;

	public float designAspectX;
	public float designAspectY;

	public Camera HUDCamera;

	// Use this for initialization
	void Start () 
	{
		if(multiResScale)
			makeMultiResScale();
		
		if(multiResPosition)
			makeMultiResPosition();
	}
	
	void makeMultiResScale () 
	{
		// Both fields are replaced here, so their ratio X/Y is (width × 1024) / (height × 768). On
		// a 960 by 640 screen that ratio is 2, which gives 2x and y/2 below.
		designAspectX  = Screen.width * 1024;
		designAspectY = Screen.height * 768;

		float x = transform.localScale.x;
		float y = transform.localScale.y;

		float multiResAspectToAspectY = (y * designAspectY) / designAspectX;
		float multiResAspectToAspectX = (x * designAspectX) / designAspectY;

		// The first true flag wins, in the order stretch, max, min, average; with none set the
		// scale is left unchanged.
		if(multiResStretch)
		{
			transform.localScale = new Vector2(multiResAspectToAspectX,multiResAspectToAspectY);
		}
		else if(multiResMaxRatio)
		{
			float maxVal = multiResAspectToAspectX > multiResAspectToAspectY ? multiResAspectToAspectX : multiResAspectToAspectY;
			transform.localScale = new Vector2(maxVal,maxVal);
		}
		else if(multiResMinRatio)
		{
			float minVal = multiResAspectToAspectX < multiResAspectToAspectY ? multiResAspectToAspectX : multiResAspectToAspectY;
			transform.localScale = new Vector2(minVal,minVal);
		}
		else if(multiResAvgRatio)
		{
			float avgVal = ( multiResAspectToAspectX + multiResAspectToAspectY) / 2;
			transform.localScale = new Vector2(avgVal,avgVal);
		}
	}

	void makeMultiResPosition()
	{
		float xVal = getXVal(transform.localPosition.x);
		float yVal = getYVal(transform.localPosition.y);
		transform.localPosition = new Vector3(xVal,yVal,transform.localPosition.z);
	}

	public float getXVal(float x)
	{
		float camX = HUDCamera.transform.position.x;
		float xOffset = x - camX;
		float targetXOffset =  xOffset * (designAspectX / designAspectY);
		// This equals camX + (x - camX) × X/Y: the distance from the camera is scaled by the
		// ratio, so a point at the camera stays where it is.
		return  x + (targetXOffset - xOffset);
	}

	public float getYVal(float y)
	{
		float camY = HUDCamera.transform.position.y;
		float yOffset = y - camY;
		float targetYOffset = yOffset * (designAspectY / designAspectX);
		return  y + (targetYOffset - yOffset);
	}
}
