/*
 * Resizes a UI element once in Awake for the current screen against a 640 by 960 design size,
 * through either its localScale or its RectTransform sizeDelta. Each axis factor is the
 * screen-to-design ratio times the current scale, and Type picks how the two combine: smaller,
 * larger, mean, or each axis on its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiRes : MonoBehaviour 
{
	public Type type;
	public MultiResComponent mrComponent;
	private Image image;
	private RectTransform rect;
	private Vector2 designResolution = new Vector2(640,960);

	void Awake () 
	{
		image = GetComponent<Image>();
		rect = GetComponent<RectTransform>();
		if (mrComponent == MultiResComponent.Scale) 
		{
			DoMultiResScale();
		} 
		else if(mrComponent == MultiResComponent.Rect) 
		{
			DoMultiResRect();
		}
	}

	public void DoMultiResRect ()
	{
		// The factors already include the current localScale, so calling this again compounds the
		// result.
		float x = GetMultiResX(transform.localScale.x);
		float y = GetMultiResY(transform.localScale.y);
		switch (type) 
		{
			case Type.Min:
				{
					float number = Mathf.Min(x,y);
					rect.sizeDelta = new Vector2(rect.sizeDelta.x * number, rect.sizeDelta.y * number);
					break;
				}
			case Type.Max:
				{
					float number = Mathf.Max(x,y);
					rect.sizeDelta = new Vector2(rect.sizeDelta.x * number, rect.sizeDelta.y * number);
					break;
				}
			case Type.Average:
				{
					float number = (x + y) / 2.0f;
					rect.sizeDelta = new Vector2(rect.sizeDelta.x * number, rect.sizeDelta.y * number);
					break;
				}
			case Type.Stretch:
				{
					rect.sizeDelta = new Vector2(rect.sizeDelta.x * x , rect.sizeDelta.y * y);
					break;
				}
		}
	}

	public void DoMultiResScale ()
	{
		float x = GetMultiResX(transform.localScale.x);
		float y = GetMultiResY(transform.localScale.y);
		switch (type) 
		{
			case Type.Min:
				{
					float number = Mathf.Min(x,y);
					// The Vector2 converts to a Vector3 with a z of 0, so the z scale is replaced.
					transform.localScale = new Vector2(number,number);
					break;
				}
			case Type.Max:
				{
					float number = Mathf.Max(x,y);
					transform.localScale = new Vector2(number,number);
					break;
				}
			case Type.Average:
				{
					float number = (x + y) / 2.0f;
					transform.localScale = new Vector2(number,number);
					break;
				}
			case Type.Stretch:
				{
					transform.localScale = new Vector2(x , y);
					break;
				}
		}
	}

	/// <summary>
	/// Screen.width is an int but the design value is a float, so this is float division. On a 1080
	/// by 1920 screen X gives 1.6875 and Y gives 2, so Min uses 1.6875 and Average uses 1.84375.
	/// </summary>
	public float GetMultiResX (float x)
	{
		return x * (Screen.width / designResolution.x);
	}

	public float GetMultiResY (float y)
	{
		return y * (Screen.height / designResolution.y);
	}

	public enum MultiResComponent
	{
		Scale,
		Rect
	}

	public enum Type
	{
		Min,
		Max,
		Average,
		Stretch
	}
}
