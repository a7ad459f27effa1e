/*
 * Samples one shared, lazily created noise object at a point scaled from Time.time and speed.
 */
using UnityEngine;

public class SmoothRandom
{
    static FractalNoise s_Noise;
	
	public static Vector3 GetVector3(float speed)
	{
		float t = (Time.time * 0.01f) * speed;
		return new Vector3
		(
			Get().HybridMultifractal(t, 15.73f, 0.58f), 
			Get().HybridMultifractal(t, 63.94f, 0.58f), 
			Get().HybridMultifractal(t, 00.2f, 0.58f)
		);
	}
	
	public static float Get(float speed)
	{
        float t = (Time.time * 0.01f) * speed;
        // Scales t again, so Time.time 100 at speed 1 samples 0.01 here but 1 in GetVector3.
        return Get().HybridMultifractal(t * 0.01f, 15.7f, 0.65f);
	}
	
	private static FractalNoise Get()
	{
		if (s_Noise == null)
		{
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}
		return s_Noise;
	}
}
