/*
 * Evaluates a cubic Bezier curve by arc length: the constructor turns the four control points into
 * polynomial coefficients and records cumulative chord lengths at evenly spaced parameter samples,
 * and point maps a distance fraction through that table to a curve parameter before evaluating the
 * polynomial.
 */
using UnityEngine;

public class LTBezier {
	public float length;
	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float len;
	private float[] arcLengths;
	
	public LTBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision) {
		this.a=a;
		// Coefficients of the cubic in power form, so bezierPoint evaluates it with Horner's rule.
		this.aa = -a + 3.0f*(b-c) + d;
		this.bb = 3.0f*(a+c) - 6.0f*b;
		this.cc = 3.0f*(b-a);
		
		this.len = 1.0f / precision;
		// With precision 0.1, len is 10 and the table has 11 entries, where arcLengths[i] is the
		// polyline length up to t = i*0.1.
		arcLengths = new float[(int)this.len + 1];
		arcLengths[0] = 0;

		
		Vector3 ov = a;
		Vector3 v;
		float clen = 0.0f;
		for (int i = 1; i <= this.len; i++) {
			v = this.bezierPoint(i*precision);
			clen += (ov-v).magnitude;
			arcLengths[i] = clen;
			ov = v;
		}
		this.length = clen;
	}

	private float map(float u) 
	{
		float targetLength = u * this.arcLengths[(int)this.len];
		
		int low = 0;
		int high = (int)this.len;
		int index = 0;
		while (low < high) {
			index = low + (int)((high-low) / 2f);
			if (this.arcLengths[index] < targetLength) {
				low = index + 1;
			} else {
				high = index;
			}
		}
		
		if (this.arcLengths[index] > targetLength) {
			index--;
		}
		
		if(index<0)
			index=0;
		
		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index+1] - this.arcLengths[index]))/(len);
	}
	
	private Vector3 bezierPoint(float t) 
	{
		return ((aa*t + bb) * t + cc) * t + a;
	}

	public Vector3 point(float t) {
		return this.bezierPoint( this.map(t) );
	}
}
