// Stand-in for Stan's Assets' SA_Singleton: a MonoBehaviour made on its own GameObject on first use.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T m_Instance;

	public static T Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = Object.FindObjectOfType<T>();
				if (m_Instance == null)
					m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return m_Instance;
		}
	}

	public static T instance { get { return Instance; } }
}
