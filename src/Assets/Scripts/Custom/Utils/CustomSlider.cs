/*
 * Stretches a fill RectTransform between its starting width and the container's width for a 0 to 1
 * value. Init must run first to capture both widths.
 */
using UnityEngine;


public class CustomSlider : MonoBehaviour
{
	public RectTransform contentSlider;
	public RectTransform fill;
	private  float maxWidth;
	private  float minWidth;

	public void Init()
	{
		maxWidth = contentSlider.rect.width;
		minWidth = fill.rect.width;
	}
		
	public void UpdateGUI(float normalizedValue)
	{
		// Mathf.Lerp clamps the value to 0..1; with min 20, max 220 and 0.5 the width is 120.
		float newWidth = Mathf.Lerp(minWidth, maxWidth, normalizedValue);

		fill.sizeDelta = new Vector2(newWidth,fill.sizeDelta.y);
	}
}
