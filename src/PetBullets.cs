/*
 * Moves one pet projectile toward the current enemy frame by frame, applies its damage on arrival,
 * plays the optional boom effect and deactivates itself. Shot must follow OpenBullets before the
 * next Update, because a bullet not in flight closes on its first frame.
 */
using UnityEngine;

public class PetBullets : MonoBehaviour 
{	
	public GFX m_Boom;
	
	private float m_Distance = 0;
	private float m_DisCount = 0;
	
	private double m_Dps = 0;
	private float m_Speed = 0;
	
	private bool m_isGO = false;
	
	private int m_BulletsSpeed = 0;//因子弹发射类型不一致，导致子弹速度不一致
	
	private bool updating = false;
	private bool needClose = false;
	
	/// <summary>
	/// Shared by all bullets, so only one of them runs BakemonoisDeath at a time.
	/// </summary>
	private static bool bossKill = false;
	
	void Update ()
	{
		if (updating)
			return;
		
		// Progress per frame. Example: distance 10, speed 2 and bullet speed 5 give 1, so the
		// bullet rises 30 local units per frame and arrives after 10 frames.
		float t_time = m_Distance / (m_Speed * m_BulletsSpeed);
		if (transform.name == "PT036_BULEFF036" || transform.name == "PT024_BULEFF")
		{
			transform.localPosition = new Vector3(0, 2.3f, -0.9f);
		}
		else
		{				
			transform.localPosition = new Vector3(0, transform.localPosition.y + t_time * 30, -0.9f);
		}

		m_DisCount -= t_time;
		
		if (m_isGO == true && PxTapGameControl.instance.m_TouchPanel.activeSelf)
		{
			updating = true;
			
			if (m_DisCount <= 0)
			{
				if (PxTapGameControl.instance.m_NowBakemono != null && PxTapGameControl.instance.m_NowBakemono.m_HP > 0)
				{
					PxTapGameControl.instance.m_NowBakemono.IsDamage (1, m_Dps, 1, false, false, false, false);
					PxTapGameControl.instance.m_BossHP = PxTapGameControl.instance.m_NowBakemono.m_HP;
					
					if (!bossKill)
					{
						bossKill = true;
						PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_BossHP);
						bossKill = false;
					}
				}
				
				m_isGO = false;
				needClose = true;
			}
			
			updating = false;
		}
		else
		{
			// Not in flight, or the touch panel is hidden: the bullet closes at once without
			// dealing damage.
			needClose = true;
		}
		
		if (needClose)
		{
			if (m_Boom != null)
			{
				if (transform.name != "PT036_BULEFF036")
				{
					m_Boom.Setup(transform.position);
				}
				else
				{
					m_Boom.Setup(m_Boom.transform.position);
				}
			}
			
			CloseBullets();
			needClose = false;
		}
	}	
	
	public void Shot(double i_dps, float i_speed, int i_bullesspeed)
	{
		m_Dps = i_dps;
		m_Speed = i_speed;
		m_BulletsSpeed = i_bullesspeed;
		
		m_Distance = Vector3.Distance(PxTapGameControl.instance.m_NowBakemono.transform.position, transform.position);
		
		m_DisCount = m_Distance;
		
		m_isGO = true;
	}
	
	public void OpenBullets()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseBullets()
	{
		this.gameObject.SetActive(false);
	}
}
