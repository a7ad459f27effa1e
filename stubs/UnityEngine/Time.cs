// Stands in for Unity's engine (part: Time).
namespace UnityEngine
{
	/// <summary>Frame time: a fixed step per frame played by the host; timeScale scales time and deltaTime.</summary>
	public static class Time
	{
		internal static float frameStep = 1f / 30f;
		static float timeScaleValue = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value < 0f ? 0f : value; }
		}

		/// <summary>Moves the clocks on by one frame.</summary>
		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = frameStep;
			realtimeSinceStartup += frameStep;
			deltaTime = frameStep * timeScaleValue;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			frameStep = 1f / 30f;
			timeScaleValue = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
