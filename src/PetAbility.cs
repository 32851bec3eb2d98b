/*
 * Drives one summoned pet, tackle or building. Once OpenPet activates it, Update counts down an
 * attack timer and, each time it runs out, deals damage to the current enemy through
 * PxTapGameControl. Pet-type units also wander between MovePath points with Spine Run/Walk
 * animations. Interval and damage are read from PetForm every time the timer runs out, so level or
 * evolution changes apply from the next hit. ChecekPetExpired links pets by number: opening one
 * can mark others as expired and move them to (0, -100, 0), and an expired pet stays where it is
 * instead of walking. Death and Close hide the object; Init restores the reset position and clears
 * both flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Spine.Unity;//骨骼动画命名空间

public class PetAbility : MonoBehaviour
{
	/// <summary>
	/// Index into the PetForm tables and into PxTapGameControl.m_Pet, and the case chosen in
	/// ChecekPetExpired.
	/// </summary>
	public int m_Number = 0;
	
	/// <summary>
	/// World position used when the pet is reopened while not expired; walking pets overwrite it
	/// with each waypoint they pick.
	/// </summary>
	public Vector3 m_FixedPos;
	
	public Vector3 m_ResetPos;
	
	public enum PetType{
		Pet,
		Tackle,
		Building,
	}
	/// <summary>
	/// Only the Pet type wanders and plays attack animations; Building gets a one-second hammer
	/// effect on summon; Tackle attacks in place.
	/// </summary>
	public PetType m_Type = PetType.Pet;
	
	private double m_Dps = 0;
	private float m_AttackSpeed = 0;
	
	/// <summary>
	/// Gate for all of Update; set by OpenPet for codes 1 and 4, or by BuildingEffect after its
	/// delay.
	/// </summary>
	public bool m_isAttack = false;
	/// <summary>
	/// An expired pet still attacks while m_isAttack is set, but it does not walk and returns to
	/// the Static animation after each attack.
	/// </summary>
	public bool m_isExpired = false;
	
	/// <summary>
	/// Seconds until the next hit, reduced by Time.deltaTime at the end of Update.
	/// </summary>
	private float m_AttackTimeCount = 0;
	/// <summary>
	/// Index of the MovePath point the pet is walking toward.
	/// </summary>
	private int m_NowTargetPos = 0;
	private SkeletonAnimation m_PetAnimator;
	/// <summary>
	/// 0 selects Run at 1 unit per second, 1 selects Walk at 0.5 units per second.
	/// </summary>
	private int m_State;
	
	void Update ()
	{		
		if (m_isAttack == false)
			return;
		
		// Timer ran out, so a hit is due. Example: attack speed 2 and GetDps 10 give a 20 damage
		// hit every 2 seconds.
		if (m_AttackTimeCount <= 0)
		{
			m_AttackSpeed = PetForm.GetEvolution(m_Number) == 0 ? PetForm.GetAttackSpeed(m_Number) : PetForm.GetEvoAttackSpeed(m_Number);
			// Damage per hit is the per-second rate times the interval.
			m_Dps = PetForm.GetDps(m_Number) * m_AttackSpeed;
			
			m_AttackTimeCount = m_AttackSpeed;			
			
			// Damage is dealt only while the touch panel and the current enemy are both active;
			// the timer is reset either way, so a skipped hit waits a full interval.
			if (PxTapGameControl.instance.m_TouchPanel.activeInHierarchy)
			{
				if (PxTapGameControl.instance.m_NowBakemono != null && PxTapGameControl.instance.m_NowBakemono.gameObject.activeInHierarchy)
				{
					if (m_Type == PetType.Pet && m_PetAnimator != null) 
					{
						m_PetAnimator.loop = false;
						if (UnityEngine.Random.Range (0, 2) == 0) 
						{
							m_PetAnimator.AnimationName = "Attack01";
						} else
						{
							m_PetAnimator.AnimationName = "Attack02";
						}
					}
                    
					#region 伤害字样
					// Floating damage text appears only when the camera's orthographic size is
					// above 6.5.
					if (PxTapGameControl.instance.m_SheepCamera.orthographicSize > 6.5f)
					FloatTextPanel.FloatShow (ACValue.instance.SetString (m_Dps), 8, 0, this.transform.position * 25f, 1.50f, 1.50f, new Vector3 (0, 50, 0), false);
					#endregion

					PxTapGameControl.instance.m_NowBakemono.IsDamage (1, m_Dps, 1, false, false, false, false);
					// Stores the enemy HP left after the hit so BakemonoisDeath can judge the
					// kill.
					PxTapGameControl.instance.m_BossHP = PxTapGameControl.instance.m_NowBakemono.m_HP;
                    PxTapGameControl.instance.BakemonoisDeath(PxTapGameControl.instance.m_BossHP);
				}
			}			
			
			// Returning here skips the decrement at the end, so a hit frame does not count toward
			// the next interval.
			return;
		}				
		
		if (m_Type == PetType.Pet)
		{
			if (m_PetAnimator != null)
			{
				// While an attack clip is still playing, the pet neither moves nor counts down, so
				// the next hit waits for the clip to end.
				if (!m_PetAnimator.AnimationState.GetCurrent(0).IsComplete)
				{
					if (m_PetAnimator.AnimationState.GetCurrent(0).ToString() == "Attack01" || m_PetAnimator.AnimationState.GetCurrent(0).ToString() == "Attack02")
						return;
				}
			}

			// Needs exact arrival; MoveTowards places the pet exactly on the point once it is
			// within one step, so the distance reaches 0.
			if (Vector3.Distance(this.transform.position, MovePath.GetSheepMovePoint(m_NowTargetPos)) <= 0) 
			{
				// Steps to a neighbouring point and wraps: with 5 points, 4 + 1 becomes 0 and 0 -
				// 1 becomes 4.
				m_NowTargetPos += UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
				if (m_NowTargetPos < 0) 
				{
					m_NowTargetPos = MovePath.SheepMoveLength - 1;
				} 
				else if (m_NowTargetPos >= MovePath.SheepMoveLength) 
				{
					m_NowTargetPos = 0;
				}
				
				m_FixedPos = MovePath.GetSheepMovePoint(m_NowTargetPos);
				
				m_State = UnityEngine.Random.Range(0, 2);
				if (m_PetAnimator != null && m_isExpired == false)
				{
					m_PetAnimator.loop = true;
					if (m_State == 0) 
					{
						m_PetAnimator.AnimationName = "Run";
					} 
					else if(m_State == 1)
					{
						m_PetAnimator.AnimationName = "Walk";
					}
				}
			} 			
			else 
			{
				if (m_PetAnimator != null)
				{
					// After an attack clip, switches back to a looping clip: Static when expired,
					// otherwise the Run or Walk chosen at the last waypoint.
					if (m_PetAnimator.AnimationState.GetCurrent(0).ToString() == "Attack01" || m_PetAnimator.AnimationState.GetCurrent(0).ToString() == "Attack02")
					{
						m_PetAnimator.loop = true;
						if (m_isExpired) 
						{
							m_PetAnimator.AnimationName = "Static";
						} 
						else if (m_State == 0) 
						{
							m_PetAnimator.AnimationName = "Run";
						} 
						else if(m_State == 1)
						{
							m_PetAnimator.AnimationName = "Walk";
						}
					}
				}
				
				if (m_isExpired == false)
				{
					// Faces the target by flipping horizontally, with scale x at -1 when the
					// target lies to the right.
					if (this.transform.position.x < MovePath.GetSheepMovePoint(m_NowTargetPos).x)
					{
						this.transform.localScale = new Vector3(-1, 1, 1);
					}
					else
					{
						this.transform.localScale = new Vector3(1, 1, 1);
					}
					
					this.transform.position = Vector3.MoveTowards (this.transform.position, MovePath.GetSheepMovePoint (m_NowTargetPos), m_State == 0 ? Time.deltaTime : 0.5f * Time.deltaTime);
				}
			}
		}
		
		// Reached only on frames without a hit; Tackle and Building units come here straight after
		// the timer check.
		m_AttackTimeCount -= Time.deltaTime;
	}

	/// <summary>
	/// Puts the pet back at m_ResetPos in its parent's space and records that world position as
	/// m_FixedPos, leaving it idle and not expired until OpenPet is called.
	/// </summary>
	public void Init()
	{
		this.transform.localPosition = m_ResetPos;
		m_FixedPos = this.transform.position;
		m_isAttack = false;
		m_isExpired = false;
	}
	
	/// <summary>
	/// Activates the pet for a state code; codes 0 and 3 return at once. Any other code first
	/// disables attacking, recomputes expiry (which can also expire other pets), places and shows
	/// the object. Code 1 then summons and code 4 revives; any other code, such as 2, only shows
	/// the pet and leaves m_isAttack false.
	/// </summary>
	public void OpenPet(int i_State)
	{
		// 0 = 关闭 1 = 召唤 2 = 进化 3 = 死亡召唤 4 = 复活
		
		if (i_State == 0 || i_State == 3)
			return;
		
		m_isAttack = false;
		m_isExpired = ChecekPetExpired();

		if (m_isExpired)
		{
			transform.position = new Vector3(0, -100, 0);			
		}
		else
		{
			transform.position = m_FixedPos;
		}

		this.gameObject.SetActive(true);
        if (i_State == 1) 
		{
			// Buildings hide their sprite during the hammer effect; BuildingEffect shows it again
			// and starts attacking after one second.
			if (m_Type == PetType.Building)
			{
				this.GetComponent<SpriteRenderer>().enabled = false;
				
				GFXS gfxs = ObjectPool.instance.GetObj<GFXS>("Hammer");
				if (gfxs != null)
				{
					gfxs.SetOpen(this.transform.position);
				}
				
				StartCoroutine(BuildingEffect(gfxs));
			}
			else
			{
				if (m_Type == PetType.Pet && m_isExpired == false) 
				{
					// Starts at a random waypoint, then picks a neighbour as the first target,
					// wrapping at either end.
					m_NowTargetPos = UnityEngine.Random.Range(0, MovePath.SheepMoveLength);
					
					if (m_isExpired == false)
						this.transform.position = MovePath.GetSheepMovePoint(m_NowTargetPos);
					
					m_FixedPos = MovePath.GetSheepMovePoint(m_NowTargetPos);
					
					m_NowTargetPos += UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
					if (m_NowTargetPos < 0) 
					{
						m_NowTargetPos = MovePath.SheepMoveLength - 1;
					} 
					else if (m_NowTargetPos >= MovePath.SheepMoveLength) 
					{
						m_NowTargetPos = 0;
					}
					
					// The Spine component is fetched only here and in the revive branch, so
					// Update's animation code stays inactive until an unexpired Pet is summoned or
					// revived.
					m_PetAnimator = GetComponent<SkeletonAnimation> ();
					m_State = UnityEngine.Random.Range (0, 2);
					if (m_PetAnimator != null) 
					{
						if (m_State == 0) 
						{
							m_PetAnimator.AnimationName = "Run";
						} 
						else if (m_State == 1) 
						{
							m_PetAnimator.AnimationName = "Walk";
						}
					}
				}
				
				GFX gfx = ObjectPool.instance.GetObj<GFX>("Summon");
				if (gfx != null)
				{
					gfx.Setup(this.transform.position);
				}
				
				// m_AttackSpeed keeps its last value from Update; before any hit it is 0, so a
				// first summon attacks on the next frame.
				m_AttackTimeCount = m_AttackSpeed;
				m_isAttack = true;
			}
		}
		else if (i_State == 4) 
		{			
			if (m_Type == PetType.Pet && m_isExpired == false) 
			{
				m_NowTargetPos = UnityEngine.Random.Range(0, MovePath.SheepMoveLength);
				this.transform.position = MovePath.GetSheepMovePoint(m_NowTargetPos);
				m_FixedPos = MovePath.GetSheepMovePoint(m_NowTargetPos);
				// Target is a random index plus one, so only the upper wrap can apply: with 5
				// points a roll of 4 gives 5, which becomes 0.
				m_NowTargetPos = UnityEngine.Random.Range(0, MovePath.SheepMoveLength) + 1;
				if (m_NowTargetPos < 0) 
				{
					m_NowTargetPos = MovePath.SheepMoveLength - 1;
				} 
				else if (m_NowTargetPos >= MovePath.SheepMoveLength) 
				{
					m_NowTargetPos = 0;
				}
				
				m_PetAnimator = GetComponent<SkeletonAnimation> ();
				m_State = UnityEngine.Random.Range (0, 2);
				if (m_PetAnimator != null) 
				{
					if (m_State == 0) 
					{
						m_PetAnimator.AnimationName = "Run";
					} 
					else if (m_State == 1) 
					{
						m_PetAnimator.AnimationName = "Walk";
					}
				}
			}

			GFX gfx = ObjectPool.instance.GetObj<GFX>("Rebirth");
			if (gfx != null)
			{
				gfx.Setup(this.transform.position);
			}

			// Records the pet as alive in PetForm and clears its stored revive time.
			PetForm.instance.m_RebornTime[m_Number] = string.Empty;
			PetForm.instance.m_State[m_Number] = 1;
			
			m_AttackTimeCount = m_AttackSpeed;
			m_isAttack = true;
		}
	}
	
	/// <summary>
	/// Waits one second of scaled time, closes the hammer effect, shows the sprite and arms the
	/// attack timer.
	/// </summary>
	IEnumerator BuildingEffect(GFXS val)
	{
		yield return new WaitForSeconds(1f);
		val.SetClose();
		this.GetComponent<SpriteRenderer>().enabled = true;
		m_AttackTimeCount = m_AttackSpeed;
		m_isAttack = true;
	}
	
	/// <summary>
	/// Hides the pet and sets the countdown to 50 seconds; OpenPet overwrites it on summon or
	/// revive.
	/// </summary>
	public void Death()
	{
		m_AttackTimeCount = 50f;
		this.gameObject.SetActive(false);
	}
	
	public void LevelUPEffect()
	{
		GFX gfx = ObjectPool.instance.GetObj<GFX>("LevelUP");
		if (gfx != null)
		{
			gfx.Setup(this.transform.position);
		}
	}	
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Reports whether this pet counts as expired, based on the PetForm states of related pet
	/// numbers, where any state above 0 counts. Some numbers also mark lower related pets as
	/// expired and move them to (0, -100, 0) through PxTapGameControl.m_Pet. Example: pet 0 is
	/// expired if pet 6 or 18 is active; opening pet 6 expires pet 0 and returns true if pet 18 is
	/// active; opening 18 expires pets 0 and 6 and returns false. Numbers outside 0 to 32 return
	/// false.
	/// </summary>
	bool ChecekPetExpired()
	{
		switch (m_Number) 
		{
		// Cases 0 to 5, 8, 9, 11, 12 and 13 only check their two related numbers and change
		// nothing.
		case 0:
			if (PetForm.GetPetState(6) > 0 || PetForm.GetPetState(18) > 0)
				return true;
			
			break;
			
		case 1:
			if (PetForm.GetPetState(16) > 0 || PetForm.GetPetState(25) > 0)
				return true;
			
			break;
			
		case 2:
			if (PetForm.GetPetState(7) > 0 || PetForm.GetPetState(21) > 0)
				return true;
			
			break;
			
		case 3:
			if (PetForm.GetPetState(10) > 0 || PetForm.GetPetState(22) > 0)
				return true;
			
			break;
			
		case 4:
			if (PetForm.GetPetState(14) > 0 || PetForm.GetPetState(27) > 0)
				return true;
			
			break;
			
		case 5:
			if (PetForm.GetPetState(15) > 0 || PetForm.GetPetState(28) > 0)
				return true;
			
			break;
			
		// Cases 6, 7, 10, 14 to 17, 19, 20, 23 and 24 expire one lower pet and check one higher
		// pet.
		case 6:
			if (PetForm.GetPetState(0) > 0)
			{
				PxTapGameControl.instance.m_Pet[0].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[0].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(18) > 0)
				return true;
			
			break;
			
		case 7:
			if (PetForm.GetPetState(2) > 0)
			{
				PxTapGameControl.instance.m_Pet[2].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[2].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(21) > 0)
				return true;
			
			break;
			
		case 8:
			if (PetForm.GetPetState(17) > 0 || PetForm.GetPetState(26) > 0)
				return true;
			
			break;
			
		case 9:
			if (PetForm.GetPetState(19) > 0 || PetForm.GetPetState(29) > 0)
				return true;
			
			break;

		case 10:
			if (PetForm.GetPetState(3) > 0)
			{
				PxTapGameControl.instance.m_Pet[3].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[3].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(22) > 0)
				return true;
			
			break;
			
		case 11:
			if (PetForm.GetPetState(20) > 0 || PetForm.GetPetState(30) > 0)
				return true;
			
			break;
			
		case 12:
			if (PetForm.GetPetState(23) > 0 || PetForm.GetPetState(31) > 0)
				return true;
			
			break;
			
		case 13:
			if (PetForm.GetPetState(24) > 0 || PetForm.GetPetState(32) > 0)
				return true;
			
			break;

		case 14:
			if (PetForm.GetPetState(4) > 0)
			{
				PxTapGameControl.instance.m_Pet[4].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[4].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(27) > 0)
				return true;
			
			break;
			
		case 15:
			if (PetForm.GetPetState(5) > 0)
			{
				PxTapGameControl.instance.m_Pet[5].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[5].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(28) > 0)
				return true;
			
			break;
			
		case 16:
			if (PetForm.GetPetState(1) > 0)
			{
				PxTapGameControl.instance.m_Pet[1].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[1].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(25) > 0)
				return true;
			
			break;
			
		case 17:
			if (PetForm.GetPetState(8) > 0)
			{
				PxTapGameControl.instance.m_Pet[8].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[8].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(26) > 0)
				return true;
			
			break;
			
		// Cases 18, 21, 22 and 25 to 32 expire two lower pets and never report themselves expired.
		case 18:
			if (PetForm.GetPetState(0) > 0)
			{
				PxTapGameControl.instance.m_Pet[0].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[0].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(6) > 0)
			{
				PxTapGameControl.instance.m_Pet[6].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[6].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 19:
			if (PetForm.GetPetState(9) > 0)
			{
				PxTapGameControl.instance.m_Pet[9].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[9].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(29) > 0)
				return true;
			
			break;
			
		case 20:
			if (PetForm.GetPetState(11) > 0)
			{
				PxTapGameControl.instance.m_Pet[11].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[11].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(30) > 0)
				return true;
			
			break;
			
		case 21:
			if (PetForm.GetPetState(2) > 0)
			{
				PxTapGameControl.instance.m_Pet[2].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[2].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(7) > 0)
			{
				PxTapGameControl.instance.m_Pet[7].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[7].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 22:
			if (PetForm.GetPetState(3) > 0)
			{
				PxTapGameControl.instance.m_Pet[3].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[3].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(10) > 0)
			{
				PxTapGameControl.instance.m_Pet[10].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[10].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 23:
			if (PetForm.GetPetState(12) > 0)
			{
				PxTapGameControl.instance.m_Pet[12].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[12].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(31) > 0)
				return true;
			
			break;

		case 24:
			if (PetForm.GetPetState(13) > 0)
			{
				PxTapGameControl.instance.m_Pet[13].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[13].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(32) > 0)
				return true;
			
			break;
			
		case 25:
			if (PetForm.GetPetState(1) > 0)
			{
				PxTapGameControl.instance.m_Pet[1].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[1].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(16) > 0)
			{
				PxTapGameControl.instance.m_Pet[16].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[16].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 26:
			if (PetForm.GetPetState(8) > 0)
			{
				PxTapGameControl.instance.m_Pet[8].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[8].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(17) > 0)
			{
				PxTapGameControl.instance.m_Pet[17].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[17].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 27:
			if (PetForm.GetPetState(4) > 0)
			{
				PxTapGameControl.instance.m_Pet[4].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[4].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(14) > 0)
			{
				PxTapGameControl.instance.m_Pet[14].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[14].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 28:
			if (PetForm.GetPetState(5) > 0)
			{
				PxTapGameControl.instance.m_Pet[5].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[5].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(15) > 0)
			{
				PxTapGameControl.instance.m_Pet[15].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[15].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 29:
			if (PetForm.GetPetState(9) > 0)
			{
				PxTapGameControl.instance.m_Pet[9].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[9].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(19) > 0)
			{
				PxTapGameControl.instance.m_Pet[19].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[19].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 30:
			if (PetForm.GetPetState(11) > 0)
			{
				PxTapGameControl.instance.m_Pet[11].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[11].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(20) > 0)
			{
				PxTapGameControl.instance.m_Pet[20].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[20].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 31:
			if (PetForm.GetPetState(12) > 0)
			{
				PxTapGameControl.instance.m_Pet[12].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[12].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(23) > 0)
			{
				PxTapGameControl.instance.m_Pet[23].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[23].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
			
		case 32:
			if (PetForm.GetPetState(13) > 0)
			{
				PxTapGameControl.instance.m_Pet[13].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[13].transform.position = new Vector3(0, -100, 0);
			}
			if (PetForm.GetPetState(24) > 0)
			{
				PxTapGameControl.instance.m_Pet[24].m_isExpired = true;
				PxTapGameControl.instance.m_Pet[24].transform.position = new Vector3(0, -100, 0);
			}
			
			break;
		}
		
		return false;
	}
}
