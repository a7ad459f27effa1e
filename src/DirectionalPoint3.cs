using UnityEngine;

/// <summary>
/// A point on the track together with the direction the track runs there.
/// </summary>
public struct DirectionalPoint3 {
	public Vector3 position;
	public Quaternion rotation;

	public DirectionalPoint3(Vector3 position, Quaternion rotation) {
		this.position = position;
		this.rotation = rotation;
	}
}

/// <summary>
/// Conversions to DirectionalPoint3.
/// </summary>
public static class DirectionalPoint3Extensions {
	/// <summary>
	/// The transform's world position and rotation.
	/// </summary>
	public static DirectionalPoint3 ToDirectionalPoint3(this Transform transform) {
		return new DirectionalPoint3(transform.position, transform.rotation);
	}
}
