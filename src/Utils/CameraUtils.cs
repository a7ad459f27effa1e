using UnityEngine;

namespace Utils
{
	public class CameraUtils
	{
		private static CameraFade fade;

		/// <summary>
		/// Fades the screen in from black.
		/// </summary>
		public static void FadeCamera(float duration)
		{
			FadeCamera(duration, Color.black);
		}

		/// <summary>
		/// Lays the colour over the screen and fades it out over the duration; a new fade replaces a
		/// running one.
		/// </summary>
		public static void FadeCamera(float duration, Color from)
		{
			if(fade == null)
			{
				fade = new GameObject("CameraFade").AddComponent<CameraFade>();
			}
			fade.color = from;
			fade.alpha = from.a;
			fade.duration = duration;
			fade.startTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Shakes the main camera by up to amount on each axis, less and less over the duration.
		/// </summary>
		public static void ShakeCamera(Vector3 amount, float duration)
		{
			Camera camera = Camera.main;
			if(camera == null)
			{
				return;
			}
			CameraShake shake = camera.GetComponent<CameraShake>();
			if(shake == null)
			{
				shake = camera.gameObject.AddComponent<CameraShake>();
			}
			shake.amount = amount;
			shake.duration = duration;
			shake.elapsed = 0;
		}
	}

	/// <summary>
	/// A colour over the screen whose alpha falls to 0 over the duration, in real time so that it
	/// also ends while the game is paused; then it goes.
	/// </summary>
	public class CameraFade : MonoBehaviour
	{
		public Color color;
		public float duration;
		public float startTime;

		public float alpha;

		void Update()
		{
			float progress = this.duration > 0 ? (Time.realtimeSinceStartup - this.startTime) / this.duration : 1;
			if(progress >= 1)
			{
				Destroy(this.gameObject);
			}
			else
			{
				this.alpha = this.color.a * (1 - progress);
			}
		}
	}

	/// <summary>
	/// Moves its object by a random offset each frame, shrinking to none over the duration.
	/// </summary>
	public class CameraShake : MonoBehaviour
	{
		public Vector3 amount;
		public float duration;
		public float elapsed;

		private Vector3 offset;

		void LateUpdate()
		{
			this.transform.localPosition -= this.offset;
			this.elapsed += Time.deltaTime;
			if(this.elapsed >= this.duration)
			{
				this.offset = Vector3.zero;
				Destroy(this);
				return;
			}
			float strength = 1 - this.elapsed / this.duration;
			this.offset = new Vector3(Random.Range(-this.amount.x, this.amount.x), Random.Range(-this.amount.y, this.amount.y), Random.Range(-this.amount.z, this.amount.z)) * strength;
			this.transform.localPosition += this.offset;
		}
	}
}
