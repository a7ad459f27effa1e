/*
 * Animates a water material every frame, in edit mode too. It writes a wrapped scroll offset and
 * two scaled texture matrices into the renderer's sharedMaterial, which every renderer using that
 * material shares.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterWave : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		if (!renderer)
			return;
		
		Material sharedMaterial = renderer.sharedMaterial;
		if (!sharedMaterial)
			return;
		
		Vector4 waveSpeed = sharedMaterial.GetVector ("WaveSpeed");
		float t = Time.time / 400.0f;
		Vector4 unwrappedOffset = waveSpeed * t;
		// Each offset component wraps into the range 0 to 1: a speed of 20 at time 100 gives 20 ×
		// 0.25 = 5, which wraps to 0.
		Vector4 offset = new Vector4 (Mathf.Repeat (unwrappedOffset.x, 1.0f), Mathf.Repeat (unwrappedOffset.y, 1.0f), Mathf.Repeat (unwrappedOffset.z, 1.0f), Mathf.Repeat (unwrappedOffset.w, 1.0f));
		
		sharedMaterial.SetVector ("_WaveOffset", offset);
		float waveScale = sharedMaterial.GetFloat ("_WaveScale");
		// The scale swings by at most 1/4000 around _WaveScale; the second matrix swings by 1/8000
		// and uses half the scale.
		float waveScale2 = waveScale * (Mathf.Sin (Time.time) / 4000.0f + 1.0f);
		Vector3 scale = new Vector3 (1 / waveScale2, 1 / waveScale2, 1);
		Matrix4x4 trs = Matrix4x4.TRS (new Vector3 (offset.x, offset.y, 0), Quaternion.identity, scale);
		sharedMaterial.SetMatrix ("_WaveMatrix", trs);
		
		waveScale2 = waveScale * (Mathf.Sin (Time.time + .1f) / 8000.0f + 1.0f);
		scale = new Vector3 (1 / waveScale2, 1 / waveScale2, 1);
		trs = Matrix4x4.TRS (new Vector3 (offset.z, offset.w, 0), Quaternion.identity, scale * .5f);
		sharedMaterial.SetMatrix ("_WaveMatrix2", trs);
	}
}
