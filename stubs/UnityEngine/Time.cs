// Stand-in for Unity's Time: the host's frame step scaled by timeScale, and unscaled real time.
namespace UnityEngine
{
	public static class Time
	{
		static float timeScaleValue = 1;

		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime = 0.02f;

		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value; }
		}

		/// <summary>
		/// Unlike Unity, smoothDeltaTime is unsmoothed and realtimeSinceStartup only sums the
		/// host's steps.
		/// </summary>
		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScaleValue;
			smoothDeltaTime = deltaTime;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			smoothDeltaTime = 0;
			time = 0;
			realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f;
			timeScaleValue = 1;
		}
	}
}
