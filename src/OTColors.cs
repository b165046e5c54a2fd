/*
 * Builds colours with each channel drawn at random from [0, 1].
 */
using UnityEngine;

public class OTColors
{
	public static Color RandomRGBColor()
	{
		// The three-channel constructor leaves alpha at 1.
		return new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
	}

	public static Color RandomRGBAColor()
	{
		return new Color(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
	}
}
