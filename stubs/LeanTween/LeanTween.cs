// Stand-in for the LeanTween library: only its sine ease-in-out function.
using System;

public class LeanTween
{
	// Eases from start to end as val goes from 0 to 1: slow at both ends, fastest in the middle.
	public static float easeInOutSine(float start, float end, float val)
	{
		return start - (end - start) * 0.5f * ((float)Math.Cos(Math.PI * val) - 1f);
	}
}
