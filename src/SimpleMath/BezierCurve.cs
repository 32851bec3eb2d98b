using UnityEngine;

namespace SimpleMath
{
	/// <summary>
	/// A cubic Bezier curve through p0 and p3, shaped by the control points p1 and p2.
	/// </summary>
	public class BezierCurve
	{
		private Vector3 m_P0, m_P1, m_P2, m_P3;

		public BezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
		{
			m_P0 = p0;
			m_P1 = p1;
			m_P2 = p2;
			m_P3 = p3;
		}

		/// <summary>
		/// The point at t, where 0 is p0 and 1 is p3.
		/// </summary>
		public Vector3 GetPointAtTime(float t)
		{
			float u = 1f - t;
			return m_P0 * (u * u * u) + m_P1 * (3f * u * u * t) + m_P2 * (3f * u * t * t) + m_P3 * (t * t * t);
		}

		/// <summary>
		/// A control point off the line from start to end: the direction to end turned by angle
		/// degrees about z and scaled by ratio, set from start. Angle 0, ratio 0.5 is the midpoint.
		/// </summary>
		public static Vector3 GetOffsetPoint(Vector3 start, Vector3 end, float angle, float ratio)
		{
			Vector3 d = end - start;
			float rad = angle * Mathf.Deg2Rad;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			return start + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z) * ratio;
		}
	}
}
