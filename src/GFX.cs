using UnityEngine;

/// <summary>
/// A pooled one-shot effect: Setup plays it at a place, and it hides itself m_LifeTime seconds
/// later.
/// </summary>
public class GFX : MBehaviour
{
	public float m_LifeTime;

	private float m_Life;

	/// <summary>
	/// Hides first so that an effect still playing starts over.
	/// </summary>
	public void Setup(Vector3 position)
	{
		if (gameObject.activeSelf) { gameObject.SetActive(false); }
		transform.position = position;
		m_Life = m_LifeTime;
		gameObject.SetActive(true);
	}

	void Update()
	{
		m_Life -= Time.deltaTime;
		if (m_Life <= 0f) { gameObject.SetActive(false); }
	}
}
