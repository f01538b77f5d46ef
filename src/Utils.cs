using UnityEngine;

public class Utils
{
	/// <summary>
	/// A length given for an 800-pixel-wide screen, scaled to this screen's width.
	/// </summary>
	public static float getX(float x)
	{
		return x * Screen.width / 800f;
	}
}
