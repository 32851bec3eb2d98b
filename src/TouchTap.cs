/*
 * Plays a tap effect at a given position, tinted with the current monster's hair color, and hides
 * it again after lifeTime seconds.
 */
using UnityEngine;

public class TouchTap : MonoBehaviour {
	
	public ParticleSystem[] Effect;
	public float lifeTime = 0;
	float life = 0;


	

	public void SetOpen(Vector3 position)
	{
		// Switching off first means a still-visible effect is re-enabled below, which reruns
		// OnEnable.
		if(this.gameObject.activeInHierarchy)
			this.gameObject.SetActive(false);

		foreach(var eff in Effect)
		{	
		eff.startColor = PxTapGameControl.instance.m_NowBakemono.m_HairColor;
		}
		life = lifeTime;
		transform.position = position;
		this.gameObject.SetActive(true);
		
	}

	public void OnEnable()
	{
		life = lifeTime;
	}

	void Update()
	{
		life -= Time.deltaTime;
		
		if(life<=0)
			this.gameObject.SetActive(false);
		
	}
}
