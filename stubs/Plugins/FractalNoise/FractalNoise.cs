// Stands in for the FractalNoise helper: a hybrid multifractal (Musgrave) over a gradient noise of its own.
using System;

/// <summary>Fractal noise built from octaves of 2D gradient noise.</summary>
public class FractalNoise
{
	static int[] permutation;

	float lacunarity;
	float octaves;
	int intOctaves;
	float[] exponents;

	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		lacunarity = inLacunarity;
		octaves = inOctaves;
		intOctaves = (int)inOctaves;
		exponents = new float[intOctaves + 1];
		float frequency = 1f;
		for (int i = 0; i < exponents.Length; i++)
		{
			exponents[i] = (float)Math.Pow(frequency, -inH);
			frequency *= lacunarity;
		}
		if (permutation == null)
			permutation = CreatePermutation();
	}

	/// <summary>Rough where the signal is high, smooth where it is low; offset shifts every octave's signal.</summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity;
		y *= lacunarity;
		int i = 1;
		for (; weight > 0.001f && i < intOctaves; i++)
		{
			if (weight > 1f)
				weight = 1f;
			float signal = (Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity;
			y *= lacunarity;
		}
		float remainder = octaves - intOctaves;
		if (remainder > 0f)
			result += remainder * Noise(x, y) * exponents[i];
		return result;
	}

	/// <summary>Gradient noise in about -1..1, zero at whole coordinates.</summary>
	static float Noise(float x, float y)
	{
		float floorX = (float)Math.Floor(x), floorY = (float)Math.Floor(y);
		int cellX = (int)floorX & 255, cellY = (int)floorY & 255;
		x -= floorX;
		y -= floorY;
		float u = Fade(x), v = Fade(y);
		int a = permutation[cellX] + cellY, b = permutation[cellX + 1] + cellY;
		float bottom = Lerp(u, Gradient(permutation[a], x, y), Gradient(permutation[b], x - 1f, y));
		float top = Lerp(u, Gradient(permutation[a + 1], x, y - 1f), Gradient(permutation[b + 1], x - 1f, y - 1f));
		return Lerp(v, bottom, top);
	}

	static float Fade(float t)
	{
		return t * t * t * (t * (t * 6f - 15f) + 10f);
	}

	static float Lerp(float t, float a, float b)
	{
		return a + t * (b - a);
	}

	static float Gradient(int hash, float x, float y)
	{
		return ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y);
	}

	/// <summary>0..255 shuffled with a fixed seed, repeated once so lookups need no wrap.</summary>
	static int[] CreatePermutation()
	{
		int[] table = new int[512];
		for (int i = 0; i < 256; i++)
			table[i] = i;
		Random random = new Random(1);
		for (int i = 255; i > 0; i--)
		{
			int j = random.Next(i + 1);
			int swap = table[i];
			table[i] = table[j];
			table[j] = swap;
		}
		for (int i = 0; i < 256; i++)
			table[256 + i] = table[i];
		return table;
	}
}
