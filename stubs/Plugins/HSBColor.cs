// Stand-in for the HSBColor helper script: a colour as hue, saturation, brightness and alpha (all 0..1).
using System;
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public static HSBColor FromColor(Color color)
	{
		float max = Math.Max(color.r, Math.Max(color.g, color.b));
		float min = Math.Min(color.r, Math.Min(color.g, color.b));
		float delta = max - min;
		float hue = 0f;
		if (delta > 0f)
		{
			if (max == color.r)
				hue = (color.g - color.b) / delta;
			else if (max == color.g)
				hue = 2f + (color.b - color.r) / delta;
			else
				hue = 4f + (color.r - color.g) / delta;
			hue /= 6f;
			if (hue < 0f)
				hue += 1f;
		}
		return new HSBColor { h = hue, s = max > 0f ? delta / max : 0f, b = max, a = color.a };
	}

	public Color ToColor()
	{
		if (s <= 0f)
			return new Color(b, b, b, a);
		float sector = (h - MathF.Floor(h)) * 6f;   // hue 1 is red again, like hue 0
		int i = (int)sector % 6;
		float f = sector - (int)sector;
		float p = b * (1f - s), q = b * (1f - s * f), t = b * (1f - s * (1f - f));
		switch (i)
		{
			case 0: return new Color(b, t, p, a);
			case 1: return new Color(q, b, p, a);
			case 2: return new Color(p, b, t, a);
			case 3: return new Color(p, q, b, a);
			case 4: return new Color(t, p, b, a);
			default: return new Color(b, p, q, a);
		}
	}
}
