using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of pooled effects by name. RegisterObj makes a fixed number of copies of a prefab under
/// this object; GetObj hands them out in turn, so with a pool of 1 every call gives the same
/// object. The scene must hold this before PxTapGameControl.Awake registers into it.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;

	private Dictionary<string, Component[]> m_Pools = new Dictionary<string, Component[]>();
	private Dictionary<string, int> m_Next = new Dictionary<string, int>();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Fills the pool name with count copies of the prefab path + name, which start hidden.
	/// </summary>
	public void RegisterObj<T>(string name, string path, int count) where T : Component
	{
		T prefab = Resources.Load<T>(path + name);
		Component[] pool = new Component[count];
		for (int i = 0; i < count; i++)
		{
			pool[i] = Instantiate(prefab, transform);
			pool[i].gameObject.SetActive(false);
		}
		m_Pools[name] = pool;
		m_Next[name] = 0;
	}

	/// <summary>
	/// The next object of the pool name, or null where no such pool was registered.
	/// </summary>
	public T GetObj<T>(string name) where T : Component
	{
		Component[] pool;
		if (!m_Pools.TryGetValue(name, out pool)) { return null; }
		int i = m_Next[name];
		m_Next[name] = (i + 1) % pool.Length;
		return pool[i] as T;
	}
}
