/*
 * Cubic Bézier curve sampled by arc length, so point(u) moves at an even speed along it. The
 * constructor fills a cumulative length table from a polyline of 1/precision segments. map turns a
 * fraction of the total length into a curve parameter.
 */
using UnityEngine;

public class LTBezier
{

	public float length;

	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float len;
	private float[] arcLengths;

	public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision)
	{

		this.a = a;

		// These are power-basis coefficients, so bezierPoint evaluates aa t³ + bb t² + cc t + a in
		// Horner form.
		aa = -a + 3.0f * (b - c) + d;
		bb = 3.0f * (a + c) - 6.0f * b;
		cc = 3.0f * (b - a);

		len = 1.0f / precision;
		arcLengths = new float[(int)len + 1];
		arcLengths[0] = 0;


		Vector3 ocurrent = this.a;

		float clen = 0;
		for (int i = 1; i <= len; i += 1)
		{

			Vector3 ncurrent = this.bezierPoint(i * precision);
			clen += (ocurrent - ncurrent).magnitude;
			this.arcLengths[i] = clen;

			ocurrent = ncurrent;
		}

		length = clen;
	}

	/// <summary>
	/// Example: total length 10 and u 0.5 give a target of 5. With table entries 4.5 at 4 and 5.5
	/// at 5 over 10 segments, t = (4 + 0.5) / 10 = 0.45.
	/// </summary>
	private float map(float u)
	{
		float targetLength = u * this.arcLengths[(int)this.len];
		int low = 0;
		int high = (int)this.len;
		int index = 0;
		while (low < high)
		{
			index = low + (((high - low) / 2) | 0);
			if (this.arcLengths[index] < targetLength)
			{
				low = index + 1;
			}
			else {
				high = index;
			}
		}
		if (this.arcLengths[index] > targetLength)
		{
			index--;
		}
		if (index < 0)
		{
			index = 0;
		}

		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.len;

	}

	private Vector3 bezierPoint(float t)
	{
		return (((aa * t) + bb) * t + cc) * t + this.a;
	}

	public Vector3 point(float t)
	{
		return this.bezierPoint(this.map(t));
	}
}
