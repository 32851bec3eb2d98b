using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera it sits on: the offset starts at the strength and swings back and forth at
/// the velocity's rate (swings per second on each axis), dying away over m_Time seconds.
/// </summary>
public class CameraShake : MonoBehaviour {

	static CameraShake instance;

	/// <summary>
	/// Length of one shake in seconds.
	/// </summary>
	public float m_Time = 0.5f;

	Vector3 m_Offset;

	void Awake() {
		instance = this;
	}

	public static void shake(Vector3 i_Strength, Vector3 i_Velocity) {
		instance.StopAllCoroutines();
		instance.transform.localPosition -= instance.m_Offset;
		instance.m_Offset = Vector3.zero;
		instance.StartCoroutine(instance.Shake(i_Strength, i_Velocity));
	}

	IEnumerator Shake(Vector3 i_Strength, Vector3 i_Velocity) {
		for (float t = 0; t < m_Time; t += Time.deltaTime) {
			float _fade = 1f - t / m_Time;
			Vector3 _offset = new Vector3(
				i_Strength.x * Mathf.Cos(2f * Mathf.PI * i_Velocity.x * t),
				i_Strength.y * Mathf.Cos(2f * Mathf.PI * i_Velocity.y * t),
				i_Strength.z * Mathf.Cos(2f * Mathf.PI * i_Velocity.z * t)) * _fade;
			transform.localPosition += _offset - m_Offset;
			m_Offset = _offset;
			yield return null;
		}
		transform.localPosition -= m_Offset;
		m_Offset = Vector3.zero;
	}
}
